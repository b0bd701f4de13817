using UnityEngine;

/// <summary>
/// The level's scene references: the game and UI cameras and the shared progress bar.
/// </summary>
public class GRM : MonoBehaviour
{
    public static GRM instance;

    public Camera gameCam;
    public Camera uiCam;
    public Transform ui_jingdu;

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
}
