/*
 * Keeps the camera at a smoothed offset from the target and eases its rotation toward a requested
 * angle. Both easings stop once GameOver is called.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    Vector3 offset;
    Vector3 offset2;
    Vector3 angle1;
    Vector3 angle2;

    public GameObject target;
    bool _gameOver;

    ParticleSystem ps;

    
    // Start is called before the first frame update
    void Start()
    {
        // The scene's starting offset is the first target of the position easing.
        offset = transform.position - target.transform.position;
        offset2 = offset;
        angle1 = Vector3.zero;
        angle2 = Vector3.zero;
        ps = transform.GetChild(1).GetComponent<ParticleSystem>();
        // The particle speed follows the shared player speed, so a speed of 0.2 gives -(2 + 1) =
        // -3.
        ps.startSpeed = -(PlayerController.playerSpeed*10 + 1);

        if(PlayerPrefs.GetInt("scene") == 2){
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else{
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!_gameOver){
            // Each frame closes 5% of the remaining angle gap and 8% of the offset gap. For
            // example, easing from 0 toward 30 degrees gives 1.5 on the first step.
            angle1 = Vector3.Lerp(angle1, angle2, 0.05f);
            offset = Vector3.Lerp(offset, offset2, 0.08f);
        }
        
        // This still runs after game over, so the camera keeps tracking the target at the frozen
        // offset.
        transform.position = target.transform.position + offset;
        transform.localEulerAngles = angle1;
    }

    public void SetCamPosition(Vector3 pos){
        // Only x and y are taken from the request, and z keeps the current offset's depth.
        offset2 = new Vector3(pos.x, pos.y, offset.z);
    }

    public void SetCamRotation(Vector3 ang){
        angle2 = ang;
    }

    public void GameOver(){
        _gameOver = true;
    }
}
