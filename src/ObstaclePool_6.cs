/*
 * Hides all children on start and hands out indices of inactive children chosen at random: 0 to 14
 * for obstacles and 15 to 29 for stones.
 */
using UnityEngine;

public class ObstaclePool_6 : MonoBehaviour {

	int randomNo;
	int randomAngle;
	int obstacleCount;

	void Start () 
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}

		obstacleCount = 15;
		randomNo = Random.Range (0, obstacleCount);

		randomAngle = Random.Range(0,7) * 30;

		Physics.gravity = new Vector3 (0f, -9.81f, 0f);
	}

	public int GetNewObstacle()
	{
		while(true)
		{
			// The previous pick is kept while that child is still inactive, so repeated calls that
			// do not activate it return the same index.
			if(randomNo < obstacleCount && !transform.GetChild(randomNo).gameObject.activeInHierarchy)
				break;

			randomNo = Random.Range (0, obstacleCount);
		}	
		return randomNo;
	}

	public int GetNewStone()
	{
		while(true)
		{
			if(randomNo >= 15 && !transform.GetChild(randomNo).gameObject.activeInHierarchy)
				break;

			randomNo = Random.Range (15, 30);
		}	

		return randomNo;
	}

	public int GetRandomNo()
	{
		return randomNo;
	}


}
