using UnityEngine;

/// <summary>
/// One character card of the chapter menu.
/// </summary>
public class UIupgrade1 : MonoBehaviour
{
    public string characterID;

    public Data_Character characterdata
    {
        get { return Data_Util.GetCharacter(characterID); }
    }
}
