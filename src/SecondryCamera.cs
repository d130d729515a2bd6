using UnityEngine;

public class SecondryCamera : MonoBehaviour {

	public Transform target;
	public Transform mainCamera;
	private Vector3 offset;

	// Use this for initialization
	void Start () {
		// Offset is taken once, from the starting positions.
		offset = transform.position - target.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position =  target.position + offset;
		// Only z keeps the offset; x and y follow the main camera.
		transform.position=new Vector3(mainCamera.position.x,mainCamera.position.y,transform.position.z);
		transform.localEulerAngles=mainCamera.localEulerAngles;
	}
}
