/*
 * Drives the spider warning from GameCam.spriderDis every frame. Closer than 4, it shows Slight,
 * starts the alarm sound and calls Sprider.Crash once. Beyond 4.6, it undoes these and tints the
 * warning sprite C up to 9 and gray from 9 to 40. Between 4 and 4.6 nothing changes, so small
 * moves near the threshold don't toggle the effects.
 */
using UnityEngine;

public class ShowDis:MonoBehaviour
{
    public Transform Waring;
	public Color C;
	bool playAudio;
	bool isShake;
	public GameObject Slight;
	bool hasCrash=false;


	// Use this for initialization
	void Start () {
		isShake = true;
        Slight = GameObject.Find("GameCenter/Sprider/spiderbody/Spider/headAnm/Slight");
        Slight.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
		// The sound restarts whenever it ends while playAudio is set, so it repeats until the
		// distance passes 4.6.
		if(playAudio)
		{
			if(!gameObject.GetComponent<AudioSource>().isPlaying)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
		}else
		{
			gameObject.GetComponent<AudioSource>().Stop();
		}
        if (GameCam.spriderDis < 4)
        {
            if (!hasCrash)
            {
                playAudio = true;
                Slight.SetActive(true);


                Sprider.instance.Crash();
                hasCrash = true;
            }
        }
        else if (GameCam.spriderDis > 4.6f)
        {
            playAudio = false;
            Slight.SetActive(false);

            Sprider.instance.StopCrash();
            hasCrash = false;
            if (GameCam.spriderDis >= 4.5f && GameCam.spriderDis < 9)
            {

                Slight.SetActive(false);
                Waring.GetComponentInChildren<UISprite>().color = C;
            }
            else if (GameCam.spriderDis >= 9 && GameCam.spriderDis <= 40)
            {
                Slight.SetActive(false);
                Waring.GetComponentInChildren<UISprite>().color = Color.gray;
            }
            
        }
    }

    public void HitAgg()
    {
        Waring.Find("spUI").GetComponent<Animation>().Play();
        Debug.Log("HHHHHHHHHH");
    }
}
