/*
 * Tracks three upgrade levels (chongpo_lv, maxHP_lv, range_lv), prices the next step of each, and
 * turns each level into a game value. A cost method returns a two-element array: a money type and
 * an amount. The matching Lvup method checks the level cap, asks PlayerSystem to take the payment,
 * and raises the level only inside the payment callback. SaveData and LoadData store the three
 * levels in PlayerPrefs under keys built from the runtime type name. No upgrade saves by itself,
 * so SaveData has to be called to keep a new level.
 */
using UnityEngine;
using System;

public class AttributeSystem : I_System {
    /// <summary>
    /// The Range attribute only bounds the Inspector slider; the Lvup methods can still raise a
    /// level to 5.
    /// </summary>
    [Range(0, 4)]
    public int chongpo_lv = 0;
    [Range(0, 4)]
    public int maxHP_lv = 1;
    [Range(0, 4)]
    public int range_lv = 1;

    /// <summary>
    /// Passing -1 (the default) prices the step from the current maxHP_lv; level 4 and any unlisted
    /// value fall to the default of 15000. Example: maxHP_lv 2 gives {Gold, 4000}.
    /// </summary>
    public int[] gethplvupcost(int curlv = -1) {
        if (curlv == -1) {
            curlv = maxHP_lv;
        }

        switch (curlv) {
            case 0:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 1000 };
            case 1:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 2000 };
            case 2:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 4000 };
            case 3:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 8000 };
            default:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 15000 };
        }
    }
    /// <summary>
    /// Same scheme as gethplvupcost with its own table; for example, chongpo_lv 3 gives {Gold,
    /// 8500}.
    /// </summary>
    public int[] getchongpolvupcost(int curlv = -1) {
        if (curlv == -1) {
            curlv = chongpo_lv;
        }

        switch (curlv) {
            case 0:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 1200 };
            case 1:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 2500 };
            case 2:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 4500 };
            case 3:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 8500 };
            default:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 16000 };
        }
    }
    /// <summary>
    /// Same scheme again; range_lv 1 gives {Gold, 2500}, and level 4 or higher gives 10000.
    /// </summary>
    public int[] getrangelvupcost(int curlv = -1) {
        if (curlv == -1) {
            curlv = range_lv;
        }

        switch (curlv) {
            case 0:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 1500 };
            case 1:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 2500 };
            case 2:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 4000 };
            case 3:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 6000 };
            default:
                return new int[] { (int)MoneySystem.MoneyType.Gold, 10000 };
        }
    }


    /// <summary>
    /// Refuses at level 5 or more, so 5 is the highest level it can reach. The increment sits in
    /// the callback handed to PayMoney, so the level only rises if PlayerSystem invokes that
    /// callback.
    /// </summary>
    public void Lvup_hp() {
        if (maxHP_lv >= 5) {
            Debug.Log ("hp已经满了");
            return;
        }
        // Element 0 selects the currency branch below and element 1 is the amount passed to the
        // payment call.
        var x = gethplvupcost ();
        if (x [0] == (int)MoneySystem.MoneyType.Gold) {
            PlayerSystem.Instance.PayMoney (x [1], () => { maxHP_lv++; }, null);
        }
        else if (x [0] == (int)MoneySystem.MoneyType.Diamond) {
            PlayerSystem.Instance.PayRMB (x [1],()=> { maxHP_lv++; });
        }
        
    }
    public void Lvup_range() {
        if(range_lv>=5) {
            Debug.Log ("range满了"); return;
        }
        // Only a Gold price is handled here; any other money type in the array would leave the
        // level unchanged.
        var x = getrangelvupcost ();
        if (x [0] == (int)MoneySystem.MoneyType.Gold) {
            PlayerSystem.Instance.PayMoney (x [1], () => { range_lv++; }, null);
        }
        
    }
    public void Lvup_chongpo() {
        if (chongpo_lv >= 5) { Debug.Log ("chongpo_lv"); return; }
        var x = getchongpolvupcost ();
        if (x [0] == (int)MoneySystem.MoneyType.Gold) {
            PlayerSystem.Instance.PayMoney (x [1], () => { chongpo_lv++; }, null);
        }

    }



    public void SaveData() {
        // Each key joins the type name to the field name, so maxHP_lv is stored as
        // "AttributeSystemmaxHP_lv"; a subclass would read and write under its own type name.
        PlayerPrefs.SetInt(this.GetType()+"maxHP_lv",maxHP_lv);
        PlayerPrefs.SetInt(this.GetType()+"range_lv",range_lv);
        PlayerPrefs.SetInt(this.GetType()+"chongpo_lv",chongpo_lv);
    }
    public void LoadData() {
        // A level is overwritten only when its key exists, so a first run keeps the field defaults
        // (maxHP_lv 1, range_lv 1, chongpo_lv 0).
        if (PlayerPrefs.HasKey(this.GetType() + "maxHP_lv")) {
            maxHP_lv = PlayerPrefs.GetInt(this.GetType() + "maxHP_lv");
        }
        if(PlayerPrefs.HasKey(this.GetType() + "range_lv")) {
            range_lv = PlayerPrefs.GetInt(this.GetType() + "range_lv");
        }
        if(PlayerPrefs.HasKey(this.GetType() + "chongpo_lv")) {
            chongpo_lv = PlayerPrefs.GetInt(this.GetType() + "chongpo_lv");
        }
    }


    /// <summary>
    /// Levels 0 to 5 return the same number; any other value, including a negative one, returns 6.
    /// </summary>
    public int getMaxHP() {
        switch (maxHP_lv) {
            case 0:
                return 0;
            case 1:
                return 1;
            case 2:
                return 2;
            case 3:
                return 3;
            case 4:
                return 4;
            case 5:
                return 5;
            default:
                return 6;
        }
    }
    public float getRange() {
        switch (range_lv) {
            case 0:
                return 0;
            case 1:
                return 1;
            case 2:
                return 2;
            case 3:
                return 3;
            case 4:
                return 4;
            case 5:
                return 5;
            default:
                // Unlike getMaxHP, an unlisted range level falls back to 1 rather than a higher
                // value.
                return 1;
        }
    }
    public int getChongpo() {
        switch (chongpo_lv) {
            case 0:
                return 0;
            case 1:
                return 1;
            case 2:
                return 2;
            case 3:
                return 3;
            case 4:
                return 4;
            case 5:
                return 5;
            default:
                // An unlisted chongpo level, negative or above 5, gives 0.
                return 0;
        }
    }
    

}
