/*
 * Keeps the player's records in a lazily created singleton backed by PlayerPrefs. The constructor
 * loads each saved key that exists and leaves defaults for the others. Setters write through to
 * PlayerPrefs at once. The two best-run values accept only increases, and the classic one also
 * reports to MaxScore. AddSprite adds to a running total, while UpdateSpriteInLevel keeps a
 * separate best for endless and for other levels.
 */
using UnityEngine;
using System;

public class Data_record {
	public int singlelevel_sprite{get;private set;
	}
	public int endless_sprite {
		get;
		private set;
	}
	public int all_sprite {
		get;
		private set;
	}
	
	public const string KEY = "Data_record";
	
	private int bestRunMeterClassic;
	private int bestRunMeterOutlast;
	
	public int BestRunMeterClassic
	{
		get{
			return bestRunMeterClassic;
		}
		set{
			// Equal or lower values are ignored; for example, with a best of 1200, setting 900
			// changes nothing.
			if(value > bestRunMeterClassic)
			{
				MaxScore maxScore = new MaxScore();
				// The new best goes to MaxScore before it is stored here.
				maxScore.AddGameCenterPaiHang(value);
				bestRunMeterClassic = value;
				PlayerPrefs.SetInt("Data_recordbestRunMeterClassic", bestRunMeterClassic);
			}
		}
	}
	public int BestRunMeterOutlast
	{
		get{
			return bestRunMeterOutlast;
		}
		set{
			if(value > bestRunMeterOutlast)
			{
				bestRunMeterOutlast = value;
				PlayerPrefs.SetInt("Data_recordbestRunMeterOutlast", bestRunMeterOutlast);
			}
		}
	}

	public bool NeedTipClickCharacter;
	public bool NeedTipClickClassic;
	
	private static Data_record _instance;
	public static Data_record Instance {
		get {
			// The first access runs the constructor, so PlayerPrefs is read only once per run.
			if (_instance == null) {
				_instance = new Data_record();

			}
			return _instance;
		}
	}
	private bool hasTipClassicOpenLevelEnd_;
	private bool hasTipClassicOpenMainlevel_;
	private bool hasTipOutlastOpenLevelEnd_;

	public Data_record()
	{
		Debug.Log("读取数据记录");

		// Missing keys leave counts at 0 and flags at false.
		if(PlayerPrefs.HasKey("singlelevel_sprite"))
		{
			singlelevel_sprite = PlayerPrefs.GetInt("singlelevel_sprite");
		}
		if(PlayerPrefs.HasKey("endless_sprite"))
		{
			endless_sprite = PlayerPrefs.GetInt("endless_sprite");
		}
		if(PlayerPrefs.HasKey("all_sprite"))
		{
			all_sprite = PlayerPrefs.GetInt("all_sprite");
		}
		if(PlayerPrefs.HasKey("Data_recordbestRunMeterClassic"))
		{
			bestRunMeterClassic = PlayerPrefs.GetInt("Data_recordbestRunMeterClassic");
		}
		if(PlayerPrefs.HasKey("Data_recordbestRunMeterOutlast"))
		{
			bestRunMeterOutlast = PlayerPrefs.GetInt("Data_recordbestRunMeterOutlast");
		}
		const string isTipClassicOpenKey = "Data_recordisTipClassicOpen";
		if(PlayerPrefs.HasKey(isTipClassicOpenKey)) {
			hasTipClassicOpenLevelEnd_ = PlayerPrefs.GetInt(isTipClassicOpenKey) == 1;
		}
		const string isTipClassicMainlevelKey = "Data_record_tip_classic_mainlevel";
		if(PlayerPrefs.HasKey(isTipClassicMainlevelKey)) {
			hasTipClassicOpenMainlevel_ = PlayerPrefs.GetInt(isTipClassicMainlevelKey) == 1;
		}
		const string isTipOutlastOpenKey = "Data_recordisTipOutlastOpen";
		if(PlayerPrefs.HasKey(isTipOutlastOpenKey)) {
			hasTipOutlastOpenLevelEnd_ = PlayerPrefs.GetInt(isTipOutlastOpenKey) == 1;
		}
		if(PlayerPrefs.HasKey(KEY_lastADEggDay)) {
			// The string is parsed back from the form LastADEggTime wrote with ToString. A value
			// that does not parse makes DateTime.Parse throw, aborting construction.
			lastADEggTime_ = DateTime.Parse(PlayerPrefs.GetString(KEY_lastADEggDay));
		}
		if(PlayerPrefs.HasKey(KEY_ADEggTimes)) {
			_adEggTimes = PlayerPrefs.GetInt(KEY_ADEggTimes);
		}
		if(PlayerPrefs.HasKey("niudanlist")) {
			niudanstr_ = PlayerPrefs.GetString("niudanlist");
		}
	}
	
