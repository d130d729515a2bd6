using UnityEngine;

public class SparkPool : MonoBehaviour {

	private int i;

	/// <summary>
	/// Activates one child per call and advances, wrapping back to 0.
	/// </summary>
	public void GetSpark()
	{
		this.transform.GetChild(i).gameObject.SetActive(true);
		i++;
		i=i%this.transform.childCount;
	}
}
