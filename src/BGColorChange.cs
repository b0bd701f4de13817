/*
 * Tints the background material and the scene-art sprites, easing each change of target colour.
 * Start caches the material from the BG object and reads its current "_TintColor" into nowColor.
 * One second later it picks a target colour from the level id for normal levels. Each Update picks
 * a target: BGColor[6] for a one-shot isBlack request, or a colour band by camera distance in
 * endless and main levels. When the target changes, a short blend runs that passes through white
 * on its way to the target. InsertColor and RefreshColor restart that blend, with an optional
 * flash colour fading back into the current one.
 */
using UnityEngine;

public class BGColorChange : MonoBehaviour {
	public Color[] BGColor;
	public SpriteRenderer[] ArtRender;
	private Transform ArtObj,ArtBJ;
	private Color tagColor;
	private Material MBGColor;
	
	public static BGColorChange Instance {private set;get;}
	void Awake()
	{
		// The first instance to wake keeps the static slot, and later instances do not replace it.
		if(Instance == null)Instance = this;
	}
	void OnDestroy()
	{
		// The slot is cleared only by the instance that holds it, so destroying a second copy
		// leaves the first registered.
		if(Instance == this)Instance = null;
	}
	bool changing = false;
	float lastTime = 0;
	
	public static Color nowColor {private set;get;}
	// Use this for initialization
	void Start () {
		MBGColor = transform.Find("/MainCamGroup/BG").GetComponent<Renderer>().material;
		nowColor = MBGColor.GetColor("_TintColor");
		ArtObj = transform.Find("/SenceArt/ArtColor");
		ArtBJ = transform.Find("/SenceArt/ArtColor");
		// SetBeColorNormalLevel runs once, one second after Start.
		Invoke("SetBeColorNormalLevel",1);
	}
	void SetBeColorNormalLevel()
	{
		if(LevelManager.Instance.levelType == LevelType.normal)
		{
			isBlack = false;
			string pngname = LevelManager.Instance.leveldata.id;
			int lvInt = 0;
			// The first character of the id is dropped and the rest is parsed as a number; for
			// example 12 with seven colours selects BGColor[5]. If parsing fails, lvInt stays 0
			// and BGColor[0] is used.
			int.TryParse(pngname.Substring(1),out lvInt);
			tagColor = BGColor[lvInt%BGColor.Length];
		}
	}
	public static bool isBlack;
	bool isInsertColor;
	float insertTime;
	Color insertColor = Color.white;
	const float insertNeed = 1f;
	void Update () {
		// isBlack is consumed in the frame it is seen, so it forces BGColor[6] for one target
		// selection only.
		if(isBlack)
		{
			tagColor= BGColor[6];
			isBlack = false;
		}
		else
		{
			if(LevelManager.Instance!=null && (LevelManager.Instance.levelType == LevelType.endless || LevelManager.Instance.levelType == LevelType.mainlevel))
			{
				// Distance repeats in cycles of 2500, split into 500-wide bands; for example 3700
				// gives 1200, which selects BGColor[2].
				int distanceR1 = GameCam.Instance.P_D%2500;
				if(distanceR1 < 500)tagColor= BGColor[0];
				else
			 		if(distanceR1 < 1000)tagColor= BGColor[1];
				else
					if(distanceR1 < 1500)tagColor= BGColor[2];
				else
					if(distanceR1 < 2000)tagColor= BGColor[3];
				else
					if(distanceR1 < 2500)tagColor= BGColor[4];
				else {
					tagColor= BGColor[5];
				}
			}
		}
		// A blend is restarted only when the chosen target differs from the last one, so selecting
		// the same colour every frame does not reset it.
		if(lastTagColor != tagColor)
		{
			lastTime = 0f;
			lastTagColor = tagColor;
			changing = true;
		}
		if(changing)
		{
			float speedmultiple = 2;
			float divide = 0.3f;
			// Time advances at twice real time, so a full blend lasts about 0.5 s. The first 0.3
			// of it heads toward white and the rest toward the target; at lastTime 0.65 the factor
			// is (0.65-0.3)/0.7 = 0.5. Each lerp starts from the moving nowColor, so the approach
			// eases in rather than running linearly.
			lastTime += Time.deltaTime*speedmultiple;
			if(lastTime < divide)
				nowColor = Color.Lerp(nowColor,Color.white,lastTime/divide);
			else nowColor = Color.Lerp(nowColor,tagColor, ((lastTime - divide)/(1f-divide)));
			Color showColor = nowColor;
			// The flash fades from insertColor into nowColor over insertNeed seconds. Those
			// seconds are counted from insertTime, which only RefreshColor stamps.
			if(isInsertColor)
			{
				float temtime = Time.time - insertTime;
				showColor = Color.Lerp(insertColor,nowColor,temtime/insertNeed);
				
				if(temtime>insertNeed)
				{
					isInsertColor = false;
				}
			}
			// Only the material receives the flash-mixed showColor.
			MBGColor.SetColor("_TintColor",showColor );
			if(lastTime >= 1f)
			{
				changing = false;
				lastTime = 0;
			}
		}
//	refresh	
		{
			// Every child of the art object must carry a SpriteRenderer. The children get nowColor
			// without the flash, and they are updated every frame, not only while blending.
			if(ArtObj != null)
			{
				foreach(Transform c in ArtObj)
				{
					c.GetComponent<SpriteRenderer>().color = nowColor;
				}
			}
		}
	}
	public Color lastTagColor {private set;get;}
	public void InsertColor(Color p)
	{
		insertColor = p;
		isInsertColor = true;
		// Resetting lastTime restarts the whole white-then-target blend.
		lastTime = 0;
		changing = true;
	}
	/// <summary>
	/// 刷新颜色.
	/// </summary>
	public void RefreshColor()
	{
		insertTime = Time.time;
		changing = true;
	}
}
