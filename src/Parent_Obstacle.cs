/*
 * Controls a pooled obstacle ring whose children sit on a circle of radius 2.5 and spin, while the
 * whole ring moves toward negative z. Each enable resets its flags, fades a shared material in
 * from transparent and keeps the child colliders off. Leaving a bottom_planes trigger plays an
 * animation, and 0.65 s later each child's part 2 appears and its trigger collider turns on. A
 * player hit ends the game on stones or marks a breakable ring as broken. Reaching obstacle_check
 * ends the game if a breakable ring was not broken, then resets and deactivates the ring.
 */
using UnityEngine;
using System.Collections;

public class Parent_Obstacle : MonoBehaviour {

	Animator anim;
	public bool _stone;
	bool _fadeOver, _fadeOnce,_brocken;  
	Material oriMat_base, mat_base, oriMat_obs, mat_obs;
	Color color_base,color_obs;
	float t,t2;
	int angle, levelCount, chCount, point, firstAngle, secondAngle;
	BaseScript baseScript;
	PlayerController playerController;
	Vector3 angle1, angle2;
	Vector3 ang ;
	float rotateWaitTime;
	bool _rotate;

	void Start()
	{
		
		playerController = GameObject.Find("player").GetComponent<PlayerController>();

		// Read only here, so Update's switch and the layout below do not see children added or
		// removed later.
		chCount = transform.childCount;

		// With 3 or 4 children, child 2 goes to one of four slots on the upper half of the circle,
		// and child 3, when present, goes to one of two lower slots. Each x-rotation is 180 minus
		// the slot's polar angle: (2.17, 1.25) lies at 30°, so firstAngle is 150; (-1.25, -2.16)
		// lies at 240°, so secondAngle is -60.
		if(chCount > 2 && chCount < 5)
		{
			point = Random.Range(1,5);

			switch(point)
			{
			case 1 : 
				Debug.Log("Hey");
				transform.GetChild(2).localPosition = new Vector3(2.17f,1.25f,0);
				firstAngle = 150;

				if(chCount > 3)
				{
					if(Random.value > 0.5f)
					{
						transform.GetChild(3).localPosition = new Vector3(-1.25f,-2.16f,0);
						secondAngle = -60;
					}
					else
					{
						transform.GetChild(3).localPosition = new Vector3(1.25f,-2.16f,0);
						secondAngle = -120;
					}
				}

				break;
			case 2 : 
				transform.GetChild(2).localPosition = new Vector3(1.25f,2.16f,0);
				firstAngle = 120;

				if(chCount > 3)
				{
					if(Random.value > 0.5f)
					{
						transform.GetChild(3).localPosition = new Vector3(1.25f,-2.16f,0);
						secondAngle = -120;
					}
					else
					{
						transform.GetChild(3).localPosition = new Vector3(-2.17f,-1.25f,0);
						secondAngle = -30;
					}
				}

				break;
			case 3 : 
				transform.GetChild(2).localPosition = new Vector3(-2.17f,1.25f,0);
				firstAngle = 30;

				if(chCount > 3)
				{
					if(Random.value > 0.5f)
					{
						transform.GetChild(3).localPosition = new Vector3(-1.25f,-2.16f,0);
						secondAngle = -60;
					}
					else
					{
						transform.GetChild(3).localPosition = new Vector3(1.25f,-2.16f,0);
						secondAngle = -120;
					}
				}
				break;
			case 4:
				transform.GetChild(2).localPosition = new Vector3(-1.25f,2.16f,0);
				firstAngle = 60;

				if(chCount > 3)
				{
					if(Random.value > 0.5f)
					{
						transform.GetChild(3).localPosition = new Vector3(2.17f,-1.25f,0);
						secondAngle = -150;
					}
					else
					{
						transform.GetChild(3).localPosition = new Vector3(-1.25f,-2.16f,0);
						secondAngle = -60;
					}
				}
				break;
			}


		}

		// The fixed layouts for 6 and 8 children follow the same rule; (0, -2.5) sits at 270°,
		// giving -90.
		if(chCount == 6)
		{
			transform.GetChild(0).localPosition = new Vector3(2.17f,-1.25f,0);
			transform.GetChild(1).localPosition = new Vector3(1.25f,-2.16f,0);
			transform.GetChild(2).localPosition = new Vector3(0,-2.5f,0);
			transform.GetChild(3).localPosition = new Vector3(-2.17f,1.25f,0);
			transform.GetChild(4).localPosition = new Vector3(-1.25f,2.16f,0);
			transform.GetChild(5).localPosition = new Vector3(0,2.5f,0);

			transform.GetChild(0).localEulerAngles = new Vector3(-150,90,0);
			transform.GetChild(1).localEulerAngles = new Vector3(-120,90,0);
			transform.GetChild(2).localEulerAngles = new Vector3(-90,90,0);
			transform.GetChild(3).localEulerAngles = new Vector3(30,90,0);
			transform.GetChild(4).localEulerAngles = new Vector3(60,90,0);
			transform.GetChild(5).localEulerAngles = new Vector3(90,90,0);
		}

		if(chCount == 8)
		{
			transform.GetChild(0).localPosition = new Vector3(2.17f,-1.25f,0);
			transform.GetChild(1).localPosition = new Vector3(1.25f,-2.16f,0);
			transform.GetChild(2).localPosition = new Vector3(0,-2.5f,0);
			transform.GetChild(3).localPosition = new Vector3(-1.25f,-2.16f,0);
			transform.GetChild(4).localPosition = new Vector3(-2.17f,1.25f,0);
			transform.GetChild(5).localPosition = new Vector3(-1.25f,2.16f,0);
			transform.GetChild(6).localPosition = new Vector3(0,2.5f,0);
			transform.GetChild(7).localPosition = new Vector3(1.25f,2.16f,0);

			transform.GetChild(0).localEulerAngles = new Vector3(-150,90,0);
			transform.GetChild(1).localEulerAngles = new Vector3(-120,90,0);
			transform.GetChild(2).localEulerAngles = new Vector3(-90,90,0);
			transform.GetChild(3).localEulerAngles = new Vector3(-60,90,0);
			transform.GetChild(4).localEulerAngles = new Vector3(30,90,0);
			transform.GetChild(5).localEulerAngles = new Vector3(60,90,0);
			transform.GetChild(6).localEulerAngles = new Vector3(90,90,0);
			transform.GetChild(7).localEulerAngles = new Vector3(120,90,0);
		}
	}

