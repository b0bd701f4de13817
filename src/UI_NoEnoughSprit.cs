/*
 * Singleton pop-up that offers a Dim purchase. Store spends PayNum Dim and runs ifPayThenDo.
 * onPlayAD spends 10 Dim behind a confirmation and an hour stamp kept in PlayerPrefs under
 * "timeDay". No runs onCancel. Each path that closes the pop-up destroys it, and OnDestroy clears
 * Instance so CreateInstance builds a new one next time.
 */
using UnityEngine;

public class UI_NoEnoughSprit : MonoBehaviour{
	public  static  UI_NoEnoughSprit  Instance {get;private set;}
	
	public System.Action onCancel;
	public System.Action ifPayThenDo;
	
	private int intTaim;
	public UILabel PayNumLabel;
	public int PayNum;
	
	public static void CreateInstance(){
		if(Instance==null){
			var prefab=Resources.Load<GameObject>("NoEnoughSprit");
			if(prefab==null){
				return;
		    }
		    // If no UIRoot exists, the copy stays unparented at its prefab position, but Instance
		    // is still set.
		    var tmpgo = GameObject.Instantiate(prefab) as GameObject;
			var uiroot=FindObjectOfType<UIRoot>();
				if(uiroot!=null){
					tmpgo.transform.parent=uiroot.transform;
					tmpgo.transform.localPosition = new Vector3(0,112,0);
					if(Application.loadedLevelName == "Main_level")
					{
						tmpgo.transform.localScale = new Vector3(0.6f,0.6f,1f);
					}else
					{
						tmpgo.transform.localScale = new Vector3(1,1,1);
					}
				}
			Instance=tmpgo.GetComponent<UI_NoEnoughSprit>();
		}
		
		// This runs for a new or a reused instance alike, so each call re-parents it and reapplies
		// the position and the 0.6 scale used in the Main_level scene.
		if(Instance!=null){
			Instance.gameObject.SetActive(true);
            var gameObject=Instance.gameObject;
			var uiroot=FindObjectOfType<UIRoot>();
			if(uiroot!=null){
				gameObject.transform.parent=uiroot.transform;
				gameObject.transform.localPosition=new Vector3(0,112,0);
				if(Application.loadedLevelName == "Main_level")
				{
                	gameObject.transform.localScale = new Vector3(0.6f,0.6f,1f);
			}else
			{
				gameObject.transform.localScale = new Vector3(1,1,1);
			}
			}
		}
	}
	
	void OnDestroy(){
		if(Instance==this ){
			Instance=null;
		}
	}

	private int TimeToInt()
	{
		System.DateTime xtimeNow = System.DateTime.Now;
		int xdayNow = IntYearMonthDay(xtimeNow) + xtimeNow.Hour;
		return xdayNow;
	}
	
	private int IntYearMonthDay(System.DateTime xtime)
	{
		// Hour count that treats every month as 30 days and every year as 365 days. Moving a day
		// forward adds 24 and moving a month forward adds 720; the callers add the hour of the
		// day.
		int xdayNow = xtime.Year*365*24 + xtime.Month*30*24 + xtime.Day*24;
		return xdayNow;
	}
	
	void Start(){
		intTaim = IntYearMonthDay(System.DateTime.Now) + System.DateTime.Now.Hour;
		// GetInt returns 0 for a missing key, so a first run stores a stamp three hours in the
		// past and the check below passes.
		if(PlayerPrefs.GetInt("timeDay") == 0)
		{
			PlayerPrefs.SetInt("timeDay",intTaim-3);
		}
		// While the stamp is still ahead of now, the No button is hidden and the store button is
		// moved to x 0.
		if(intTaim <= PlayerPrefs.GetInt("timeDay"))
		{
			transform.Find("NoButton").gameObject.SetActive(false);
			transform.Find("StoreButton").localPosition = new Vector3(0,-57,0);
			Debug.Log("StartStartStartStartStartStartStartStartStartStart   timeDay");
		}
		PayNumLabel.text = PayNum.ToString();
	}
	/// <summary>
	/// Asks to spend 10 Dim. If the stamp has passed, it moves "timeDay" 3 hours ahead, takes the
	/// 10 Dim, runs ifPayThenDo and onCancel, then closes. Otherwise the pop-up stays with NoButton
	/// hidden and nothing is taken.
	/// </summary>
	public void onPlayAD()
	{
		intTaim = IntYearMonthDay(System.DateTime.Now) + System.DateTime.Now.Hour;
		
		Debug.Log("onPlayADonPlayADonPlayADonPlayAD");
		System.Action openEgg = ()=>
		{
			if(PlayerPrefs.GetInt("timeDay") == 0)
			{
				PlayerPrefs.SetInt("timeDay",intTaim-3);
			}
			
			if(intTaim > PlayerPrefs.GetInt("timeDay"))
			{
				// The stamp becomes now plus 3. Because the test is strictly greater, the next
				// spend needs an hour count of at least now plus 4.
				PlayerPrefs.SetInt("timeDay",intTaim+3);
				PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.Dim,-10);
				if(ifPayThenDo!=null)
				{
					Debug.Log("StartStartStartStartStartStartStartStartStartStart   onPlayAD");
					ifPayThenDo();
				}
				if(onCancel!=null)
				{
	            	onCancel();
				}
		        DestroyThis();
			}
			else
			{
				transform.Find("NoButton").gameObject.SetActive(false);
			transform.Find("StoreButton").localPosition = new Vector3(0,-57,0);
				return;
			}
		};
		
		System.Action callback = ()=>{MoneySystem msys = PlayerSystem.Instance.moneySys;
        // openEgg takes the 10 Dim only once the stamp has passed. If fewer than 10, the store
        // opens and the pop-up stays.
        if( msys.GetMoney( MoneySystem.MoneyType.Dim )>= 10 ){
			openEgg();
        }
        else{
            UIStore.Instance.Show();
        }
        };
		UIAreSure.GetOrCreateIntance();
		UIAreSure.GetInstance().Init("是否花费10颗钻石开蛋？",callback,false);
	}
	

    public void No()
    {
        if (onCancel != null)
            onCancel();

        DestroyThis();
    }


	
	public void Store(){
		// The pop-up closes whether or not enough Dim is held, and onCancel is not run on this
		// path.
		if(PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Dim) >= PayNum)
		{
			PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.Dim,-PayNum);
			if(ifPayThenDo != null)
			{
				ifPayThenDo();
			}
		}else
		{
			UIStore.Instance.Show();
		}
        DestroyThis();
	}
	

    private void DestroyThis()
    {
        Destroy(gameObject);
    }
}
