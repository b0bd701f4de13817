/*
 * Offers an on-screen test of character data. It creates a character from the typed id, serializes
 * it to a JSON string in memory, and deserializes it back.
 */
using UnityEngine;

public class testload : MonoBehaviour {
	public string id;
	Data_Character character;
	void OnGUI()
	{
		id = GUILayout.TextField(id);
		if(GUILayout.Button("create character"))
		{
			character = Data_Util.GetCharacter(id);
		}
		// The save button appears only once a character exists, and the load button only once a
		// JSON string has been saved.
		if(character != null && GUILayout.Button("save character"))
		{
			str_character = JsonUtility.ToJson(character);
		}
		if(!string.IsNullOrEmpty(str_character)&&GUILayout.Button("load character"))
		{
			character = JsonUtility.FromJson<Data_Character>(str_character);
		}
	}
	string str_character;
}