	void Update () 
	{
		transform.position += Vector3.back*PlayerController.playerSpeed;

		// Angles are rebuilt from Time.time every frame, so each child spins at 30° per second; in
		// the layouts set by Start, children below the center use a negative z term and turn
		// opposite to those above.
		switch(chCount)
		{
		case 2:
			transform.GetChild(0).localEulerAngles = new Vector3(-90,0,-Time.time*30);
			transform.GetChild(1).localEulerAngles = new Vector3(90,0,Time.time*30);
			break;
		case 3:
			transform.GetChild(0).localEulerAngles = new Vector3(-90,0,-Time.time*30);
			transform.GetChild(1).localEulerAngles = new Vector3(90,0,Time.time*30);
			transform.GetChild(2).localEulerAngles = new Vector3(firstAngle,90,Time.time*30);
			break;
		case 4:
			transform.GetChild(0).localEulerAngles = new Vector3(-90,0,-Time.time*30);
			transform.GetChild(1).localEulerAngles = new Vector3(90,0,Time.time*30);
			transform.GetChild(2).localEulerAngles = new Vector3(firstAngle,90,Time.time*30);
			transform.GetChild(3).localEulerAngles = new Vector3(secondAngle,90,-Time.time*30);
			break;
		case 6:
			transform.GetChild(0).localEulerAngles = new Vector3(-150,90,-Time.time*30);
			transform.GetChild(1).localEulerAngles = new Vector3(-120,90,-Time.time*30);
			transform.GetChild(2).localEulerAngles = new Vector3(-90,90,-Time.time*30);
			transform.GetChild(3).localEulerAngles = new Vector3(30,90,Time.time*30);
			transform.GetChild(4).localEulerAngles = new Vector3(60,90,Time.time*30);
			transform.GetChild(5).localEulerAngles = new Vector3(90,90,Time.time*30);
			break;
		case 8:
			transform.GetChild(0).localEulerAngles = new Vector3(-150,90,-Time.time*30);
			transform.GetChild(1).localEulerAngles = new Vector3(-120,90,-Time.time*30);
			transform.GetChild(2).localEulerAngles = new Vector3(-90,90,-Time.time*30);
			transform.GetChild(3).localEulerAngles = new Vector3(-60,90,-Time.time*30);
			transform.GetChild(4).localEulerAngles = new Vector3(30,90,Time.time*30);
			transform.GetChild(5).localEulerAngles = new Vector3(60,90,Time.time*30);
			transform.GetChild(6).localEulerAngles = new Vector3(90,90,Time.time*30);
			transform.GetChild(7).localEulerAngles = new Vector3(120,90,Time.time*30);
			break;	
		}

		// Eases the ring's own rotation toward angle2 by 4% of the gap per frame; the children's
		// spin above is local, so the two combine.
		if(_rotate)
		{
			angle1 = Vector3.Lerp(angle1, angle2, 0.04f);
			transform.localEulerAngles = angle1;
		}

	}

