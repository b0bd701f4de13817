/*
 * Rock that gets a random size at start and, when the player hits it, either breaks or only plays
 * its hit animation. It breaks when GameCenter allows it or the player's type-3 bug still has rock
 * charges. Breaking spends one charge (otherwise it calls UseEnegry), sets enegryFast to 500 and
 * destroys the rock at once. Otherwise the rock stays for 20 seconds and, unless tagged "Broud",
 * sets enegryFast to -2500. Spawns and player hits are reported through GameEvent.
 */
using UnityEngine;

public class Rocks : MonoBehaviour
{

    public bool isUp = false;
    float scaleSize;
    public float minSize;
    public float maxSize;
    public GameObject BreakEff;


    // Use this for initialization
    void Start()
    {
        GameEvent.OnBornRock(1);
        scaleSize = Random.Range(minSize, maxSize);
        transform.localScale = new Vector3(scaleSize, scaleSize, 1);
        if (isUp)
        {
            // Up-rocks start with horizontal speed -x, pushing them toward x = 0 (x = 3 gives -3),
            // and a downward speed of 3 to 5.
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-transform.position.x * 1, Random.Range(-5f, -3f));
            gameObject.GetComponent<Rigidbody2D>().mass = scaleSize * 2;
        }
        else
        {
            gameObject.GetComponent<Rigidbody2D>().gravityScale = Random.Range(3f, 5f);
            gameObject.GetComponent<Rigidbody2D>().mass = scaleSize * 0.7f;
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Me")
        {
            var me = coll.transform.GetComponent<Me>();
            bool bug3BugIsCongpo = false;
            if (me)
            {
                bug3BugIsCongpo = me.isBug && me.bugdata.bugType == 3 && me.bug3RockCount > 0;
            }
            else
            {
                Debug.LogError("找不到Me脚本");
            }

          

            if ( GameCenter.instance.canChongpo || //有破石
                bug3BugIsCongpo) //有3号虫并且使用了
            {
                GameObject.Instantiate(BreakEff, transform.position, Quaternion.identity);
                GameCam.Instance.camShake(2);
                if(bug3BugIsCongpo)
                {
                    var ride = Data_Util.GetRide("3");
                    me.bug3RockCount--;
                    // rate is remaining charges over the total for the ride's level, e.g. 2 of 5
                    // left gives 0.4.
                    me.bugdata.rate = (float)me.bug3RockCount / GameConfig.bug3_RockTimes[ride.curLv];
                    GameSpeed.otherTimeScale = 0.8f;
                }
                else
                {
                     GameCenter.instance.UseEnegry();
                    GameSpeed.otherTimeScale = 0.8f;
                }
                Destroy(gameObject);
                GameEvent.OnGetRock(1);
                 me.enegryFast = 500;
            }
            else
            {
                GameEvent.OnGetRock(1);
                Destroy(gameObject, 20f);
                gameObject.GetComponent<Animation>().Play();
                if (gameObject.tag != "Broud")
                {
                    me.enegryFast = -2500;
                }
            }
        }
    }
}
