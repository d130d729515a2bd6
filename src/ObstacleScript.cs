/*
 * Moves one pooled obstacle toward negative z and reacts when the player touches it. On contact,
 * objects tagged obstacle_obj hide their intact children 0 and 1 and show two sets of physics
 * pieces, children 2 and 3, which burst forward. A coroutine then restores the pieces and
 * deactivates the object after three seconds. Stones end the game instead. OnEnable returns the
 * object to its intact, unrotated state so an instance can be reused, and RotateObject schedules
 * an eased turn that Update applies.
 */
using UnityEngine;
using System.Collections;

public class ObstacleScript : MonoBehaviour {
	
	int childCount;
	Vector3 ang = Vector3.zero, offset, offset2, angle1,angle2;
	bool _rotate; 
	float rotateWaitTime;
	PlayerController playerController;

	void Start () 
	{
		if(transform.tag.Equals("obstacle_obj"))
		{
			// Child 2 and child 3 are treated as holding the same number of pieces, and this one
			// count drives every loop over both.
			childCount = transform.GetChild(2).childCount;
		}

		playerController = GameObject.Find("player").GetComponent<PlayerController>();
	}

	void Update () 
	{
		if(_rotate)
		{
			// Each frame closes 4% of the remaining gap, so the turn eases out: a 90° turn covers
			// 3.6° on the first frame and about two thirds of the way after 27 frames.
			angle1 = Vector3.Lerp(angle1, angle2, 0.04f);
			transform.localEulerAngles = angle1;
		}

		// The step is playerSpeed per frame with no Time.deltaTime scaling, so the distance
		// covered per second depends on frame rate.
		transform.position += Vector3.back*PlayerController.playerSpeed;
	}

	void OnTriggerEnter(Collider col)
	{
		if(transform.tag.Equals("obstacle_obj") && col.tag.Equals("Player"))
		{
			playerController.ObstacleCollisionSound();

			transform.GetChild(0).gameObject.SetActive(false);
			transform.GetChild(1).gameObject.SetActive(false);
			transform.GetChild(2).gameObject.SetActive(true);
			transform.GetChild(3).gameObject.SetActive(true);

			for(int i = 0; i < childCount; i++)
			{
				transform.GetChild(2).transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
				transform.GetChild(3).transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;

				transform.GetChild(2).transform.GetChild(i).GetComponent<Rigidbody>().AddForce(Vector3.forward*10,ForceMode.Impulse);
				transform.GetChild(3).transform.GetChild(i).GetComponent<Rigidbody>().AddForce(Vector3.forward*10,ForceMode.Impulse);
			}

			StartCoroutine("Reposition");

			// With the collider off, further trigger entries cannot restart the break while the
			// pieces fly; Reposition turns it back on.
			GetComponent<Collider>().enabled = false;
		}	

		if(transform.tag.Equals("obstacle_stone") && col.tag.Equals("Player"))
		{
			playerController.StoneCollisonSound();

			GetComponent<Rigidbody>().isKinematic = false;

			StartCoroutine("Reposition");

			GetComponent<Collider>().enabled = true;

			col.gameObject.SetActive(false);

			playerController.Spark();

			playerController.GameOver();

		}
	}

	void OnEnable()
	{
		if(transform.tag.Equals("obstacle_obj"))
		{
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(1).gameObject.SetActive(true);

			transform.GetChild(2).gameObject.SetActive(false);
			transform.GetChild(3).gameObject.SetActive(false);
		}
		else
			GetComponent<Rigidbody>().isKinematic = true;

		gameObject.GetComponent<Collider>().enabled = true;

		_rotate = false;
		angle1 = transform.localEulerAngles;
		angle2 = angle1;
	}

	public void RotateObject(float waitTime,Vector3 turn)
	{
		rotateWaitTime  = waitTime;
		ang = turn;

		StartCoroutine("RotateObj");
	}
		
	IEnumerator Reposition()
	{		
		yield return new WaitForSeconds(2);
		if(!gameObject.activeSelf)
			StopCoroutine("Reposition");

		if(transform.tag.Equals("obstacle_obj"))
		{
			transform.GetChild(2).gameObject.GetComponentInChildren<Rigidbody>().isKinematic = true;
			transform.GetChild(3).gameObject.GetComponentInChildren<Rigidbody>().isKinematic = true;
			for(int i = 0; i <childCount; i++)
			{
				transform.GetChild(2).transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
				transform.GetChild(3).transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;

				transform.GetChild(2).transform.GetChild(i).transform.localPosition = Vector3.zero;
				transform.GetChild(2).transform.GetChild(i).transform.localEulerAngles = Vector3.zero;

				transform.GetChild(3).transform.GetChild(i).transform.localPosition =Vector3.zero;
				transform.GetChild(3).transform.GetChild(i).transform.localEulerAngles = Vector3.zero;
			}
		}

		yield return new WaitForSeconds(1);
		if(!gameObject.activeSelf)
			StopCoroutine("Reposition");

		GetComponent<Collider>().enabled = true;
		// Deactivating leaves the object ready for reuse, and OnEnable resets the rest of its
		// state.
		gameObject.SetActive(false);
	}

	IEnumerator RotateObj()
	{		
		yield return new WaitForSeconds(rotateWaitTime);

		angle2 = transform.localEulerAngles + ang;
		_rotate = true;
	}

}
