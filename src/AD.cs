/*
 * Bridges the game to an Android Java class named "AD" for payments, config, rewards and analytics
 * events. Every outgoing request goes through Call, which invokes a static Java method by name.
 * Pay records which product is being bought, and buySuccess later uses that record to grant it
 * through GetProduct. One-time products are marked owned in PlayerPrefs, and Start restores that
 * ownership after startup. Other public string methods store values such as button visibility and
 * text in static fields that the rest of the game reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Json=LitJson;

public class AD:MonoBehaviour {
	/// <summary>
	/// These visibility flags stay true until a Set...Button call overwrites them.
	/// </summary>
	static public bool Show_More_Btn = true;
	static public bool Show_About_Btn = true;
	static public bool Show_isbn_Btn = true;

	/// <summary>
	/// Pay sets this flag and buySuccess or buyFail clears it, so it is true only while a native
	/// payment is pending.
	/// </summary>
	private bool buying = false;
	/// <summary>
	/// Remembers the last product passed to the native pay call, because buySuccess receives only a
	/// message and not the product.
	/// </summary>
	private string buyingIndex;
	public ProductData[] products;

	public static string aboutText;
	public static string bnText;
	static public string flash_txtString;


	/// <summary>
	/// Builds the eight-product catalog. Only the first three are once items, whose ownership is
	/// saved in PlayerPrefs. Cost and description are sent to the native pay call exactly as these
	/// strings are written.
	/// </summary>
	public void InitProductList(){
		products = new ProductData[8];
		products [0] = new ProductData { productIndex = "1", productName = "新手礼包",   cost = "10",  customInfo = "获取100钻石、100萤火虫",   once = true };
		products [1] = new ProductData { productIndex = "2", productName = "无限体力",   cost = "1200",  customInfo = "增加体力上限",   once = true };
		products [2] = new ProductData { productIndex = "3", productName = "永久双倍", cost = "2000",  customInfo = "游戏获得的萤火虫增加100%，永久有效",   once = true };
		products [3] = new ProductData { productIndex = "4", productName = "100钻石",  cost = "1500",  customInfo = "获得100钻石",   once = false };
		products [4] = new ProductData { productIndex = "5", productName = "380钻石",   cost = "2800",  customInfo = "获得380钻石",   once = false };
		products [5] = new ProductData { productIndex = "6", productName = "3000萤火虫",   cost = "600",  customInfo = "获得3000萤火虫",  once = false };
		products [6] = new ProductData { productIndex = "7", productName = "18000萤火虫",   cost = "2900",  customInfo = "获得18000萤火虫（优惠20%）",   once = false };
		products [7] = new ProductData { productIndex = "8", productName = "特惠礼包",  cost = "2000",  customInfo = "获得60钻石、8000萤火虫",  once = false };
	}

	/// <summary>
	/// Runs as a coroutine: it first sets up the catalog, native SDK and PlayerSystem, then
	/// restores owned one-time products after a 0.1 s wait.
	/// </summary>
	IEnumerator Start()
	{
		// Keeps this bridge object alive across scene loads.
		DontDestroyOnLoad(gameObject);
		// 初始化
		InitProductList();
		Init();
		PlayerSystem.CreateInstance ();

		yield return new WaitForSeconds(0.1f);

		for (int i = 0; i < products.Length; ++i) {
			ProductData curProduct = products [i];
			if (curProduct.once) {
				bool ownThis = curProduct.CheckOnce ();
				if (ownThis) {
//			回调得到产品
					curProduct.ownOnce = true;
					// Product "1" only gets its flag back here and does not go through GetProduct
					// again. For example, if key "produce2" holds 1, GetProduct("2") reports it as
					// bought.
					if (curProduct.productIndex == "1") {
						PlayerSystem.Instance.isXinShouLiBao = true;
					} else {
						GetProduct (curProduct.productIndex);
					}
				}
			}
		} 
	}

	void Update () {
		// On Android, Unity maps the back button to Escape, so pressing back asks the native side
		// to exit.
		if (Input.GetKeyDown(KeyCode.Escape))  
		{
			ExitGame();
		}
	}

	/// <summary>
	/// Finds the product by index and, for once items, saves its ownership. It then reports success
	/// to SDKMessage. An unknown index only logs the attempt.
	/// </summary>
	private void GetProduct(string productindex){
		Debug.Log ("attend to get：" + productindex);
		for (int i = 0; i < products.Length; ++i) {
			ProductData curProduct = products [i];
			if (curProduct != null && curProduct.productIndex == productindex) {
				if (curProduct.once) {
					curProduct.SaveBuyOnce ();
					curProduct.ownOnce = true;
				}
				Debug.Log ("do get：" + curProduct.productName);
				SDKMessage.GetOrCreateInstance ().BuyCallback (curProduct.productIndex, true, string.Empty);
				break;
			}
		} 
	}

	/// <summary>
	/// Refuses a once product that is already owned. Otherwise it remembers the index and forwards
	/// all four strings to the native pay method.
	/// </summary>
	public void Pay(string produceName, string productIndex, string cost, string cpCustomInfo)
	{
		for (int i = 0; i < products.Length; ++i) { 
			ProductData curProduct = products [i];
			if (curProduct.once && curProduct.productIndex == productIndex && curProduct.ownOnce) {
				Debug.Log (string.Format ("{0}已经拥有，不可重复购买", produceName));
				return;
			}
		}
		buying = true;
		buyingIndex = productIndex;
		Call("pay", new object[]{produceName, productIndex, cost,cpCustomInfo});
	}

	/// <summary>
	/// Looks up the catalog entry for this index and pays with its stored name, cost and info. If
	/// no entry matches, nothing is sent.
	/// </summary>
	public void Pay(string productindex)
	{
		for (int i = 0; i < products.Length; ++i) {
			ProductData curProduct = products [i];
			if (curProduct.productIndex == productindex) {
				Pay (curProduct.productName, curProduct.productIndex, curProduct.cost, curProduct.customInfo);
			}
		}
	}

	public void buySuccess(string msg){
		buying = false;
		Debug.Log ("buy success:" + msg);
		GetProduct(buyingIndex);
	}

	public void buyFail(string msg){
		buying = false;
		Debug.Log ("buy fail:" + msg);
	}

	/// <summary>
	/// Native Init is called before the config request and the reward query.
	/// </summary>
	public void Init(){
		Call("Init");
		GetConfig("show_more_btn");
		FaFangDaoJu();
	}


	public void FaFangDaoJu(){
		
		Call("FaFangDaoJu");
	}

	/// <summary>
	/// Grants the rewards for a product id. For example, "8" adds 8000 to Gold and 60 to Dim. Ids
	/// not listed are ignored.
	/// </summary>
	public void SaveFaFangDaoJu(string id){
		switch(id){
		// 3 永久双倍
		case "3":
			PlayerSystem.Instance.isDoubleGold = true;
			Debug.Log ("双倍GoldFly购买成功");
			break;
			// 6 3000
		case "6":
			PlayerSystem.Instance.moneySys.Gold += 3000;
			Debug.Log ("购买了GoldFly3000");
			break;
			// 7 18000
		case "7":
			PlayerSystem.Instance.moneySys.Gold += 18000;
			Debug.Log ("购买了GoldFly18000");
			break;
			// 4 100
		case "4":
			PlayerSystem.Instance.moneySys.Dim += 100;
			Debug.Log ("购买了水晶100");
			break;
			// 5 380
		case "5":
			PlayerSystem.Instance.moneySys.Dim += 380;
			Debug.Log ("购买了水晶380");
			break;
			// 2 无限体力
		case "2":
			PlayerSystem.Instance.isWuXianTi = true;
			Debug.Log ("购买了永久体力");
			// Besides setting the flag, this makes TiliManager switch stamina to unlimited right
			// away.
			TiliManager.SetWuxianTili ();
			break;
			// 1 新手礼包
		case "1":
			Debug.Log ("购买了新手礼包");
			PlayerSystem.Instance.isXinShouLiBao = true;
			PlayerSystem.Instance.moneySys.Gold += 100;
			PlayerSystem.Instance.moneySys.Dim += 100;
			break;
			// 8 特惠礼包
		case "8":
			Debug.Log ("购买了特惠礼包");
			PlayerSystem.Instance.moneySys.Gold += 8000;
			PlayerSystem.Instance.moneySys.Dim += 60;
			break;
		default:
			break;
		}
	}

	public void ExitGame(){
		Call("exitGame");
	}

	public static void OnMoreGame(){
		Call("OnMoreGame");
	}

	/// <summary>
	/// Holds only the most recent requested key, and OnGetConfig reads each reply against it.
	/// </summary>
	static string _key;
	public static void GetConfig(string key)
	{
		_key = key;
		Call("GetConfig",key);
	}

	void OnGetConfig(string value)
	{
		Debug.Log("value:"+value);
		// Of the keys, only "show_more_btn" is matched, and its value is just logged.
		switch(_key)
		{

		case "show_more_btn":
			Debug.Log (value);
			break;
		default:
			break;
		}
	}

	public void SetMoreButton(string p){
		// Only the exact lowercase string "true" turns the flag on. "True" or null turns it off.
		Show_More_Btn = (p == "true");
	}

	public void SetAboutButton(string p){
		Show_About_Btn = (p == "true");
	}

	public void SetisbnButton(string p){
		Show_isbn_Btn = (p == "true");
	}

	public void about_txt(string p){
		aboutText = p;
		Debug.Log (aboutText);
	}

	public void flash_txt(string p){
		flash_txtString = p;
	}

	public void isbn_txt(string p){
		bnText = p;
	}

	/// <summary>
	/// Each event method below sends its own name to the native SendEvent.
	/// </summary>
	public static void MainStart()
	{
		Call("SendEvent","MainStart");
	}
	public static void MainEnd()
	{
		Call("SendEvent","MainEnd");
	}
	public static void SettingStart()
	{
		Call("SendEvent","SettingStart");
		Debug.Log ("Settingstart");
	}
	public static void SettingEnd()
	{
		Call("SendEvent","SettingEnd");
	}

	public static void Exit()
	{
		Call("SendEvent","Exit");
	}
	public static void PassGiftStart()
	{
		Call("SendEvent","PassGiftStart");
	}
	public static void PassGiftEnd()
	{
		Call("SendEvent","PassGiftEnd");
	}
	public static void AppResume()
	{
		Call("SendEvent","AppResume");
	}
	public static void DailyTaskStart()
	{
		Call("SendEvent","DailyTaskStart");
	}
	public static void DailyTaskEnd()
	{
		Call("SendEvent","DailyTaskEnd");
	}
	public static void PauseStart()
	{
		Call("SendEvent","PauseStart");
	}
	public static void PauseEnd()
	{
		Call("SendEvent","PauseEnd");
	}
	public static void ResurrectStart()
	{
		Call("SendEvent","ResurrectStart");
	}
	public static void ResurrectEnd()
	{
		Call("SendEvent","ResurrectEnd");
	}
	public static void ShopStart()
	{
		Call("SendEvent","ShopStart");
		Debug.Log ("ShopStart");
	}
	public static void ShopEnd()
	{
		Call("SendEvent","ShopEnd");
	}
	public static void CharacterStart()
	{
		Call("SendEvent","CharacterStart");
	}
	public static void CharacterEnd()
	{
		Call("SendEvent","CharacterEnd");
	}
	public static void LevelSelectStart()
	{
		Call("SendEvent","LevelSelectStart");
	}
	public static void LevelSelectEnd()
	{
		Call("SendEvent","LevelSelectEnd");
	}
	public static void LevelEnd()
	{
		Call("SendEvent","LevelEnd");
	}



	/// <summary>
	/// A resume, meaning isPause is false, also sends the AppResume event.
	/// </summary>
	private void OnApplicationPause(bool isPause)
	{
		if (isPause == true)
		{
			Debug.Log("游戏暂停 一切停止");
		}
		else
		{
			Debug.Log("游戏开始  万物生机");
			AppResume();
		}
	}

	/// <summary>
	/// Opens the Java class "AD" for each call and disposes it afterward. The params array is
	/// forwarded as the Java method's arguments.
	/// </summary>
	static void Call(string funcname,params object[] ps)
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("AD"))
		{
			jc.CallStatic(funcname,ps);
		}
	}

	public void func2(string a){
		Debug.Log ("shoudao:" + a);
	}
}

public class ProductData {
	public string productIndex;
	public string productName;
	public string cost;
	public string customInfo;
	public bool once;
	public bool ownOnce;

	/// <summary>
	/// Reads the key "produce" plus the index, so index "3" gives "produce3". It returns true only
	/// for a once product whose stored value is exactly 1.
	/// </summary>
	public bool CheckOnce(){
		if (once) {
			string onceProduceKey = "produce" + productIndex;
			if (PlayerPrefs.HasKey (onceProduceKey) && PlayerPrefs.GetInt (onceProduceKey) == 1)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Writes 1 under the same key that CheckOnce reads. Products that are not once items are never
	/// saved.
	/// </summary>
	public void SaveBuyOnce(){
		if (once) {
			string onceProduceKey = "produce" + productIndex;
			PlayerPrefs.SetInt (onceProduceKey, 1);
		}
	}
}
