using UnityEngine;

public class SolidObstaclePool : MonoBehaviour {
	public GameObject[] obstacles;
	public int noOfObjects;
	private int count;
	private int next;

	void Awake () {

		for(int i=0;i<noOfObjects;i++)
		{
			for(int j=0;j<obstacles.Length;j++)
			{
				GameObject go=Instantiate(obstacles[j],Vector3.zero,Quaternion.identity)as GameObject;
				go.transform.parent=this.transform;
			}
		}
	}

	void Start()
	{
		// Example: 3 copies of 4 prefabs gives a count of 12.
		count = noOfObjects * obstacles.Length;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Search resumes where the previous call stopped, and the returned obstacle is left inactive;
	/// null when every copy is out.
	/// </summary>
	public GameObject GetSolidObstacle()
	{
		for(int n=0;n<count;n++)
		{
			if(!transform.GetChild(next).gameObject.activeSelf)
			{
				return transform.GetChild(next).gameObject;
			}
			next++;
			next=next%count;
		}
		return null;
	}
}
