/*
 * Builds a pool of inactive background tiles as children of this object and lays them out along
 * the z axis, one unit apart. Awake picks one pair of prefabs by mode and creates 25 white and 5
 * black copies. Start then places 22 tiles through NextBG, which is also public so more tiles can
 * be placed later. GetType_wh and GetType_bl find a free tile by scanning child indices, so they
 * rely on the whites being created before the blacks.
 */
using UnityEngine;

public class BgPool : MonoBehaviour
{
    public GameObject type_wh_6;
    public GameObject type_wh_7;
    public GameObject type_bl_6;
    public GameObject type_bl_7;
    public GameObject type_wh_home;
    public GameObject type_bl_home;

    int ch;
    /// <summary>
    /// The z position where the next tile goes; it advances by one for each placed tile.
    /// </summary>
    int zIndex;
    /// <summary>
    /// Counts tiles placed since the last black one. Because NextBG needs more than 3, the first
    /// four tiles are white and at least three whites lie between two blacks.
    /// </summary>
    int tilesSinceBlack;

    public bool _initialStart, _puzzle, _home;
    GameObject temp;

    int noOf_wh = 25;
    int noOf_bl = 5;

    void Awake(){
        // The mode flags are checked in order, so _home wins over _puzzle, and the _6 prefabs are
        // the default. Every tile gets the same tilt and starts inactive.
        if(_home){
            for(int i = 0; i < noOf_wh; i++){
                GameObject temp = (GameObject)Instantiate(type_wh_home, Vector3.zero, Quaternion.Euler(new Vector3(0, 180, 15)));
                temp.SetActive(false);
                temp.transform.parent = gameObject.transform;
            }
            for(int i=0; i < noOf_bl; i++){
                GameObject temp = (GameObject)Instantiate(type_bl_home, Vector3.zero, Quaternion.Euler(new Vector3(0, 180, 15)));
                temp.SetActive(false);
                temp.transform.parent = gameObject.transform;
            }
        }
        else if(_puzzle){
            for(int i = 0; i < noOf_wh; i++){
                GameObject temp = (GameObject)Instantiate(type_wh_7, Vector3.zero, Quaternion.Euler(new Vector3(0, 180, 15)));
                temp.SetActive(false);
                temp.transform.parent = gameObject.transform;
            }
            for(int i=0; i < noOf_bl; i++){
                GameObject temp = (GameObject)Instantiate(type_bl_7, Vector3.zero, Quaternion.Euler(new Vector3(0, 180, 15)));
                temp.SetActive(false);
                temp.transform.parent = gameObject.transform;
            }
        }
        else{
            for(int i = 0; i < noOf_wh; i++){
                GameObject temp = (GameObject)Instantiate(type_wh_6, Vector3.zero, Quaternion.Euler(new Vector3(0, 180, 15)));
                temp.SetActive(false);
                temp.transform.parent = gameObject.transform;
            }
            for(int i=0; i < noOf_bl; i++){
                GameObject temp = (GameObject)Instantiate(type_bl_6, Vector3.zero, Quaternion.Euler(new Vector3(0, 180, 15)));
                temp.SetActive(false);
                temp.transform.parent = gameObject.transform;
            }
        }
    }
    void Start()
    {
        // With _initialStart the 22 tiles fill z 15 to 36, otherwise z -9 to 12.
        zIndex = -9;
        if(_initialStart){
            zIndex = 15;
        }
        for(int i = 0; i <22; i++){
            NextBG();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void StartPart(){
        for(int i = 0; i < 18; i++){
            GameObject temp = GetType_wh();
            temp.transform.position = new Vector3(0, 0, zIndex);
            temp.SetActive(true);
            zIndex += 1;
        }
    }
    public void NextBG(){
        // Truncating the random float gives a divisor of 5, 6 or 7. For example, zIndex 12 with
        // divisor 6 leaves remainder 0, so a black tile is used if tilesSinceBlack is above 3. In
        // C# a negative zIndex such as -6 also gives remainder 0.
        if(zIndex % (int)Random.Range(5.5f, 7.5f) == 0 && tilesSinceBlack > 3){
            temp = GetType_bl();
            tilesSinceBlack = 0;
        }
        else{
            temp = GetType_wh();
        }
        
        temp.transform.position = new Vector3(0, 0, zIndex);
        temp.SetActive(true);
        zIndex += 1;
        tilesSinceBlack += 1;
    }
    /// <summary>
    /// Returns the first inactive white tile among children 0 to 24. If all of them are active,
    /// child 10 is returned as it stands.
    /// </summary>
    GameObject GetType_wh(){
        int ch = 10;
        for(int i = 0; i < noOf_wh; i++){
            if(!transform.GetChild(i).gameObject.activeInHierarchy){
                ch = i;
                break;
            }
        }
        return transform.GetChild(ch).gameObject;
    }
    /// <summary>
    /// Runs the same search over the black range, children 25 to 29, with child 0 as the result
    /// when none is free.
    /// </summary>
    GameObject GetType_bl(){
        int ch = 0;
        for(int i = noOf_wh; i < noOf_wh + noOf_bl; i++){
            if(!transform.GetChild(i).gameObject.activeInHierarchy){
                ch = i;
                break;
            }
        }
        return transform.GetChild(ch).gameObject;
    }
}
