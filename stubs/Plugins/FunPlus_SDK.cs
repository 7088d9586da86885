// Stand-in for the FunPlus SDK (sign-in, help desk, account binding, payment): a device login, the products of the game's Pay tables, no service.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class FunPlus_SDK : MonoBehaviour
{
    public static FunPlus_SDK Instance;
    /// <summary>Billing through the SDK: off, nothing is ever paid.</summary>
    public static bool isPayUsed = false;
    /// <summary>Raised with the user id when a login succeeds.</summary>
    public static Action<string> OnLoginSuccess;
    public static Action OnLogout;
    /// <summary>Raised when the game opens the SDK's user center; the game's own account window stands in for it.</summary>
    public static Action OnUserCenter;
    /// <summary>
    /// Raised the frame after the SDK starts, when its payment service is up, with the products it
    /// sells: each goods id of the game's Pay and PayReward tables and its price (the table's Pay, in
    /// US dollars) in micros.
    /// </summary>
    public static Action<Dictionary<string, long>> OnProducts;

    int mLoginFrame = -1;
    int mProductsFrame = -1;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        mProductsFrame = Time.frameCount;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>Logs in with this device's id; OnLoginSuccess hears of it on the next frame.</summary>
    public void loginEX()
    {
        mLoginFrame = Time.frameCount;
    }

    public void logout()
    {
        if (OnLogout != null)
        {
            OnLogout();
        }
    }

    public void OpenHelpShift()
    {
        Debug.Log("FunPlus_SDK: no help desk service exists here.");
    }

    public void openFunplusUserCenterPanel()
    {
        if (OnUserCenter != null)
        {
            OnUserCenter();
        }
    }

    public void bindGoogle()
    {
        Debug.Log("FunPlus_SDK: no Google account service exists here; nothing is bound.");
    }

    public void bindFacebook()
    {
        Debug.Log("FunPlus_SDK: no Facebook account service exists here; nothing is bound.");
    }

    public void bindEmail()
    {
        Debug.Log("FunPlus_SDK: no e-mail account service exists here; nothing is bound.");
    }

    /// <summary>No payment service: the purchase stays unpaid.</summary>
    public void buy(string productId, string throughCargo)
    {
        Debug.Log("FunPlus_SDK: no payment service exists here; " + productId + " is not paid.");
    }

    void Update()
    {
        if (mProductsFrame >= 0 && Time.frameCount > mProductsFrame)
        {
            mProductsFrame = -1;
            if (OnProducts != null)
            {
                Dictionary<string, long> products = new Dictionary<string, long>();
                Products("Data/Pay", products);
                Products("Data/PayReward", products);
                OnProducts(products);
            }
        }
        if (mLoginFrame >= 0 && Time.frameCount > mLoginFrame)
        {
            mLoginFrame = -1;
            if (OnLoginSuccess != null)
            {
                OnLoginSuccess(SystemInfo.deviceUniqueIdentifier);
            }
        }
    }

    /// <summary>Adds the goods ids of a table (tab-separated, the first line its column names) with their prices in micros.</summary>
    static void Products(string table, Dictionary<string, long> products)
    {
        string[] lines = ((TextAsset)Resources.Load(table)).text.Replace("\r", string.Empty).Split('\n');
        List<string> columns = new List<string>(lines[0].Split('\t'));
        int id = columns.IndexOf("Goods_ID");
        int price = columns.IndexOf("Pay");
        for (int i = 1; i < lines.Length; i++)
        {
            string[] f = lines[i].Split('\t');
            if (f.Length > price)
            {
                products[f[id]] = (long)Math.Round(decimal.Parse(f[price].TrimStart('$'), CultureInfo.InvariantCulture) * 1000000);
            }
        }
    }
}