	/// <summary>
	/// Runs each time the ring is reactivated, so the flags, the fade and the child states are
	/// reset here rather than in Start.
	/// </summary>
	void OnEnable()
	{
		StartCoroutine(Alpha());
		_stone = false;

		if(transform.tag.Equals("obstacle_stone"))
		{
			_stone = true;

			Debug.Log("This is stone");
		}

		_fadeOver = false;
		_fadeOnce = true;
		_brocken = false;
		_rotate = false;

		baseScript = transform.parent.GetComponent<BaseScript>();
		LevelPageData();

		anim = GetComponent<Animator>();
		// Renderer.material gives child 0 its own material instance; assigning that single
		// instance to every child and its first two grandchildren lets Alpha fade them all with
		// one color change.
		oriMat_base = transform.GetChild(0).GetComponent<Renderer>().material;
		mat_base = oriMat_base;

		color_base = new Color(0.5f,0.5f, 0.5f, 0f);
		mat_base.color = color_base;


		for(int i = 0; i < transform.childCount; i ++)
		{
			transform.GetChild(i).GetComponent<Renderer>().material = mat_base;
			transform.GetChild(i).GetChild(0).GetComponent<Renderer>().material = mat_base;
			transform.GetChild(i).GetChild(1).GetComponent<Renderer>().material = mat_base;

			// Colliders stay off until Obsacles enables them after the bottom_planes exit.
			transform.GetChild(i).GetComponent<Collider>().enabled = false;

			transform.GetChild(i).GetChild(0).transform.localPosition = Vector3.zero;
			transform.GetChild(i).GetChild(1).transform.localPosition = Vector3.zero;
		}
		t = 0;	


		for(int i = 0; i < transform.childCount; i++)
		{
			for(int j = 0; j < transform.GetChild(i).childCount; j++)
			{
				transform.GetChild(i).GetChild(j).gameObject.SetActive(true);
			}

			// Grandchild 2 stays hidden until Obsacles shows it; grandchild 3 holds the breakable
			// pieces and is hidden for non-stones, while stones keep it visible.
			transform.GetChild(i).GetChild(2).gameObject.SetActive(false);

			if(!_stone)
				transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
		}
	}
		
