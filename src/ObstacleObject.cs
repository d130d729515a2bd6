using UnityEngine;

public class ObstacleObject : MonoBehaviour
{
    public bool _left;
    private float angle;
    private Vector3 localAngle;

    // Start is called before the first frame update
    void Start()
    {
        localAngle = transform.localEulerAngles;
        // Overwrites any Inspector value, so _left is false unless set after Start.
        _left = false;
    }

    // Update is called once per frame
    void Update()
    {
        angle += Time.deltaTime * 2.0f;
        if (_left)
        {
            // Turns 100 degrees per second about X; the starting X is ignored, Y and Z are kept.
            transform.localEulerAngles = new Vector3(angle * 50, localAngle.y, localAngle.z);
        }
        else
        {
            transform.localEulerAngles = new Vector3(- angle * 50, localAngle.y, localAngle.z);
        }
    }
}
