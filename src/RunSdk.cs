/*
 * Connects Unity to the Android current activity. Start registers this component on the Client
 * singleton and fetches UnityPlayer.currentActivity. Every Get method calls the Java method of the
 * same name and returns a fixed fallback if the call throws. Order and Exchange send requests, and
 * OrderBack and ExchangeBack parse a string result and forward it to Client windows.
 */
using System;
using System.Security;
using System.Diagnostics;
using UnityEngine;

public class RunSdk : MonoBehaviour 
{
    AndroidJavaClass jc;

    //一些Java对象
    AndroidJavaObject jo;

    /// <summary>
    /// Every Java call goes through jo, which is assigned only here.
    /// </summary>
    void Start()
    {
        Client.m_GetInstance().m_RunSdk = this;
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }


    public string GetCompanyDesc()
    {
        try
        {
            return jo.Call<string>("GetCompanyDesc");
        }
        catch (Exception e)
        {
            // Falls back to a fixed description of the game and its app type.
            return "游戏名称：侠盗狂野摩托飞车\n" + "应用类型：赛车竞速";
        }
    }

    public int GetPhoneType()
    {
        try
        {
            return jo.Call<int>("GetPhoneType");
        }
        catch (Exception e)
        {
        }
        return 1;
    }

    public int GetPopupOrder()
    {
        try
        {
            return jo.Call<int>("GetPopupOrder");
        }
        catch (Exception e)
        {
            // On failure this logs the error and returns 0.
            UnityEngine.Debug.LogError("RunSdk::GetPopupOrder() error=" + e.ToString() + ",屏蔽主动弹支付");
            return 0;
        }
    }

    public int GetOneClickBuy()
    {
        try
        {
            return jo.Call<int>("GetOneClickBuy");
        }
        catch (Exception e)
        {
            return 1;
        }
    }

    public int GetMoreGame()
    {
        try
        {
            return jo.Call<int>("GetMoreGame");
        }
        catch (Exception e)
        {
        }
        return 0;
    }

    public int GetExchange()
    {
        try
        {
            return jo.Call<int>("GetExchange");
        }
        catch (Exception e)
        {
        }
        return 0;
    }

    public int GetShowNextMoto()
    {
        try
        {
            return jo.Call<int>("GetShowNextMoto");
        }
        catch (Exception e)
        {
        }
        return 1;
    }

    public void Order(int nId)
    {
        UnityEngine.Debug.Log("支付请求: " + nId);
        // No try block here, so a failed Java call throws to the caller.
        jo.Call("Order", nId);
    }

    
    public void OrderBack(string str)//回调
    {
        UnityEngine.Debug.Log("支付回调: " + str);
        // Expects "result,itemId". For example, "1,5" gives result 1 and item 5. A missing comma
        // or a non-numeric part makes indexing or int.Parse throw.
        string[] strs = str.Split(',');
        int nOrderResult = int.Parse(strs[0]);
		int nItemId = int.Parse(strs[1]);
        UnityEngine.Debug.Log(nOrderResult);
        UnityEngine.Debug.Log(nItemId);
        // Only 0 counts as failure. Any other number shows the success prompt.
        if (nOrderResult == 0)
        {
            Client.m_GetInstance().m_PromptWin.m_Open("支付失败");
        }
        else
        {
            //购买成功
            Client.m_GetInstance().m_PromptWin.m_Open("支付成功");
        }
        // Runs for both outcomes, after the prompt opens.
        Client.m_GetInstance().m_PublicWin.m_BuyItemBack(nOrderResult, nItemId);
    }



    public void MoreGame()
    {
        try
        {
            jo.Call("MoreGame");
        }
        catch (Exception e)
        {
        }
        
    }

    public void Exchange(string code)
    {
        UnityEngine.Debug.Log("兑换请求: " + code);
        try
        {
            jo.Call("Exchange", code);
        }
        catch (Exception e)
        {
        }
    }

    public void ExchangeBack(string str)
    {
        UnityEngine.Debug.Log("兑换回调: " + str);
        // The whole string must parse as an integer, and its value is passed on unchanged.
        int isSuccess = int.Parse(str);
        Client.m_GetInstance().m_MainWin.m_ExchangeBack(isSuccess);
    }

    public int ExitGame()
    {
        try
        {
            return jo.Call<int>("ExitGame");
        }
        catch (Exception e)
        {
        }
        // Returns 1 if the Java call throws.
        return 1;
    }

    public void OnExitGame()
    {
        // Quit has no effect inside the Unity editor.
        Application.Quit();
    }

    public int GetIsShowShopFlag()
    {
        try
        {
            return jo.Call<int>("GetIsShowShopFlag");
        }
        catch (Exception e)
        {
        }
        return 1;
    }
}
