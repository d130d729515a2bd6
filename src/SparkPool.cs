/*
 * Activates child sparks one per call, cycling back to the first after the last.
 */
using UnityEngine;

public class SparkPool : MonoBehaviour {

	private int next;

	public void GetSpark()
	{
		this.transform.GetChild(next).gameObject.SetActive(true);
		next++;
		next=next%this.transform.childCount;
	}
}
