/*
 * Removes any egg already in the scene at start. While the level is playing and UIJump.IsCongci is
 * false, it loads and places a golden egg at most once for each 1000-meter band of run distance,
 * and only when no spawned egg still exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyEggCreater : MonoBehaviour
{
    private GameObject egg;
    private List<int> createRecord = new List<int>();

    void Start()
    {
        var e = GameObject.FindObjectOfType<FlyEgg>();
        if(e != null)
        {
            egg = e.gameObject;
        }
        GameObject.Destroy(egg);
        egg = null;
    }

    void Update()
    {
        if(LevelManager.Instance != null && LevelManager.Instance.gameState == (int)LevelManager.State.Playing && !UIJump.IsCongci)
        {
            if (egg == null)
            {
                var dis = LevelManager.Instance.runMeter;
                // E.g. 2350 m gives band 2; if an egg is still alive for the whole time the run is
                // in a band, that band gets no egg.
                var index = (int)dis / 1000;


                if (!createRecord.Contains(index))
                {
                    createRecord.Add(index);
                    var me = GameUlti.GetMeInLevel();
                    string path = "3_Prop/DaoJu/goldenEgg";
                    GameObject tmpObj= Resources.Load<GameObject>(path);
                    if(tmpObj != null)
                    {
                        egg = GameObject.Instantiate(tmpObj);
                     }

                }
            }
        }
    }
}
