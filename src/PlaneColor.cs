/*
 * Picks a random color target every second and, each frame, sets the material halfway between its
 * starting color and that target, so the color jumps once per second rather than easing.
 */
using UnityEngine;
using System.Collections;

public class PlaneColor: MonoBehaviour {

	private Vector3 startColor, nextColor, currentColor;
	private Material mat;
	private Color color;

	void Start () 
	{
		mat = GetComponent<Renderer>().material;
		color = mat.color;	
		StartCoroutine("NextColor");
	}

	void Update () 
	{
		currentColor = Vector3.Lerp(new Vector3(color.r, color.g, color.b), nextColor, 0.5f);
		mat.color = new Color(currentColor.x, currentColor.y, currentColor.z, 1f);
	}

	IEnumerator NextColor()
	{
		yield return new WaitForSeconds(1);
		nextColor = new Vector3(Random.value,Random.value,Random.value);
		StartCoroutine("NextColor");
	}
}
