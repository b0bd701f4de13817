/*
 * Shows stamina as a row of egg sprites, the children of this transform. The showegg rightmost
 * eggs are white and animated, the rest are black, and a fill timer sits over the next egg to
 * refill. When no egg has gone out yet, one egg flies off in an animation and stays counted out
 * until PlayerSystem's onBreakOut clears the flag. Refreshes come from TiliManager's change event
 * and every 0.5 seconds from Update, but only after Start's 0.1-second wait. The gone-out flag is
 * saved to PlayerPrefs on destroy and restored in Start.
 */
using UnityEngine;
using System.Collections;

public class TiliShow : MonoBehaviour
{
    public Transform[] eggs;
    int i = 0;
    public Transform outEggAnm;
    public UISprite eggTime;
    /// <summary>
    /// Static, so it is shared by every TiliShow; it is true for the 2 seconds between StartOut and
    /// AfterOut.
    /// </summary>
    public static bool isPlayingEgg = false;
    GameObject outEgg;
    /// <summary>
    /// Number of eggs drawn white: CurTili, minus 1 while an egg has gone out, e.g. 3 stamina with
    /// an egg out shows 2.
    /// </summary>
    public int showegg; 
    bool haseggout = false;
    bool istart = false;

    void OnEnable()
    {
        TiliManager.onTiliChange += RefreshEggShow;

        if (PlayerSystem.Instance == null)
        {
            
            PlayerSystem.CreateInstance();
        }

        PlayerSystem.Instance.eventSys.onBreakOut += RemoveHasEgg;
    }

    void OnDisable()
    {
        TiliManager.onTiliChange -= RefreshEggShow;
        if (PlayerSystem.Instance != null)
        {
            PlayerSystem.Instance.eventSys.onBreakOut -= RemoveHasEgg;
        }
    }

    void RefreshEggShow()
    {
        if (!istart)
            return;

        if (TiliManager.Instance == null)
            TiliManager.CreateInstance();

        lastRefreshTime = Time.time;

        if (!haseggout)
        {
            showegg = TiliManager.Instance.CurTili;
        }
        else
        {
            showegg = TiliManager.Instance.CurTili - 1;
        }

        PaiXu();
        ChangeColor();

        // A flight starts only if no egg is out, no flight is running, GameCenter.instance.canGo
        // is false and at least one egg is shown; it begins 0.3 seconds later through Invoke.
        if (!haseggout)
        {
            if (!isPlayingEgg && !GameCenter.instance.canGo && showegg > 0)
            {
                Invoke("StartOut", 0.3f);
            }

        }
        else
        {
            // An egg counted as out but with no flying object, as after restoring the saved flag,
            // gets one recreated at the end of its animation.
            if (outEgg == null)
            {
                Invoke("SetOneOutEgg", 0.3f);
            }
        }


        if (TiliManager.Instance == null)
            TiliManager.CreateInstance();

        // Recomputed so that all CurTili eggs stay counted during a flight, e.g. CurTili 3 gives 3
        // mid-flight and 2 afterwards.
        if (!haseggout || isPlayingEgg)
        {
            showegg = TiliManager.Instance.CurTili;
        }
        else
        {
            showegg = TiliManager.Instance.CurTili - 1;
        }


        PaiXu();
        ChangeColor();
    }

    void SetOneOutEgg()
    {
        GameObject egg = GameObject.Instantiate(outEggAnm.gameObject, eggs[0].transform.position, Quaternion.identity);
        Animation ani = egg.GetComponent<Animation>();
        // Setting the clip time to its length before playing shows the last frame, so the egg
        // appears already flown out.
        ani["fristFly"].time = ani["fristFly"].length;
        ani.Play("fristFly");
        outEgg = egg;
    }


    void StartOut()
    {

        eggs[0].GetComponent<SpriteRenderer>().enabled = false;
        GameObject egg = GameObject.Instantiate(outEggAnm.gameObject, eggs[0].transform.position, Quaternion.identity);
        outEgg = egg;
        haseggout = true;
        Animation ani = egg.GetComponent<Animation>();
        ani.Play("fristFly");
        isPlayingEgg = true;
        Invoke("AfterOut", 2F);
    }

