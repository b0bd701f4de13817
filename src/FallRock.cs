/*
 * While the "Me"-tagged collider is inside this trigger, spawns a rock each time the camera has
 * risen a random gap past the last spawn height. Entering starts spawning, plays the sound and
 * shakes the camera. Leaving stops spawning, except in little-rock zones, which keep spawning once
 * started. Each spawn picks the next gap and places the rock at a random horizontal offset from
 * the rockPos point under the main camera group.
 */
using UnityEngine;

public class FallRock : MonoBehaviour
{
    public bool littleRock = false;
    public GameObject[] fallRock;
    public float fallDetal = 0.3f;
    float fallDetDis = 0;
    /// <summary>
    /// Starts at 0, so the first spawn waits until the camera is above world height 0.
    /// </summary>
    float lastPos;
    Transform cam;
    Transform fallRockPos;
    bool isSpawning = false;
    void Awake()
    {
        fallRockPos = transform.Find("/MainCamGroup/Cam/rockPos");
        cam = GameUlti.GetGameCam().transform;

        fallDetDis = 0;
    }
    void Update()
    {
		if(isSpawning)
		{
            if (cam.position.y > lastPos + fallDetDis)
            {
                BornRock();
                lastPos = cam.transform.position.y;
            }
            else
            {
                return;
            }
		}
       
    }
    private float curTime;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Me")
        {
            isSpawning = true;
            if (PlayerSystem.PlaySound)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            GameCam.Instance.camShake(4);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (!littleRock && col.gameObject.tag == "Me")
        {
            isSpawning = false;
        }
        
    }
    void BornRock()
    {
        Vector3 delV = new Vector3(Random.Range(-6.0f, 6.0f), 0, -1.6f);
        // In endless levels the little-rock gap comes from EndlessLuConfigSet and overwrites the
        // inspector value.
        if (LevelManager.Instance != null && LevelManager.Instance.levelType == LevelType.endless && littleRock)
        {
            fallDetal = EndlessLuConfigSet.stoneDens;
        }
        if (!littleRock)
        {
            // Big rocks get a gap between fallDetal and 3*fallDetal, e.g. 0.3 gives 0.3 to 0.9
            // units; little rocks get 0 to fallDetal, so they fall more densely.
            fallDetDis = Random.Range(fallDetal, fallDetal * 3);

            GameObject.Instantiate(fallRock[0], fallRockPos.position + delV, Quaternion.identity);
        }
        else
        {
            fallDetDis = Random.Range(0, fallDetal);
            GameObject.Instantiate(fallRock[0], fallRockPos.position + delV, Quaternion.identity);
        }
    }
}
