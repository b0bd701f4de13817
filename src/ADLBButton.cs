/*
 * Shows one of two gift-pack panels when a store button is clicked, chosen by ButtonID; Start must
 * run first, because it fills the panel fields by looking up fixed scene paths.
 */
using UnityEngine;

public class ADLBButton : MonoBehaviour { 

    public string ButtonID;
    public GameObject liBao1;
    public GameObject liBao2;
    public GameObject JG1;

    public GameObject JG2;
    
    // Use this for initialization
    void Start()
    {
        liBao1 = GameObject.Find("UI Root/store/LiBao1");
        liBao2 = GameObject.Find("UI Root/store/LiBao2");
        JG1 = GameObject.Find("UI Root/store/E/BG/Botton");
        JG2 = GameObject.Find("UI Root/store/G/BG/Botton");
    }
    public void ClickButton()
    {
        // ID "1" opens LiBao1 only while isXinShouLiBao is false, ID "8" always opens LiBao2, and
        // any other ID does nothing.
        if (ButtonID == "1" && (PlayerSystem.Instance.isXinShouLiBao == false))
        {
            liBao1.gameObject.SetActive(true);
            
        }
        else if (ButtonID == "8")
        {
            liBao2.gameObject.SetActive(true);
            
            return;
        }
    }
}
