using UnityEngine;

public class Tornado : MonoBehaviour {

	public int angle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// X turns angle degrees per second, e.g. 90 gives 180 after two seconds.
		transform.localEulerAngles =new Vector3(Time.time*angle, -90, 90);
	}
}
