/*
 * A Unity component whose public methods pass each start or end event (pass gift, level select,
 * pause, shop, character) to the same-named method on AD; only the first three pairs also write a
 * console log.
 */
using LitJson;
using UnityEngine;

public class ButtonEven : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }
    public void PassGiftStart() {
        AD.PassGiftStart();
        // These log texts differ from the method names, so search the console for "levelin" and
        // "levelOUT".
        Debug.Log("levelin");
    }
    public void PassGiftEnd() {
        AD.PassGiftEnd();

        Debug.Log("levelOUT");
    }
    public void LevelSelectStart() {
        AD.LevelSelectStart();
        Debug.Log("LevelSelectStart");
    }

    public void LevelSelectEnd() {
        AD.LevelSelectEnd();
        Debug.Log("LevelSelectEnd");
    }
    public void PauseStart() {
        AD.PauseStart();
        Debug.Log("PauseStart");
    }

    public void PauseEnd() {
        AD.PauseEnd();
        Debug.Log("PauseEnd");
    }
    public void ShopStart() {
        AD.ShopStart();
    }

    public void ShopEnd() {
        AD.ShopEnd();
    }


    public void CharacterStart() {
        AD.CharacterStart();
    }
    public void CharacterEnd() {
        AD.CharacterEnd();
    }
}
