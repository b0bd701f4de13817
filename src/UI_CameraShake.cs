/*
 * Listens for the "CameraShake" notification from the moment the object starts until it is
 * destroyed. Each notification restarts the TweenPosition on the same object from its beginning.
 */
using UnityEngine;

public class UI_CameraShake : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        NotificationCenter.Instance.AddObserver(this, "CameraShake");
    }
    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveObserver(this, "CameraShake");

    }
    void CameraShake()
    {
        //直接获取挂载的TweenPosition组件，为其设置属性  

        TweenPosition tp = GetComponent<TweenPosition>();
        // Does nothing when the object has no TweenPosition.
        if (tp != null)
        {
            tp.enabled = true;
            tp.PlayForward();//播放
            tp.ResetToBeginning();
            tp.enabled = true;

        }
    }

}
