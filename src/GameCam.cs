using UnityEngine;

/// <summary>
/// Follows the climber's height, keeping its start offset. P_D is the height climbed in whole
/// units; spriderDis is the climber's height above the spider.
/// </summary>
public class GameCam : MonoBehaviour
{
    public static GameCam Instance { get; private set; }

    public static float spriderDis = 100f;

    float offsetY_;
    float startY_;
    bool hasOffset_;

    public int P_D
    {
        get { return (int)(transform.position.y - startY_); }
    }

    void Awake()
    {
        Instance = this;
        startY_ = transform.position.y;
        spriderDis = 100f;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void LateUpdate()
    {
        GameObject me = GameUlti.GetMeInLevel();
        if (me == null)
        {
            return;
        }
        if (!hasOffset_)
        {
            offsetY_ = transform.position.y - me.transform.position.y;
            hasOffset_ = true;
        }
        Vector3 pos = transform.position;
        // The camera only climbs.
        pos.y = Mathf.Max(pos.y, me.transform.position.y + offsetY_);
        transform.position = pos;
        if (Sprider.instance != null)
        {
            spriderDis = me.transform.position.y - Sprider.instance.transform.position.y;
        }
    }

    /// <summary>
    /// Shake n fires the trigger "camShake0n" on the camera's Animator.
    /// </summary>
    public void camShake(int n)
    {
        Animator anim = GetComponentInChildren<Animator>();
        if (anim != null)
        {
            anim.SetTrigger("camShake0" + n);
        }
    }
}
