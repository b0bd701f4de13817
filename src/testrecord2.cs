/*
 * Offers on-screen buttons that save, load, fill and log a Data_Record2 record.
 */
using UnityEngine;

public class testrecord2 : MonoBehaviour {
	Data_Record2 r2;
	void OnGUI()
	{
		// r2 is assigned only by the load button, so load must be pressed before save, set or log.
		if(GUILayout.Button("save"))
		{
			r2.Save();
		}
		if(GUILayout.Button("load"))
		{
			r2 = Data_Record2.Load();
		}
		if(GUILayout.Button("set"))
		{
			// Set replaces the list with 1, 2, 3, so log afterwards prints those three values.
			r2.jiangliguan_endless = new System.Collections.Generic.List<int>();
			r2.jiangliguan_endless.Add(1);
			r2.jiangliguan_endless.Add(2);
			r2.jiangliguan_endless.Add(3);
		}
		if(GUILayout.Button("log"))
		{
			for(int i = 0;i<r2.jiangliguan_endless.Count;i++)
			{
				Debug.Log(r2.jiangliguan_endless[i]);
			}
		}
	}
}
