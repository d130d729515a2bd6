/*
 * Deactivates every child at start and hands out indices of inactive children: 0–14 as obstacles
 * and 15–29 as stones, rerolling until it finds a free one, as ObstaclePool does.
 */
using UnityEngine;


public class ObstaclePool_3 : MonoBehaviour
{
	int randomNo;
	int randomAngle;
	int phase;
	int obstacleCount;
	
	void Start ()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		
		obstacleCount = 15;
		
		randomNo = Random.Range(0, obstacleCount);
		randomAngle = Random.Range(0, 7) * 30;
		phase = 1;
		Physics.gravity = new Vector3(0, -9.81f, 0);
	}
	
	public int GetNewObstacle()
	{
		while (true)
		{
			if ( randomNo < obstacleCount && ! transform.GetChild(randomNo).gameObject.activeInHierarchy )
			{
				break;
			}
			else
			{
				randomNo = Random.Range(0, obstacleCount);
			}
		}
		
		return randomNo;
	}
	
	public int GetNewStone()
	{
		while (true)
		{
			if (randomNo >= 15 && !transform.GetChild(randomNo).gameObject.activeInHierarchy)
			{
				break;
			}
			else
			{
				randomNo = Random.Range(15, 30);
			}
		}
		return randomNo;
	}

	/// <summary>
	/// Lets ObstaclePool read the index that was just picked.
	/// </summary>
	public int GetRandomNo(){
		return randomNo;
	}
}
