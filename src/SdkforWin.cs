/*
 * Links the payment SDK, the game server and the pay product list through static state. A purchase
 * starts with ThroughArgs, which asks the server for a through argument. The reply reaches
 * buyGold, which either sends a test purchase or passes the goods id and argument to the SDK.
 * Reward start times and purchase counts pushed by the server arrive through the events hooked in
 * init. In test mode they are kept in testReward and testBuyList; otherwise they are written onto
 * matching Product_Pay items and the PayMsg assignment flags are set. The logging section posts
 * forms and forwards device queries to the SDK utility.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_pb;
using System;
using Funplus;

public class SdkforWin
{
    /// <summary>
    /// Goods id of the purchase in progress. ThroughArgs sets it and buyGold reads it when the
    /// server answers.
    /// </summary>
    public static string GoodsID;
    /// <summary>
    /// Selects the test path in every handler, where server data is stored in the test lists
    /// instead of being applied to products.
    /// </summary>
    public static bool isTestBuy = false;
    public static bool isPoped = false;
    /// <summary>
    /// Stays true until the buyGold handler is attached, so repeated ThroughArgs calls subscribe it
    /// only once.
    /// </summary>
    public static bool isNull = true;
    public static String URL_ = "http://gm.warship.example:8080/ClientLog/";
    public static String logPostURL = URL_ + "start";
    public static String homePostURL = URL_ + "home";
    public static String pfsPostURL = URL_ + "fps";
    public static String timeBtnPostURL = URL_ + "TimeBtn";
    /// <summary>
    /// Test-mode reward values keyed by pay id; SetRewardCNDALL replaces the whole list.
    /// </summary>
    public static List<PBIntKeyValue> testReward = new List<PBIntKeyValue>();
    public static List<PBIntKeyValue> argList = new List<PBIntKeyValue>();
    /// <summary>
    /// Test-mode purchase counts, one PBArg3 per pay id in arg1; payInfo reads them through
    /// testGetItem.
    /// </summary>
    public static List<PBArg3> testBuyList = new List<PBArg3>();
    public static List<PBArg3> arg3List = new List<PBArg3>();

    #region 购买-响应服务器
    ~SdkforWin()
    {
        Game.Instance.S2CThroughArgEvent -= new Game.OnS2CThroughArg(buyGold);
        Game.Instance.S2CchargeUpdateEvent -= new Game.OnS2CchargeUpdate(updateInfo);
        Game.Instance.OnsetRewardCNDSingle -= new Game.setRewardCNDSingle(SetRewardCNDSingle);
        Game.Instance.OnsetRewardCNDALL -= new Game.setRewardCNDALL(SetRewardCNDALL);
    }


    /// <summary>
    /// Must run before any update arrives so reward and count messages reach this class; buyGold is
    /// attached separately by ThroughArgs.
    /// </summary>
    public static void init()
    {
        Game.Instance.S2CchargeUpdateEvent += new Game.OnS2CchargeUpdate(updateInfo);
        Game.Instance.OnsetRewardCNDSingle += new Game.setRewardCNDSingle(SetRewardCNDSingle);
        Game.Instance.OnsetRewardCNDALL += new Game.setRewardCNDALL(SetRewardCNDALL);
    }
   /// <summary>
    /// 在计费点之前调用，用来生成订单号。
   /// </summary>
   /// <param name="goodsID"></param>
    public static void ThroughArgs(string goodsID)
    {
        if (isNull == true)
        {
            Game.Instance.S2CThroughArgEvent += new Game.OnS2CThroughArg(buyGold);
            isNull = false;   
        }

        GoodsID = goodsID;
        GameSendMsg.C2SThroughArgs();
        LittleLoading.Open(10);
    }
    /// <summary>
    /// This is a coroutine, so the caller must start it. Entries with a null key or value are
    /// skipped, and a failed request is only logged.
    /// </summary>
    public static IEnumerator Post(string url ,Dictionary<string, string> postData)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> postArg in postData)
        {
            if (postArg.Value != null && postArg.Key != null)
            {
                form.AddField(postArg.Key, postArg.Value);
            }
        }
        WWW www = new WWW(url,form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
        }
    }


    public static void buyGold(string throughArg)
    {
        LittleLoading.Close();
        // A test purchase goes back to the server with the through argument. Otherwise the SDK
        // buys only when its payment flag is on; if not, the player gets a message.
        if (isTestBuy==true)
        {
            GameSendMsg.C2STestBuy(GoodsID, throughArg);
        }
        else
        {
            if (FunPlus_SDK.isPayUsed)
            {
                FunPlus_SDK.Instance.buy(GoodsID, throughArg);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
            }
        }

    }
    /// <summary>
    /// Linear search that returns the value of the first entry with this key, or -1 when none
    /// matches.
    /// </summary>
    public static int testRewardGetItem(int id)
    {
        for (int i = 0; i < testReward.Count; i++)
        {
            if (id == testReward[i].key)
            {
                return testReward[i].value;
            }
        }
        return -1;
    }
    public static void SetRewardCNDSingle(PBIntKeyValue arg)
    {
        // In test mode every entry with the same key takes the new value; an unknown key is not
        // added.
        if (isTestBuy == true)
        {
            for (int key = 0; key < testReward.Count; key++)
            {
                if (arg.key == testReward[key].key)
                {
                    testReward[key].value = arg.value;
                }
            }
        }
        else
        {
            // Outside test mode a single update goes through the bulk path, so argList is left
            // holding only this entry.
            List<PBIntKeyValue> tempRewardList=new List<PBIntKeyValue>();
            tempRewardList.Add(arg);
            SetRewardCNDALL(tempRewardList);
        }
        JudgeIsRewardSpecial();
    }
    /// <summary>
    /// Requests the full-screen reward when a reward is marked special and the full-screen window
    /// exists. Test mode checks the stored keys; live mode needs a special reward whose goods id
    /// resolves to a product.
    /// </summary>
    private static void JudgeIsRewardSpecial()
    {
        GUIDebugger.AddDebugString("------JudgeIsRewardSpecial--------");
        bool isRewardSpecial = false;
        if (isTestBuy == true)
        {
            if (testReward == null)
            {
                return;
            }
            S2CPayReward tempReward = null;
            for (int i = 0; i < testReward.Count; i++)
            {
                tempReward = Game.PayMsg.GetPayRewardById(testReward[i].key);
                if (tempReward == null)
                {
                    continue;
                }
                if (tempReward.rewardSpecial == 1)
                {
                    isRewardSpecial = true;
                    break;
                }
            }
        }
        else
        {
            S2CPayReward tempReward = null;
			Product_Pay tempItem=null;
            for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
            {
                tempReward = Game.PayMsg.PayRewardList[i];
                if (tempReward == null)
                {
                    continue;
                }
                if (tempReward.rewardSpecial == 1)
                {
                    tempItem =Game.PayMsg.getProductItem(tempReward.goodsId);
                    if (tempItem != null)
                    {
                        isRewardSpecial = true;
                        break;
                    }
                }
            }
        }
        GUIDebugger.AddDebugString("------JudgeIsRewardSpecial-----isRewardSpecial---" + isRewardSpecial);
        if (isRewardSpecial == true && FullScreenReward._instance != null)
        {
            GameSendMsg.C2SFullScreenGet();
        }
    }

    public static void SetRewardCNDALL(List<PBIntKeyValue> arg)
    {
        if (isTestBuy == true)
        {
            // The incoming list object itself is stored and replaces the previous one.
            testReward = arg;
        }
        else
        {
            argList = arg;
			
	        // Once both server and SDK assignment are done, later updates are only stored in
	        // argList.
	        if(Game.PayMsg.isAssignFinishByServer &&  Game.PayMsg.isAssignFinishBySDK)
			{return;}
			
            for (int key = 0; key < arg.Count; key++)
            {
                GUIDebugger.AddDebugString("------SdkForWin SetRewardCNDALL arg[i].key===" + arg[key].key + ",,,arg[i].value" + arg[key].value);

                
                // goodId holds the Goods_ID column of whichever table has the row, not a goods id;
                // the product is then found by that column's value.
                int goodId=-1;
                ExlRow temRow=ExlDataMgr.Pay.GetRowById(arg[key].key);
                // Ids missing from the Pay table are looked up in PayReward.
                if (temRow == null)
                {
                    temRow = ExlDataMgr.PayReward.GetRowById(arg[key].key);
                    goodId = ExlField_PayReward.Goods_ID;
                }
                else
                {
                    goodId = ExlField_Pay.Goods_ID;
                }

                if (temRow != null && goodId > 0)
                {
                    GUIDebugger.AddDebugString("------SdkForWin SetRewardCNDALL-----");

                    Product_Pay temP = Game.PayMsg.getProductItem(temRow.GetRowField(goodId).ToString());
                    if (temP != null)
                    {
                        temP.setCND_Start_time(arg[key].value);
                    }
                }
            }

            // The flag is set only when products exist, so updates that arrive before the product
            // list is filled are applied again on a later call.
            if (Game.PayMsg.payItemList != null && Game.PayMsg.payItemList.Count > 0)
            {
                Game.PayMsg.isAssignFinishByServer = true;
            }
        }
    }
    #endregion

    #region 防礼包次数-响应服务器
    /// <summary>
    /// Returns the first test count entry whose arg1 equals the pay id, or null.
    /// </summary>
    public static PBArg3 testGetItem(int id)
    {
        for (int i = 0; i < testBuyList.Count; i++)
        {
            if (id == testBuyList[i].arg1)
            {
                return testBuyList[i];
            }
        }
        return null;
    }
    public static void updateInfo(PBArg3List arg)
    {
        if (isTestBuy == true)
        {
            // A single-entry update replaces the matching test entry in place; a larger list
            // replaces the whole list through SetBuyLimit.
            if (arg.args.Count == 1)
            {
                for (int i = 0; i < testBuyList.Count; i++)
                {
                    if (testBuyList[i].arg1 == arg.args[0].arg1)
                    {
                        testBuyList[i] = arg.args[0];
                        break;
                    }
                }
            }
            else
            {
                SetBuyLimit(arg.args);
            }
        }
        else
        {
            // Live mode also patches the test list, then applies the single entry through
            // SetBuyLimit, which leaves arg3List holding only that entry.
            if (arg.args.Count == 1)
            {
                for (int i = 0; i < testBuyList.Count; i++)
                {
                    if (testBuyList[i].arg1 == arg.args[0].arg1)
                    {
                        testBuyList[i] = arg.args[0];
                        break;
                    }
                }

                SetBuyLimit(arg.args);
            }
            else
            {
                SetBuyLimit(arg.args);
            }
        }
        Game.S2CchargeUpdateAfterDelete();
    }
    public static void SetBuyLimit(List<PBArg3> listTemp)
    {
        if (isTestBuy == true)
        {
            testBuyList = listTemp;
        }
        else
        {
            arg3List = listTemp;
			
			// Same early exit as SetRewardCNDALL, using the count flags.
			if(Game.PayMsg.isAssignFinishByCount && Game.PayMsg.isAssignFinishBySDKCount)
			{return;}
			
            for (int key = 0; key < listTemp.Count; key++)
            {
                GUIDebugger.AddDebugString("------SdkForWin SetBuyLimit listTemp[i].111===" + listTemp[key].arg1 + ",,,listTemp[i].222" + listTemp[key].arg2
                    + ", listTemp[333]" + listTemp[key].arg3);
                
                
                int goodId=-1;
                ExlRow temRow=ExlDataMgr.Pay.GetRowById(listTemp[key].arg1);
                if (temRow == null)
                {
                    temRow=ExlDataMgr.PayReward.GetRowById(listTemp[key].arg1);
                    goodId = ExlField_PayReward.Goods_ID;
                }
                else
                {
                    goodId=ExlField_Pay.Goods_ID;
                }

                if (temRow != null && goodId > 0)
                {
                    GUIDebugger.AddDebugString("-----SdkForWin SetBuyLimit--------");
                    Product_Pay temP = Game.PayMsg.getProductItem(temRow.GetRowField(goodId).ToString());
                    if (temP != null)
                    {
                        // payInfo's test path compares arg3 with the Limit column and arg2 with 1
                        // for the first-purchase bonus.
                        temP.setCount(listTemp[key].arg2, listTemp[key].arg3);
                    }
                }
            }

            if (Game.PayMsg.payItemList != null && Game.PayMsg.payItemList.Count > 0)
            {
                Game.PayMsg.isAssignFinishByCount = true;
            }
        }
    }
    #endregion
    #region 日志系统

    /// <summary>
    /// Each getter returns the SDK utility's answer; the preset string is overwritten before it is
    /// returned.
    /// </summary>
    public static string GetTotalMemory()
    {
        string m_sOut = "NULL_name";
        m_sOut = FunplusSdkUtils.GetIntance().GetTotalMemory();
        return m_sOut;
    }

    public static string GetAvailableMemory()
    {
        string m_sOut = "NULL_name";
        m_sOut = FunplusSdkUtils.GetIntance().GetAvailableMemory();

        return m_sOut;
    }

    public static string GetDeviceName()
    {
        string m_sOut = "NULL_name";
        m_sOut = FunplusSdkUtils.GetIntance().GetDeviceName();

        return m_sOut;
    }
    public static string GetOSName()
    {
        string m_sOut = "NULL_name";
        m_sOut = FunplusSdkUtils.GetIntance().GetOsName();

        return m_sOut;
    }
    public static string GetOSVersion()
    {
        string m_sOut = "NULL_name";
        m_sOut = FunplusSdkUtils.GetIntance().GetOsVersion();

        return m_sOut;
    }
    public static string GetCountry() {
        string m_sOut = "NULL_name";
        m_sOut = FunplusSdkUtils.GetIntance().GetCountry();

        return m_sOut;
    }
    public static string GetScreenDensity()
    {
        string m_sOut = "NULL_name";
        m_sOut = FunplusSdkUtils.GetIntance().GetScreenDensity();

        return m_sOut;
    }
    public static string GetDisplayWidth()
    {
        string m_sOut = "NULL_name";
        m_sOut = FunplusSdkUtils.GetIntance().GetDisplayWidth();

        return m_sOut;
    }
    public static string GetDisplayHeight()
    {
        string m_sOut = "NULL_name";
        m_sOut = FunplusSdkUtils.GetIntance().GetDisplayHeight();

        return m_sOut;
    }
    #endregion
}
