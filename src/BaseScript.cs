using UnityEngine;

public class BaseScript : MonoBehaviour {

	// Set in the scene: at 1, each group of this pool starts turned at random.
	public int levelCount;

	public int GetLevelCount()
	{
		return levelCount;
	}
}
