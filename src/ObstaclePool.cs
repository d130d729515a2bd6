/*
 * Spawns obstacles and stones through a timed sequence of phases by reactivating inactive child
 * objects, of this pool or of three other pools, placing each at z = 30 and turning it about z. A
 * chain of Phase_ coroutines advances the shared phase counter and label. The NewObstacle
 * coroutine restarts itself every interval and reads phase to choose the angle step and whether to
 * hand over to a bunch coroutine. A bunch spawns eight pieces in a fixed angular pattern and then
 * restarts NewObstacle, so only one spawning loop runs at a time. randomNo is shared state: the
 * index pickers set it and callers read it straight after to place the chosen child.
 */
using UnityEngine;
using System.Collections;


public class ObstaclePool : MonoBehaviour
{
	/// <summary>
	/// Index of the child last picked, left here by GetNewObstacle and GetNewStone. ObstacleBunch_8
	/// to _10 overwrite it with an index into another pool.
	/// </summary>
	int randomNo;
	int randomAngle;
	/// <summary>
	/// Set to 1 to 23 only by the Phase_ coroutines; NewObstacle reads it to choose angle steps and
	/// bunches.
	/// </summary>
	int phase;
	/// <summary>
	/// Exclusive upper bound for obstacle indices. It starts at 20, drops to 13 in phase 14 and
	/// rises to 15 in phase 19, and it is not set back when the phases cycle.
	/// </summary>
	int obstacleCount;
	int rotateAngle;
	int stoneCount;
	int newStone;
	/// <summary>
	/// Pieces spawned so far in the running bunch. Every bunch coroutine shares it, which works
	/// because only one bunch runs at a time.
	/// </summary>
	int bunchCount;

	public PlayerController playerController;
	public CameraController cameraController;
	public UILabel phaseUIL;

	public GameObject sparkPool;
	public GameObject lighting;
	Vector3 initialGravity;
	public ParticleSystem spark;
	/// <summary>
	/// Toggled by ObstacleBunch_6 on each spawn and kept between bunches. It starts false, so the
	/// first piece is a stone, and a bunch of 8 leaves it where it began.
	/// </summary>
	bool _obstacle;
	ObstaclePool_3 obstacle_pool_3;
	public GameObject pool3;
	ObstaclePool_4 obstacle_pool_4;
	public GameObject pool4;
	ObstaclePool_6 obstacle_pool_6;
	public GameObject pool6;

	/// <summary>
	/// Seconds NewObstacle waits before each spawn; NewStoneIE waits half of this.
	/// </summary>
	public float newObstacleInterwal = 1.2f;
	
	void Start ()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		
		// Both coroutines wait before they use the fields set below, so those fields are ready in
		// time.
		StartCoroutine("Phase_1");
		StartCoroutine("NewObstacle");
		
		obstacleCount = 20;
		
		randomNo = Random.Range(0, obstacleCount);
		// A multiple of 30 from 0 to 180, because the int Random.Range excludes its upper bound.
		randomAngle = Random.Range(0, 7) * 30;
		phase = 1;
		Physics.gravity = new Vector3(0, -9.81f, 0);
		initialGravity = Physics.gravity;

