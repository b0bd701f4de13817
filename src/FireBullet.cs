/*
 * Projectile that moves along its local up axis at v units per second; when it hits a "Broud"- or
 * "Me"-tagged object, it is destroyed and spawns eff at its position.
 */
using UnityEngine;

public class FireBullet : MonoBehaviour
{

    public float v;

    public Transform eff;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(0, v * Time.deltaTime, 0));
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Broud" || col.gameObject.tag == "Me")
        {
            Destroy(gameObject);
            Instantiate(eff, transform.position, Quaternion.identity);
        }
    }
}
