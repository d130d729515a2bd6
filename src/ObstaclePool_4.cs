using UnityEngine;

public class ObstaclePool_4 : MonoBehaviour {

	private int randomNo;
	private int randomAngle;
	private int obstacleCount ;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}
		obstacleCount = 15;
		randomNo = Random.Range(0,obstacleCount);
		randomAngle = (Random.Range(0,7)) * 30;
		Physics.gravity = new Vector3(0, -9.81f,0);
	}

	//To get a new obstacle from the pool
	public int GetNewObstacle(){
		while(randomNo >= obstacleCount || transform.GetChild (randomNo).gameObject.activeInHierarchy){
			randomNo = Random.Range(0,obstacleCount); 
		}
		return randomNo;
	}

	//To get a new stone from the pool
	public int GetNewStone(){
		while(randomNo < 15 || transform.GetChild (randomNo).gameObject.activeInHierarchy){
			randomNo = Random.Range(15,30); 
		}
		return randomNo;
	}

	// Returns your random No
	public int GetRandomNo(){
		return randomNo;
	}
	
}
