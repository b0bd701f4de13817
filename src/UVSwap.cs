/*
 * Scrolls the material's vertical texture offset by how far "MainCamGroup" moved vertically since
 * the previous physics step, multiplied by speed. For example, a rise of 0.2 at speed 0.5 adds
 * 0.1. When changeAlpha is set, the _TintColor alpha becomes half of that movement.
 */
using UnityEngine;

public class UVSwap : MonoBehaviour
{
    public float speed;
    Material m;
    bool i;
    Color nowColor;
    float LastMCamY;
    float DeltaY;
    float Uv_y;

    public Transform Maincam;
    public bool changeAlpha;

    void Start()
    {
        // This root-level lookup by name overwrites any camera assigned in the Inspector.
        Maincam = transform.Find("/MainCamGroup");
        LastMCamY = Maincam.transform.position.y;
        m = GetComponent<Renderer>().material;
        nowColor = Color.gray;

    }

    void FixedUpdate()
    {
        DeltaY = Maincam.transform.position.y - LastMCamY;
        LastMCamY = Maincam.position.y; 
        Uv_y += DeltaY * speed;//获取UV
        m.mainTextureOffset = new Vector2(m.mainTextureOffset.x, Uv_y);

        if (changeAlpha)
        {
            nowColor.a = DeltaY * 0.5f;
            m.SetColor("_TintColor", nowColor);
        }
    }
}
