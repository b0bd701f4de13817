using UnityEngine;

/// <summary>
/// The store's way to the payment SDK: Buy hands on to AD.Pay, and AD reports a paid product back
/// through BuyCallback, which grants it.
/// </summary>
public class SDKMessage : MonoBehaviour
{
    static SDKMessage _instance;

    public static SDKMessage GetOrCreateInstance()
    {
        if (_instance == null)
        {
            _instance = new GameObject("SDKMessage").AddComponent<SDKMessage>();
        }
        return _instance;
    }

    public void Buy(string id)
    {
        AD ad = FindObjectOfType<AD>();
        if (ad == null)
        {
            Debug.LogError("没有找到AD,不能购买:" + id);
            return;
        }
        ad.Pay(id);
    }

    public void BuyCallback(string id, bool ok, string msg)
    {
        Debug.Log(string.Format("购买回调 id:{0} ok:{1} {2}", id, ok, msg));
        if (ok)
        {
            FindObjectOfType<AD>().SaveFaFangDaoJu(id);
        }
    }
}