	public int unLockCharacterID = -1;
	public string adEggUnlockID = string.Empty;
	
	public void AddSprite(int num)
	{
		all_sprite += num;
		PlayerPrefs.SetInt("all_sprite", all_sprite);
	}
	
	public void UpdateSpriteInLevel(int num)
	{
		bool isEndlessLevel = false;
		// The level type is read only when GameCam.Instance exists. Without a camera, counts
		// always go to the single-level record.
		if(GameCam.Instance!=null)isEndlessLevel = LevelManager.Instance.levelType == LevelType.endless;
		//endless
		if(isEndlessLevel)
		{
			// Like the best-run values, these keep a maximum, not a sum.
			if(num > endless_sprite){
				endless_sprite = num;
				PlayerPrefs.SetInt("endless_sprite", endless_sprite);
			}
		}
		else
		{
			if(num >singlelevel_sprite)
			{
				singlelevel_sprite = num;
				PlayerPrefs.SetInt("singlelevel_sprite", singlelevel_sprite);
			}
		}
	}

	public bool isADReborn;
	

	public bool HasTipClassicOpenLevelEnd
	{
		get{return hasTipClassicOpenLevelEnd_;}
		set{
			// The key must match the one the constructor reads, or the flag will not survive a
			// restart. The same holds for the two setters below.
			const string isTipClassicOpenKey = "Data_recordisTipClassicOpen";
			PlayerPrefs.SetInt(isTipClassicOpenKey, value ? 1 : 0);
			hasTipClassicOpenLevelEnd_ = value;
		}
	}
	public bool HasTipClassicOpenMainlevel
	{
		get{return hasTipClassicOpenMainlevel_;}
		set{
			const string isTipClassicOpenKey = "Data_record_tip_classic_mainlevel";
			PlayerPrefs.SetInt(isTipClassicOpenKey, value ? 1 : 0);
			hasTipClassicOpenMainlevel_ = value;
		}
	}
	public bool HasTipOutlastOpenLevelEnd {
		get{return hasTipOutlastOpenLevelEnd_;}
		set{
			const string isTipOutlastOpenKey = "Data_recordisTipOutlastOpen";
			PlayerPrefs.SetInt(isTipOutlastOpenKey, value ? 1 : 0);
			hasTipOutlastOpenLevelEnd_ = value;
		}
	}

	string KEY_lastADEggDay { get { return "Data_record_lastADEggTime";}}
	/// <summary>
	/// DateTime.MinValue stands until a time has been saved or loaded.
	/// </summary>
	System.DateTime lastADEggTime_ = System.DateTime.MinValue;
	public System.DateTime LastADEggTime
	{
		get{return lastADEggTime_;}
		set{
			lastADEggTime_ = value;
			PlayerPrefs.SetString(KEY_lastADEggDay,lastADEggTime_.ToString());
		}
	}
	string KEY_ADEggTimes { get { return "Data_record_adEggTimes";}}
	int _adEggTimes;
	public int ADEggTimes {
		get {
			return _adEggTimes;
		}
		set {
			_adEggTimes = value;
			// Any value is stored as given, with no range check.
			PlayerPrefs.SetInt(KEY_ADEggTimes,_adEggTimes);
		}
	}
	string niudanstr_;
	public string niudanstr {
		get {return niudanstr_;}
		set {
			niudanstr_ = value;
			PlayerPrefs.SetString("niudanlist",niudanstr_);
		}
	}
}
