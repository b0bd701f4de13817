/*
 * Shows run progress as a whole percentage of the level length. Start measures that length from
 * the StartGame and End markers; until then, or if either marker is missing, the length stays 300.
 */
using UnityEngine;
using System.Collections;

public class UI_RunRate : MonoBehaviour
{

    private UILabel label_;
    private float total = 300;

    IEnumerator Start()
    {
        label_ = GetComponent<UILabel>();

        GameObject gamestart = GameObject.Find("StartGame");
        GameObject end = GameObject.Find("End");
        yield return null;

        if (gamestart == null)
        {
            Debug.Log("gamestart == null");
            yield break;
        }

        if (end == null)
        {
            Debug.LogError(".end is null");
            yield break;
        }

        // Vertical distance between StartGame and End in meters, 0.51 a unit. Markers 600 units
        // apart give 306.
        total = Mathf.Abs(end.transform.position.y - gamestart.transform.position.y) * LevelManager.MeterPerUnit;
    }
    void Update()
    {
        Data_RecordLevel data = Data_RecordLevel.Instance;
        if (data != null && label_ != null)
        {
            // With a 306 m length, a run of 153 m shows as "50".
            label_.text = (data.runMeter / total * 100).ToString("F0");
        }
    }
}
