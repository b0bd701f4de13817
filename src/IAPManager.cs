/*
 * Keeps Unity IAP purchase callbacks, store handles and a table of price labels; Init fills the
 * table and marks purchasing not ready.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Purchasing;



public class IAPManager
{
    public Action<PurchaseEventArgs> buySuc;
    public Action<Product,PurchaseFailureReason> buyFail;

    /// <summary>
    /// Keys "1" to "8" map to price text; the table stays empty until Init runs.
    /// </summary>
    public Dictionary<string,string> jiageMap = new Dictionary<string,string>();

    public IStoreController controller { get; private set; }
    public IExtensionProvider extensions { get; private set; }
    public bool ReadyToPruchase { get; private set; }
     public void Init()
    {
        jiageMap["3"] = "20元";
        jiageMap["6"] = "6元";
        jiageMap["7"] = "29元";
        jiageMap["4"] = "15元";
        jiageMap["5"] = "28元";
        jiageMap["2"] = "12元";
        jiageMap["1"] = "0.1元";
        jiageMap["8"] = "20元";


        // Nothing in this class sets this true, and controller and extensions stay null.
        ReadyToPruchase = false;
        Debug.Log("start init iap manager");
    }






}
