/*
 * Copies the player's rotation while advancing along positive z by playerSpeed each frame, and
 * reports a score from its z position. GameOver turns its two trail renderers off 0.2 s later.
 */
using UnityEngine;
using System.Collections;

public class PlayerDummy : MonoBehaviour {

	public Transform player;
	bool _gameOver;

	void Start () 
	{
		transform.position = player.position;
		transform.GetChild(0).GetComponent<TrailRenderer>().enabled = true;
		transform.GetChild(1).GetComponent<TrailRenderer>().enabled = true;

		_gameOver = false;
		Debug.Log(0);
	}

	void Update () 
	{
		transform.position += Vector3.forward*PlayerController.playerSpeed;
		transform.localEulerAngles = player.localEulerAngles;

		if(_gameOver)
		{
			transform.GetChild(0).GetComponent<TrailRenderer>().enabled = false;
			transform.GetChild(1).GetComponent<TrailRenderer>().enabled = false;
			_gameOver = false;
		}
	}

	public void GameOver ()
	{
		StartCoroutine("GameOverIE");
	}

	IEnumerator GameOverIE()
	{
		yield return new WaitForSeconds(0.2f);
		_gameOver = true;
	}

	public int GetScore()
	{
		// The offset of 6 makes a start at z = -6 score 0; at z = 14.7 the score is 20.
		return (int) (transform.position.z+6);
	}

	[System.Flags]
	enum Permission
	{
		Read = 0,
		Write = 1,
		Create = 2,
		Delete = 4,
		All = 1
	}
}
