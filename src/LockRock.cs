/*
 * Breakable rock holding a sprite reward of num. Each player hit spawns gold effects and fills a
 * shared UI bar, and the maxHitNum-th hit grants the reward and destroys the rock. Start finds the
 * bar and UI objects and reports the spawn through GameEvent. After a collision from below sets
 * showUI, Update keeps the bar over the rock on screen until the player climbs past. Collisions
 * set GameSpeed.otherTimeScale to 0.8, to 0.5 when GameCam.spriderDis is under 3, and to 0.4 on
 * the final hit.
 */
using UnityEngine;

public class LockRock : MonoBehaviour
{
    public GameObject BreakEff;
    public int maxHitNum;
    private int hitNum;

	public int num;
    public Transform target;

    bool showUI = false;
    bool isTracking=false;
    public Transform spNum;

	public Animation spAnm;
    private GameObject goldeffprefab;
	private float nowTime   ;

	private GameObject me;
    public int GetHitNum()
    {
        return hitNum;
    }
    void Start()
    {
        target = GRM.instance.ui_jingdu;
        isTracking = true;
        showUI = false;
        spNum = GameObject.Find("/UI Root/Sprit/anm/EatNum").transform;
		spAnm = GameObject.Find ("/UI Root/Sprit/anm").transform.GetComponent<Animation> ();
        goldeffprefab = Resources.Load<GameObject>("GlodEff");
        GameEvent.OnBornSprite(num);
    }

    // Update is called once per frame
    void Update()
    {
		if (me == null)
		{
			me = GameUlti.GetMeInLevel();
		}
		if (me == null)
		{
			return;
		}
		
        if (me!=null)
        {
            // Once the climber passes above, the bar is hidden and isTracking is cleared, so the bar
            // stops following this rock.
            if (me.transform.position.y > transform.position.y && isTracking)
            {
                target.position = new Vector3(0, 100, 0);
                isTracking = false;
            }
            if (showUI && isTracking)
            {
                // Maps the rock's world position to screen space with the game camera, then to a
                // world point through the UI camera, so the bar overlays the rock.
                Vector3 pos = GRM.instance.gameCam.WorldToScreenPoint(transform.position);
                pos.z = 0;
                target.position = GRM.instance.uiCam.ScreenToWorldPoint(pos);
            }
        }
		nowTime += Time.deltaTime;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        GameSpeed.otherTimeScale = 0.8f;
        
        GameObject me = GameUlti.GetMeInLevel();
        if (me != null && me.transform.position.y < transform.position.y)
        {
            showUI = true;
        }

        

        if (coll.gameObject.tag == "Me")
        {
            // Integer Random.Range excludes its upper bound, so this gives 1 to 4 gold and an
            // emission rate of 20 to 80.
            int goldCount = Random.Range(1, 5);


            GameObject tmpObj = Resources.Load<GameObject>("GoldNum");
            if (tmpObj)
            {
                var goldNum = GameObject.Instantiate(tmpObj);
                goldNum.transform.position = transform.position;
                goldNum.SendMessage("Init", goldCount);
                Destroy(goldNum, 2);
            }

            GameObject goldeffObj = GameObject.Instantiate(goldeffprefab);
            goldeffObj.GetComponentInChildren<ParticleSystem>().emissionRate = goldCount * 20;
            goldeffObj.transform.position = transform.position;
			nowTime = 0;
            hitNum++;
            // Fill is hits over maxHitNum, e.g. 2 of 5 gives 0.4; the float cast keeps the integer
            // division from giving 0.
            target.gameObject.GetComponent<UISprite>().fillAmount = hitNum / (float)maxHitNum;
            if (GameCam.spriderDis < 3)
            {
                GameSpeed.otherTimeScale = 0.5f;
            }

            // On the last hit the bar is moved off-screen and tracking is cleared before the rock
            // is destroyed, so Update no longer moves the bar.
            if (hitNum == maxHitNum)
            {

                GameCenter.JITUI2();
                target.position = new Vector3(0f, 1000f, 0f);
                isTracking = false;

                spNum.GetComponent<TweenScale>().ResetToBeginning();
                spNum.GetComponent<TweenScale>().Play();
                GameCenter.instance.SpriteNumAdd(num);
                GameEvent.OnGetSprite(num);

                GameObject.Instantiate(BreakEff, transform.position, Quaternion.identity);
                GameSpeed.otherTimeScale = 0.4f;
                Destroy(gameObject);
            }
        }
    }
}
