/*
 * Handles player and check-plane contacts for one obstacle segment, reading whether it is a stone
 * from the parent's Parent_Obstacle. A player touching a stone ends the game. On a breakable
 * segment the player's touch hides child 2, shows child 3 and lets its pieces fall under physics.
 * At an obstacle_check trigger, an unbroken breakable segment ends the game, its pieces go back to
 * their local origin, and all children are hidden.
 */
using UnityEngine;

public class Opacity : MonoBehaviour {

	Material oriMat,mat;
	Color color;
	float t, random;
	bool _stone, _brocken;
	PlayerController playerController;

	void Start ()
	{
		_stone = transform.parent.GetComponent<Parent_Obstacle>()._stone;
		playerController = GameObject.Find("player").GetComponent<PlayerController>();
	}

	void Update () 
	{
	}
		
	void OnEnable()
	{
		// Reset on every enable so a reused segment starts unbroken.
		_brocken = false;
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.tag.Equals("Player") )
		{
			if(_stone)//for stones
			{
				transform.GetChild(2).gameObject.SetActive(false);
				transform.GetChild(2).gameObject.SetActive(false);
				playerController.GameOver();
				playerController.Spark();
			}
			else
			{
				_brocken = true;
				//brocken objects
				transform.GetChild(2).gameObject.SetActive(false);
				transform.GetChild(3).gameObject.SetActive(true);

				for(int i = 0; i < transform.GetChild(3).transform.childCount; i++)
				{
					transform.GetChild(3).GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
				}
			}
		}

		if(col.tag.Equals("obstacle_check"))
		{
			
			if(_stone)
			{
				//nothing
			}
			else
			{
				
				if(!_brocken)
				{
					playerController.GameOver();
					Debug.Log("Game Over");
				}

				for(int i = 0; i < transform.GetChild(3).transform.childCount; i++)
				{

					transform.GetChild(3).GetChild(i).GetComponent<Rigidbody>().isKinematic = true;

					transform.GetChild(3).GetChild(i).transform.localPosition = Vector3.zero;
					transform.GetChild(3).GetChild(i).transform.localEulerAngles = Vector3.zero;

				}
			}

			for(int i = 0; i<transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}

		}
	}		
}
