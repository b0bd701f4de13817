using UnityEngine;

/// <summary>
/// The spider that follows the climber up once the battle has started; while crashing it is faster.
/// </summary>
public class Sprider : MonoBehaviour
{
    public static Sprider instance;

    public float speed = 1f;
    public float crashSpeed = 2f;
    public bool isCrash { get; private set; }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void Update()
    {
        if (LevelManager.Instance != null && LevelManager.Instance.gameState == (int)LevelManager.State.Playing)
        {
            transform.Translate(new Vector3(0, (isCrash ? crashSpeed : speed) * Time.deltaTime, 0));
        }
    }

    public void Crash()
    {
        isCrash = true;
        Animator anim = GetComponentInChildren<Animator>();
        if (anim != null)
        {
            anim.SetTrigger("crash");
        }
    }

    public void StopCrash()
    {
        isCrash = false;
    }
}
