/*
 * Switches to the scene at build index 1 when Level2Load is called.
 */
using UnityEngine;

public class LevelLoad : MonoBehaviour {

	public string LevelName;

	void Update () {
	}
	
	public void Level2Load()
	{
		Application.LoadLevel (1);
	}
}