    void AfterOut()
    {
        if (TiliManager.Instance == null)
        {
            TiliManager.CreateInstance();
        }
        isPlayingEgg = false;
        bool tmpHasEggOut = haseggout;
        // For any showegg of 0 or more, the rightmost egg is moved to local (-2.8, 0.45) and shown
        // black before the list is re-sorted by x.
        int prevShowEgg = showegg - 1;
        if (prevShowEgg >= -1)
        {
            if (tmpHasEggOut)
            {
                eggs[0].transform.localPosition = new Vector3(-2.8f, 0.45f, 0);
                eggs[0].GetComponent<SpriteRenderer>().enabled = true;
                eggs[0].GetComponent<SpriteRenderer>().color = Color.black;
                eggs[0].GetComponent<SpriteRenderer>().enabled = true;
                Debug.Log("AOOOOOOOOOOOO");
            }

            if (tmpHasEggOut == false || TiliShow.isPlayingEgg)
            {
                showegg = TiliManager.Instance.CurTili;
            }
            else
            {
                showegg = TiliManager.Instance.CurTili - 1;
            }


            PaiXu();
            ChangeColor();
        }
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        istart = true;
        if (PlayerPrefs.HasKey("haseggout"))
        {
            haseggout = PlayerPrefs.GetInt("haseggout") == 1;
        }

        eggTime = transform.Find("/UI Root/eggTime").GetComponent<UISprite>();
        eggs = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            eggs[i] = transform.GetChild(i);
        }
        RefreshEggShow();
    }

    void RemoveHasEgg()
    {
        haseggout = false;
    }

    void OnDestroy()
    {
        PlayerPrefs.SetInt("haseggout", haseggout ? 1 : 0);
    }


/// <summary>
/// Orders eggs by world x, largest first, by swapping pairs; e.g. x values 1, 3, 2 end as 3, 2, 1,
/// so eggs[0] is the rightmost.
/// </summary>
void PaiXu()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            for (int m = i + 1; m < transform.childCount; ++m)
            {
                if (eggs[i].position.x < eggs[m].position.x)
                {
                    Transform t = eggs[i];
                    eggs[i] = eggs[m];
                    eggs[m] = t;
                }
            }
        }
    }
    void ChangeColor() 
    {
        for (int i = 0; i < eggs.Length; i++) 
        {
            // Eggs before index showegg are white with their tweens running; the others are black
            // with tweens off, so showegg 0 blackens every egg.
            if (i < showegg) 
            {
                eggs[i].GetComponent<SpriteRenderer>().color = Color.white; 
                eggs[i].GetComponent<ColorDelay>().enabled = true;
                eggs[i].GetComponent<TweenColor>().enabled = true;
            } 
            else 
            {
                eggs[i].GetComponent<TweenColor>().enabled = false;
                eggs[i].GetComponent<ColorDelay>().enabled = false;
                eggs[i].GetComponent<SpriteRenderer>().color = Color.black;
            }
        }
    }

    float lastRefreshTime = 0;

    bool isDestroying = false;
    void Update()
    {
        if(!istart)
            return;

        if (TiliManager.Instance == null)
            TiliManager.CreateInstance();

        // At full stamina the timer is moved off-screen.
        if (TiliManager.Instance.CurTili == TiliManager.MaxTili)
        {
            if (eggTime != null)
            {
                eggTime.transform.localPosition = new Vector3(0, 2000, 0);
            }
        }
        else if (eggs.Length > showegg && showegg >= -1)
        {
            // -1 occurs when an egg is out and CurTili is 0; it is raised to 0 so eggs[showegg]
            // can be indexed.
            if (showegg == -1)
            {
                showegg = 0;
            }

            if (eggTime != null)
            {
                // The timer sits over eggs[showegg], the first black egg in x order, mapped from
                // game-camera screen space into the UI camera's world.
                eggTime.transform.position = GRM.instance.uiCam.ScreenToWorldPoint(GRM.instance.gameCam.WorldToScreenPoint(eggs[showegg].transform.position));
                // Fill is 1 - remaining/RecoverySeconds; e.g. 25 of 100 remaining gives 0.75.
                eggTime.GetComponent<UISprite>().fillAmount = 1f - TiliManager.Instance.recoveryRemainTime / (float)TiliManager.RecoverySeconds;
            }
        }

        if(Time.time - lastRefreshTime > 0.5f)
        {
            RefreshEggShow();
        }

        // When the battle starts, the timer is destroyed at once and this object after 5 seconds;
        // isDestroying keeps this from repeating.
        if ((LevelManager.Instance != null && !isDestroying && LevelManager.Instance.isStartBattle))
        {
            isDestroying = true;
            if (eggTime != null)
            {
                Destroy(eggTime.gameObject);
            }
            Destroy(gameObject, 5f);
        }
    }
}
