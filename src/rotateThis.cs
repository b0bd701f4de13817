using UnityEngine;

/// <summary>
/// Random start angle from 0 to 359 and spin from -500 to 499 degrees per second around z.
/// </summary>
public class rotateThis : MonoBehaviour
{
    int rotSpeed;
    // Use this for initialization
    void Start()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360)));
        rotSpeed = Random.Range(-500, 500);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, rotSpeed * Time.deltaTime));
    }
}
