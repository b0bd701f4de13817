/*
 * Drives the energy bar. It takes the first instance created as the static Instance and adds an
 * EnergyUIShow component when it starts. Refresh fills the sprite with GameCenter's current energy
 * out of 100, and shows the exclamation object once the bar is more than 99% full.
 */
using UnityEngine;

public class UIEnegry : MonoBehaviour
{
    public UISprite sprite_engry;
    public GameObject ganTanHao;
    GameObject numGO;

    /// <summary>
    /// The first object to reach Awake keeps Instance; later copies leave it unchanged, and only
    /// the owner clears it on destroy.
    /// </summary>
    public static UIEnegry Instance { get; private set; }

    public void Awake() {
        if(Instance == null) {
            Instance = this;
        }
    }

    public void OnDestroy() {
        if(Instance == this) {
            Instance = null;
        }
    }

    void Start() {
        gameObject.AddComponent<EnergyUIShow>();
    }

    public void Refresh() {
        float eg = GameCenter.instance.nowEnegry;
        float total = 100;
        // The fill is a fraction of a fixed total of 100; for example, nowEnegry 45 gives
        // fillAmount 0.45.
        float egyPercent = eg / total;
        sprite_engry.fillAmount = egyPercent;

        if (numGO)
        {
            if (numGO.activeSelf != GameCenter.instance.canChongpo)
            {
                numGO.SetActive(GameCenter.instance.canChongpo);
            }



            if (GameCenter.instance.canChongpo)
            {
                float maxegyValue = PlayerSystem.Instance.curCharacter.enegry;
                float OneAddEgyvalue = total / maxegyValue;
            }
        }

        // Strictly greater than 0.99, so energy 99.5 (0.995) shows the mark and 99 does not.
        var show = egyPercent > .99f;
        GameUlti.TrySetActive(ganTanHao, show);
    }
}
