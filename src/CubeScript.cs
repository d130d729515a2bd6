using UnityEngine;

public class CubeScript : MonoBehaviour
{
    public float speed;
    int angle;
    public bool _clockWise;
    // Start is called before the first frame update
    void Start()
    {
        if(_clockWise){
            speed = -speed;
        }
    }

    // Update is called once per frame
    void Update()
    {
        angle += 1;
        transform.localRotation = Quaternion.Euler(Vector3.forward * angle * speed);
    }
}
