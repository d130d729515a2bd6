/*
 * Steers the player by turning it in 30 degree steps about z from arrow keys or screen touches,
 * smoothing the turn each frame, and plays collision sounds when sound is enabled. The static
 * playerSpeed is shared with other scripts. SpeedIE raises it every minute, and after GameOver it
 * decays to zero. GameOver notifies the UI, the main camera and the dummy, then disables the two
 * trails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed;

    Vector3 playerAngle;
    Vector3 previousAngle;
    Vector3 currentAngle;
    bool _gameOver, _sound;
    public UIManager uIManager;
    /// <summary>
    /// This is static, so its value outlives a scene; Start resets it to 0.2.
    /// </summary>
    public static float playerSpeed = 0.2f;
    public PlayerDummy playerDummy;

    Vector3 mousePos;
    public Camera secondryCamera, inputCamera;
    Transform ch1, ch2;

    AudioSource audioSource;
    public AudioClip[] clips;
    AudioClip obstaclebreak, stoneCollision;
    public Material[] playerMat;
    Material[] tempMat;
    // Start is called before the first frame update
    void Start()
    {
        playerAngle = Vector3.zero;
        ch1 = transform.GetChild(3).transform;
        ch2 = transform.GetChild(4).transform;
        playerSpeed = 0.2f;
        audioSource = GetComponent<AudioSource>();
        obstaclebreak = clips[0];
        stoneCollision = clips[1];
        _sound = false;

        // A stored value of 0 turns sound on, and 0 is also what GetInt returns for a missing key.
        if(PlayerPrefs.GetInt("sound") == 0){
            _sound = true;
        }
        else{
            _sound = false;
        }
        StartCoroutine("SpeedIE");
        
        tempMat = ch1.GetComponent<Renderer>().materials;
        // Slot 1 of the child's materials is replaced by the saved choice, and the same array is
        // then given to both children.
        tempMat[1] = playerMat[PlayerPrefs.GetInt("savedScrollValue")];

        ch1.GetComponent<Renderer>().materials = tempMat;
        ch2.GetComponent<Renderer>().materials = tempMat;
    }

    // Update is called once per frame
    void Update()
    {        
        if(_gameOver){
            // Each frame divides the speed by 1.07, so 0.2 becomes about 0.187. Once it drops
            // below 0.0005 it is set to zero.
            if(playerSpeed > 0.0005f){
                playerSpeed /= 1.07f;
            }
            else{
                playerSpeed = 0;
            }
        }

        if(Input.GetKeyDown(KeyCode.LeftArrow) && !_gameOver){
            playerAngle += Vector3.forward * 30;
        }
        if(Input.GetKeyDown(KeyCode.RightArrow) && !_gameOver){
            playerAngle += Vector3.back * 30;
        }
        
        for(int i = 0; i <Input.touchCount; i++){
            Touch touch = Input.GetTouch(i);
            switch(touch.phase)
            {
                case TouchPhase.Began:
                    GetInput(new Vector3(touch.position.x, touch.position.y, 0));
                    break;
            }
        }

        // The angle moves half the remaining way each frame, so a 30 degree turn shows as 15,
        // 22.5, 26.25 and so on.
        previousAngle = Vector3.Lerp(previousAngle, playerAngle, 0.5f);
        transform.localEulerAngles = previousAngle;


        // Both children spin 80 degrees per second on x and z, turning in opposite directions on
        // z.
        ch1.localEulerAngles = new Vector3(-Time.time*80, 0, -Time.time*80);
        ch2.localEulerAngles = new Vector3(-Time.time*80, 0, Time.time*80);
    }

    public void GetInput(Vector3 mouseP){
        if(!_gameOver){
            Vector2 worldPoint = inputCamera.ScreenToWorldPoint(new Vector3(mouseP.x, mouseP.y, 10));
            // Snapping the smoothed angle to the current target finishes any turn still in
            // progress before the new step is added.
            previousAngle = playerAngle;

            // A point right of world x = 0 turns like the right arrow, by -30 degrees, and any
            // other point turns by +30.
            if(worldPoint.x > 0){
                playerAngle += Vector3.back * 30;
            }
            else{
                playerAngle += Vector3.forward * 30;
            }
        }
    }

    public void GameOver(){
        _gameOver = true;
        uIManager.GameOver();
        Camera.main.GetComponent<CameraController>().GameOver();
        playerDummy.GameOver();
        StartCoroutine("GameOverIE");
    }
    public bool IsGameOver(){
        return _gameOver;
    }
    public void Spark(){
        transform.GetChild(5).gameObject.SetActive(true);
        transform.GetChild(6).gameObject.SetActive(true);
    }
    IEnumerator GameOverIE(){
        // The trails on children 3 and 4 are switched off 0.2 seconds after game over.
        yield return new WaitForSeconds(0.2f);
        transform.GetChild(3).GetComponent<TrailRenderer>().enabled = false;
        transform.GetChild(4).GetComponent<TrailRenderer>().enabled = false;
    }
    public void ObstacleCollisionSound(){
        if(_sound){
            audioSource.PlayOneShot(obstaclebreak);
        }
    }
    public void StoneCollisonSound(){
        if(_sound){
            audioSource.PlayOneShot(stoneCollision);
        }
    }
    IEnumerator SpeedIE(){
        // Adds 0.02 every 60 seconds by restarting itself, so after three minutes the speed is
        // 0.26.
        yield return new WaitForSeconds(60);
        playerSpeed += 0.02f;
        StartCoroutine("SpeedIE");
    }
}
