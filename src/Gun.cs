using UnityEngine;

/// <summary>
/// Starts firing once the climber or "SpriderNear" stays in its trigger; isCreate is never cleared.
/// </summary>
public class Gun : MonoBehaviour
{
    Transform gun;
    public GameObject bullet;
    public float t1;
    bool isCreate = false;
    float interval;
    Transform gunLight;
    float timer;
    void Awake()
    {
        gun = transform.Find("gun");
        gunLight =transform.Find("gun/gun1/light");
    }
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Me" || col.gameObject.tag=="SpriderNear")
        {
            isCreate = true;
        }
    }
    void Update()
    {
        if (isCreate)
        {
            timer += Time.deltaTime;
            // interval starts at 0, so the first shot comes on the next Update. Each later interval
            // is random between t1 and 2*t1.
            if (timer > interval)
            {
                Shout();
                timer = 0;
            }
        }
    }
    [ContextMenu("测试发射炮弹")]
    void Shout()
    {
        interval = Random.Range(t1, t1 * 2);
        // The bullet spawns at the light and takes the gun's rotation, because FireBullet moves
        // along its local up axis.
        Instantiate(bullet, gunLight.transform.position, gun.transform.rotation);
    }
}
