/*
 * Keeps the egg at distance above the player, easing its height toward that target by eggDis times
 * the physics step. Every 10 to 15 seconds eggDis drops to 0.5–0.6 for a slower follow, and 2 to 4
 * seconds later it returns to 0.9.
 */
using UnityEngine;

public class FlyEgg : MonoBehaviour {
    public float distance;
    public float eggDis = 1f;

    private float downTime = 10f;
    private float y;
    private GameObject me;
    private bool isNeedDestroy = false;

    private float stayTime;
    private float tempTime;


	void FixedUpdate () 
    {
        if( me == null || !me.activeSelf )
        {
            me = GameUlti.GetMeInLevel();
        }

        if( me == null )
        {
            return;
        }

        float fixedY = me.transform.position.y + distance;
        
        // E.g. eggDis 0.9 and a 0.02 s step move y 1.8% of the way to the target.
        y = Mathf.Lerp(y, fixedY, (eggDis * Time.fixedDeltaTime));

        transform.position = new Vector3(transform.position.x, y, 0f);

        if(Time.time - tempTime > downTime)
        {
            changeEggDis();
            tempTime = Time.time;
        }        

        if(Time.time - tempTime > stayTime)
        {
            eggDis = 0.9f;
        }
    }

    void changeEggDis()
    {
        downTime = Random.Range(10f, 15f);
        stayTime = Random.Range(2f, 4f);

        float newDis = Random.Range(.5f, .6f);
        eggDis = newDis;
    }
}