		obstacle_pool_3 = pool3.GetComponent<ObstaclePool_3>();
		obstacle_pool_4 = pool4.GetComponent<ObstaclePool_4>();
		obstacle_pool_6 = pool6.GetComponent<ObstaclePool_6>();
    }
    
    /// <summary>
    /// Each run waits, maybe spawns, moves randomAngle, then starts a fresh copy of itself unless a
    /// bunch took over. Once the game is over nothing restarts it, so spawning stops.
    /// </summary>
    IEnumerator NewObstacle(){
		Debug.Log ("Phase: " + phase);
		yield return new WaitForSeconds(newObstacleInterwal);
		bool bunch = false;
    	
		// Values run 0 to 7, so one run in eight spawns nothing, but the loop still continues
		// below.
		if(Random.Range(0,8) != 5 && !playerController.IsGameOver()){
			// bunch is set only inside this branch, so in phases 11 to 22 a skipped run restarts
			// NewObstacle itself.
			bunch = phase >= 11 && phase <= 22;	// a bunch starts NewObstacle again when it ends
			// Phases 11 to 20 map to bunches 1 to 10, and phases 21 and 22 reuse bunches 6 and 8.
			// Each bunch gets 8 pieces and counts them from zero.
			if(phase == 11){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_1(8));

			}else if(phase == 12){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_2(8));

			}else if(phase == 13){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_3(8));

			}else if(phase == 14){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_4(8));

			}else if(phase == 15){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_5(8));

			}else if(phase == 16){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_6(8));

			}else if(phase == 17){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_7(8));

			}else if(phase == 18){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_8(8));

			}else if(phase == 19){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_9(8));

			}else if(phase == 20){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_10(8));

			}else if(phase == 21){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_6(8));

			}else if(phase == 22){
				bunchCount = 0;
				StartCoroutine(ObstacleBunch_8(8));

			}else{
				transform.GetChild(GetNewObstacle()).gameObject.SetActive(true);
			}

			// Steps the angle relative to its current value. Phase 1 moves by ±30 and phase 2 by
			// ±60; for example, from 90 in phase 2 it goes to 30 or 150. Later phases move by −60,
			// −30, 0, 30 or 60. The value is never wrapped, and Euler angles treat it modulo 360.
			switch (phase){
			case 1:	randomAngle = randomAngle + (-30 + (Random.Range(0,2) * 60));	// phase 1
				break;
			case 2:	randomAngle = randomAngle + (-60 + (Random.Range(0,2) * 120));	// phase 2
				break;
			case 3:	randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 3
				break;
			case 4:	randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 4
				break;	
			case 5:	randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 5
				break;	
			case 6:	randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 6
				// In bunch phases the bunch has not spawned yet at this point, so randomNo still
				// names the child picked earlier.
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(1.2f,new Vector3(0,0,-60));
				break;
			case 7:	randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 7
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,-30));
				break;
			case 8:	randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 8
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,90));
				break;
			case 9:	randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 9
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,120));
				break;
			case 10: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 10
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,180));
				break;
			case 11: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 11
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,30));
				break;
			case 12: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 12
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,30));
				break;
			case 13: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 13
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,30));
				break;
			case 14: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 14
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,30));
				break;
			case 15: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 15
				break;
			case 16: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 16
				break;
			case 17: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 17
				break;
			case 18: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 18
				break;
			case 19: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 19
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,30));
				break;
			case 20: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 20
				break;
			case 21: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 21
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,30));
				break;
			case 22: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 22
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,30));
				break;
			case 23: randomAngle = randomAngle + (-60 + (Random.Range(0,5) * 30));	// phase 23
				transform.GetChild(randomNo).GetComponent<Parent_Obstacle>().RotateObject(0.2f,new Vector3(0,0,30));
				break;
			default: randomAngle = 0;	// default
				break;
			}

			// In bunch phases placement is left to the bunch, which sets each piece's angle
			// itself.
			if(!bunch){
				transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle);
			}
		}
		
		if(!playerController.IsGameOver()){
			// A bunch restarts NewObstacle after its last piece, so also starting it here would
			// run two loops at once.
			if(!bunch){
				StartCoroutine("NewObstacle");
			}
			// From phase 4 on, every run may add a stone, including runs in bunch phases and runs
			// that spawned nothing.
			if(phase > 3){
				StartCoroutine("NewStoneIE");
			}
		}
	}
	
	/// <summary>
	/// Keeps randomNo if it is below obstacleCount and its child is inactive, and otherwise rerolls
	/// within [0, obstacleCount). The loop ends only when such a child exists, so at least one must
	/// be inactive. For example, with obstacleCount 13, a leftover randomNo of 25 fails the bound
	/// and is rerolled.
	/// </summary>
	public int GetNewObstacle(){
		while(true){
			if(randomNo < obstacleCount && !transform.GetChild(randomNo).gameObject.activeInHierarchy){
				break;
			}else{
				randomNo = Random.Range(0, obstacleCount);
			}
		}
		return randomNo;
	}

	/// <summary>
	/// Uses the same scheme for stones at indices 20 to 34. Rerolls stay below 35, so the pool
	/// needs at least 35 children, and one of 20 to 34 must be inactive.
	/// </summary>
	public int GetNewStone(){
		while(true){
			if(randomNo >= 20 && !transform.GetChild(randomNo).gameObject.activeInHierarchy){
				break;
			}else{
				randomNo = Random.Range(20, 35);
			}
		}
		return randomNo;
	}
	
	/// <summary>
	/// Adds a stone with a chance of 3 in 16 (draws of 2, 7 or 13), preceded by a lighting effect
	/// at the same angle.
	/// </summary>
	IEnumerator NewStoneIE(){
		yield return new WaitForSeconds(0);
		newStone = Random.Range(0,16);
		if(newStone == 2 || newStone == 7 || newStone == 13){
			StartCoroutine(LightingIE(randomAngle));
			// LightingIE got a copy of the angle; the stone reads randomAngle again after this
			// wait.
			yield return new WaitForSeconds(newObstacleInterwal/2);
			transform. GetChild(GetNewStone()).gameObject.SetActive(true);
			transform.GetChild(randomNo).transform.position = new Vector3(0,0,30); 
			transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle);
		}
	}
	
	/// <summary>
	/// After 2 s, adds a spark under lighting and turns lighting about z.
	/// </summary>
	IEnumerator LightingIE(int angle){
		yield return new WaitForSeconds(2);
		// Resetting lighting first means the new spark is parented in an unrotated frame. Turning
		// lighting afterwards swings every spark under it, old and new, to the angle.
		lighting.transform.localEulerAngles = Vector3.zero;
		GameObject go = Instantiate(sparkPool, new Vector3(0,0,8), Quaternion.Euler(new Vector3(-90,0,0))) as GameObject;
		go.transform.parent = lighting.transform;
		lighting.transform.localEulerAngles = new Vector3(0,0,angle);
	}
	
	/// <summary>
	/// Each phase sets phase and the label, then waits before starting the next. Phases 1 to 10
	/// last 15 s, phase 11 lasts 20 s and phases 12 to 23 last 30 s, so phase 11 begins at 152 s
	/// and phase 12 at 172 s.
	/// </summary>
	IEnumerator Phase_1(){
		yield return new WaitForSeconds(2f);
		phase = 1;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_2");
	}
	
	IEnumerator Phase_2(){
		phase = 2;
		phaseUIL.text =  "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_3");
	}
	
	IEnumerator Phase_3(){
		phase = 3;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_4");
	}
	
	IEnumerator Phase_4(){
		phase = 4;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_5");
	}
	
	IEnumerator Phase_5(){
		phase = 5;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_6");
	}
	
	IEnumerator Phase_6(){
		phase = 6;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_7");
	}
	
	IEnumerator Phase_7(){
		phase = 7;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_8");
	}
	
	IEnumerator Phase_8(){
		phase = 8;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_9");
	}
	
	IEnumerator Phase_9(){
		phase = 9;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_10");
	}
	
	IEnumerator Phase_10(){
		phase = 10;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(15f);
		StartCoroutine("Phase_11");
	}
	
	IEnumerator Phase_11(){
		phase = 11;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(20f);
		StartCoroutine("Phase_12");
	}
	
	IEnumerator Phase_12(){
		phase = 12;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_13");
	}
	
	IEnumerator Phase_13(){
		phase = 13;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_14");
	}
	
	IEnumerator Phase_14(){
		phase = 14;
		// A randomNo of 13 or more is rerolled on the next obstacle pick.
		obstacleCount = 13;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_15");
	}
	
	IEnumerator Phase_15(){
		phase = 15;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_16");
	}
	
	IEnumerator Phase_16(){
		phase = 16;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_17");
	}
	
	IEnumerator Phase_17(){
		phase = 17;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_18");
	}
	
	IEnumerator Phase_18(){
		phase = 18;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_19");
	}
	
	IEnumerator Phase_19(){
		phase = 19;
		obstacleCount = 15;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_20");
	}
	
	IEnumerator Phase_20(){
		phase = 20;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_21");
	}
	
	IEnumerator Phase_21(){
		phase = 21;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_22");
	}
	
	IEnumerator Phase_22(){
		phase = 22;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		StartCoroutine("Phase_23");
	}
	
	IEnumerator Phase_23(){
		phase = 23;
		phaseUIL.text = "Phase " + phase;
		yield return new WaitForSeconds(30f);
		// Loops back to phase 12, so phases 12 to 23 repeat every 360 s. Phases 12 and 13 then
		// keep the obstacleCount of 15 left by phase 19.
		StartCoroutine("Phase_12");
	}
	/// <summary>
	/// Every bunch waits, then either spawns one piece and starts a new copy of itself, or after p
	/// pieces waits 0.5 s and restarts NewObstacle. On game over it simply ends. randomAngle stays
	/// fixed while a bunch runs; here the offsets step +30, giving 30 to 240 for p = 8.
	/// </summary>
	IEnumerator ObstacleBunch_1(int p){
		yield return new WaitForSeconds(0.6f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				transform. GetChild(GetNewObstacle()).gameObject.SetActive(true);
				transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * bunchCount));
				Debug.Log ("Bunch Started _1");
				StartCoroutine(ObstacleBunch_1(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}
	
	/// <summary>
	/// Mirror of bunch 1: the offsets run from −30 down to −240.
	/// </summary>
	IEnumerator ObstacleBunch_2(int p){
		yield return new WaitForSeconds(0.6f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				transform. GetChild(GetNewObstacle()).gameObject.SetActive(true);
				transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle - (30 * bunchCount));
				Debug.Log ("Bunch Started _2");
				StartCoroutine(ObstacleBunch_2(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}
	
	/// <summary>
	/// Goes out and back: p/2 is 4, so the offsets are 30, 60, 90 and 120, then 30·(8−k) gives 90,
	/// 60, 30 and 0. Bunches 3 to 10 wait 1.2 s per piece.
	/// </summary>
	IEnumerator ObstacleBunch_3(int p){
		yield return new WaitForSeconds(1.2f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				transform. GetChild(GetNewObstacle()).gameObject.SetActive(true);
				transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				if(bunchCount <= p/2){
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * bunchCount));
				}else{
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * (p-bunchCount)));
				}
				Debug.Log ("Bunch Started _3");
				StartCoroutine(ObstacleBunch_3(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}

	/// <summary>
	/// Same out-and-back angles as bunch 3, but every piece is a stone.
	/// </summary>
	IEnumerator ObstacleBunch_4(int p){
		yield return new WaitForSeconds(1.2f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				transform. GetChild(GetNewStone()).gameObject.SetActive(true);
				transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				if(bunchCount <= p/2){
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * bunchCount));
				}else{
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * (p-bunchCount)));
				}
				Debug.Log ("Bunch Started _4");
				StartCoroutine(ObstacleBunch_4(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}

	/// <summary>
	/// Obstacles for the first four pieces and stones for the last four; the position uses the
	/// randomNo just picked.
	/// </summary>
	IEnumerator ObstacleBunch_5(int p){
		yield return new WaitForSeconds(1.2f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				if(bunchCount <= p/2){
					transform. GetChild(GetNewObstacle()).gameObject.SetActive(true);
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * bunchCount));
				}else{
					transform. GetChild(GetNewStone()).gameObject.SetActive(true);
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * (p-bunchCount)));
				}
				transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				Debug.Log ("Bunch Started _5");
				StartCoroutine(ObstacleBunch_5(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}

	/// <summary>
	/// Alternates between stone and obstacle via _obstacle; phase 21 runs this bunch too.
	/// </summary>
	IEnumerator ObstacleBunch_6(int p){
		yield return new WaitForSeconds(1.2f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				if(_obstacle){
					transform. GetChild(GetNewObstacle()).gameObject.SetActive(true);
				}else{
					transform. GetChild(GetNewStone()).gameObject.SetActive(true);
				}
				_obstacle = !_obstacle;
				if(bunchCount <= p/2){
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * bunchCount));
				}else{
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * (p-bunchCount)));
				}
				transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				Debug.Log ("Bunch Started _6");
				StartCoroutine(ObstacleBunch_6(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}
	
	IEnumerator ObstacleBunch_7(int p){
		yield return new WaitForSeconds(1.2f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				// Pieces 3 and 6 are stones; all the others are obstacles.
				if(bunchCount % 3 == 0){
					transform. GetChild(GetNewStone()).gameObject.SetActive(true);
				}else{
					transform. GetChild(GetNewObstacle()).gameObject.SetActive(true);
				}
				if(bunchCount <= p/2){
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * bunchCount));
				}else{
					transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * (p-bunchCount)));
				}
				transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				Debug.Log ("Bunch Started _7");
				StartCoroutine(ObstacleBunch_7(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}
	
	/// <summary>
	/// Draws from pool3 instead: pieces 3 and 6 are that pool's obstacles and the rest are its
	/// stones. Phases 18 and 22 use this bunch.
	/// </summary>
	IEnumerator ObstacleBunch_8(int p){
		yield return new WaitForSeconds(1.2f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				// Pool 3
				if (bunchCount%3 == 0){
					pool3.transform.GetChild(obstacle_pool_3.GetNewObstacle()).gameObject.SetActive(true);
				}else{
					pool3.transform.GetChild(obstacle_pool_3.GetNewStone()).gameObject.SetActive(true);
				}
				// This index refers to a child of pool3. It also becomes this pool's randomNo,
				// which the next local pick keeps or rerolls by its own checks.
				randomNo = obstacle_pool_3.GetRandomNo();
				if(bunchCount <= p/2){
					pool3.transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * bunchCount));
				}else{
					pool3.transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * (p-bunchCount)));
				}
				pool3.transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				Debug.Log ("calling pool 3 from pool");
				StartCoroutine(ObstacleBunch_8(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}

	/// <summary>
	/// Same scheme as bunch 8, drawing from pool4 through ObstaclePool_4.
	/// </summary>
	IEnumerator ObstacleBunch_9(int p){
		yield return new WaitForSeconds(1.2f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				// Pool 4
				if (bunchCount%3 == 0){
					pool4.transform.GetChild(obstacle_pool_4.GetNewObstacle()).gameObject.SetActive(true);
				}else{
					pool4.transform.GetChild(obstacle_pool_4.GetNewStone()).gameObject.SetActive(true);
				}
				randomNo = obstacle_pool_4.GetRandomNo();
				if(bunchCount <= p/2){
					pool4.transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * bunchCount));
				}else{
					pool4.transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * (p-bunchCount)));
				}
				pool4.transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);
				Debug.Log ("calling pool 4 from pool");
				StartCoroutine(ObstacleBunch_9(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}
	
	/// <summary>
	/// Same scheme as bunch 8, drawing from pool6 through ObstaclePool_6.
	/// </summary>
	IEnumerator ObstacleBunch_10(int p){
		yield return new WaitForSeconds(1.2f);
		if(!playerController.IsGameOver()){
			if(bunchCount < p){
				bunchCount++;
				// Pool 6
				if (bunchCount%3 == 0){
					pool6.transform.GetChild(obstacle_pool_6.GetNewObstacle()).gameObject.SetActive(true);
				}else{
					pool6.transform.GetChild(obstacle_pool_6.GetNewStone()).gameObject.SetActive(true);
				}
				randomNo = obstacle_pool_6.GetRandomNo();
				if(bunchCount <= p/2){
					pool6.transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * bunchCount));
				}else{
					pool6.transform.GetChild(randomNo).transform.localEulerAngles = new Vector3(0,0,randomAngle + (30 * (p-bunchCount)));
				}
				pool6.transform.GetChild(randomNo).transform.position = new Vector3(0,0,30);

				Debug.Log ("calling pool 6 from pool");
				StartCoroutine(ObstacleBunch_10(p));
			}else{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(NewObstacle());
				bunchCount = 0;
			}
		}
	}
}