	void OnTriggerExit(Collider col)
	{
		if(col.tag.Equals("bottom_planes"))
		{
			// Obsacles runs 0.65 s after the animation starts, so the children become solid only
			// then.
			anim.Play("ParentAnim");
			Invoke("Obsacles",0.65f);
	
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.tag.Equals("Player") )
		{
			if(_stone)//for stones
			{
				// A stone hit hides grandchild 2 of only the first two children, then ends the
				// game.
				transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
				transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
				playerController.GameOver();
				playerController.Spark();
				playerController.StoneCollisonSound();
			}
			else
			{
				_brocken = true;
				// Child colliders are disabled 0.1 s later, after which contacts from the ring's
				// children stop registering.
				Invoke("RemoveChildCollider",0.1f);
				playerController.ObstacleCollisionSound();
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
				
				// A breakable ring that reaches the check plane without being marked broken ends
				// the game.
				if(!_brocken)
				{
					playerController.GameOver();
					Debug.Log("Game Over");
				}

				for(int j = 0; j < transform.childCount; j++)
				{
					for(int i = 0; i < transform.GetChild(j).GetChild(3).transform.childCount; i++)
					{

						// Pieces become kinematic and return to their local origin, so the next
						// activation starts from an assembled ring.
						transform.GetChild(j).GetChild(3).GetChild(i).GetComponent<Rigidbody>().isKinematic = true;

						transform.GetChild(j).GetChild(3).GetChild(i).transform.localPosition = Vector3.zero;
						transform.GetChild(j).GetChild(3).GetChild(i).transform.localEulerAngles = Vector3.zero;

					}
				}
			}

			for(int j = 0; j < transform.childCount; j++)
			{
				for(int i = 0; i < transform.GetChild(j).transform.childCount; i++)
				{
					transform.GetChild(j).GetChild(i).gameObject.SetActive(false);
				}
			}

			// Moving to the world origin and deactivating leaves the ring inactive for reuse;
			// OnEnable resets the rest.
			gameObject.transform.position = Vector3.zero;

			gameObject.SetActive(false);
		}
	}

	void OriginalMat_base()
	{
		for(int i = 0 ; i < transform.childCount; i ++)
		{
			transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
		}
		t2 = 0;

	}

	void Obsacles()
	{
		for(int i = 0; i < chCount; i ++)
		{
			transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
			transform.GetChild(i).GetComponent<Collider>().enabled = true;
			transform.GetChild(i).GetComponent<Opacity>().enabled = true;
			transform.GetChild(i).GetComponent<Collider>().isTrigger = true;
		}
	}
		
	void LevelPageData ()
	{
		levelCount = baseScript.GetLevelCount();

		// Only on level 1 is the ring turned to one of seven orientations, 0° to 180° in 30°
		// steps; the integer Random.Range excludes 7.
		if(levelCount == 1)
		{
			angle = Random.Range(0,7)*30;
			transform.localEulerAngles = new Vector3(0,0,angle);
		}
	}

	public void RotateObject(float waitTime,Vector3 turn)
	{
		rotateWaitTime  = waitTime;
		ang = turn;

		StartCoroutine("RotateObj");
	}

	IEnumerator RotateObj()
	{		
		yield return new WaitForSeconds(rotateWaitTime);

		// Adding 360 to every axis leaves the orientation unchanged; the target is the current
		// angles plus the requested turn.
		angle1 = transform.localEulerAngles + Vector3.one * 360;
		angle2 = angle1 + ang;
		_rotate = true;
	}


	IEnumerator Alpha()
	{
		yield return new WaitForSeconds(0.1f);

		// Each pass raises alpha by 0.1 and starts a fresh copy of this coroutine, so the ring
		// turns opaque after roughly ten 0.1 s steps, about one second.
		if(t <1 )
		{
			
			t += 0.1f;
			color_base.a = t;
			mat_base.color = color_base;
			StartCoroutine(Alpha());
		}
	}

	void RemoveChildCollider()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).GetComponent<Collider>().enabled = false;
		}
	}
}
