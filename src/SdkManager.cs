/*
 * Defines the platform SDK interface, whose defaults do nothing or report success until a platform
 * subclass overrides them. It also holds constant ad type names, game and channel ids and
 * analytics event names, and fetches control settings over HTTP into regularData. PlatformCallBack
 * dispatches an ad request by its type name. Reward ad results pass through PlatformHelper's
 * handler queue, so the caller's callbacks and result events run on the main thread in a later
 * Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class RegularData
{
    /// <summary>
    /// This default is kept whenever the control request fails or its reply cannot be parsed.
    /// </summary>
    public int interstOffTime = 3;
}

public class SdkManager
{

    
    /// <summary>
    /// RequestAdData replaces this object as a whole, so references taken earlier keep the old
    /// values.
    /// </summary>
    public RegularData regularData = new RegularData();
	#region 广告能力类型

	public const string REWARD = "REWARD";//激励
	public const string BANNER = "BANNER";//横幅
	public const string INSERT = "INSERT";//插屏
	public const string FULLVIDEO = "FULLVIDEO";//全屏
	public const string BANNERCLOSE = "BANNERCLOSE";//横幅关闭
	public const string LOGIN = "LOGIN";//获取token
	#endregion

	#region gameid对照
	public const string LITTLE_GAME_ID = "181";
	public const string ANDROID_GAME_ID = "181";
	public const string IOS_GAME_ID = "181";
	#endregion

	#region 渠道号对照
	public const string TT_CHANNEL_ID = "0001048";
	public const string DW_CHANNEL_ID = "";
	public const string IOS_CHANNEL_ID = "0001045";
	public const string QQ_CHANNEL_ID = "0001047";
	public const string WX_CHANNEL_ID = "0001049";
	public const string BD_CHANNEL_ID = "0001050";
	public const string OPPO_CHANNEL_ID = "0001067";
	public const string MZ_CHANNEL_ID = "0001069";
	public const string VIVO_CHANNEL_ID = "0001068";
	public const string HUAWEI_CHANNEL_ID = "0001066";


	#endregion


	#region 自定义事件key

	public const string LOAD = "loadsuccess";
	public const string AD_SUCCESS = "videoaded";
	public const string AD_FAIL = "adfail";
	public const string AD_INSERT = "insert";
    public const string LEVEL = "level";
    public const string START ="start";
    public const string GUIDE ="guide";

    #region 新增事件
    public const string A3C = "airport_3money_click";
    public const string A3P = "airport_3money_playad";
    public const string A3S = "airport_3money_successad";
    public const string AS = "airport_show";
    public const string BH = "buyhouse";
    public const string E3C = "end_3times_click";
    public const string E3P = "end_3times_playad";
    public const string E3S = "end_3times_successad";
    public const string EC = "entercultivate";
    public const string JC = "jumplevel_click";
    public const string JP = "jumplevel_play";
    public const string JS = "jumplevel_successad";
    public const string N5C = "ninebox_5keys_click";
    public const string N5P = "ninebox_5keys_playad";
    public const string N5S = "ninebox_5keys_successad";
    public const string NMC = "ninebox_midbox_click";
    public const string NMP = "ninebox_midbox_playad";
    public const string NMS = "ninebox_midbox_successad";
    public const string NS = "ninebox_show";
    public const string OC = "owncollect";
    #endregion

    public const string WL = "win_level";
    public const string EL = "enter_level";

    //失败关卡上报量
    public const string FL = "fail_level";
	#endregion





	public IEnumerator RequestAdData()
	{
		// The query carries this platform's game id and channel id from the overridable getters.
		string url = $"https://sapi.gamecontrol.example/union/game/getcontrol?gameid={GetCurHttpGameId()}&gchannelid={GetCurHttpChannelId()}&version=1.0.0";
		WWW www = new WWW(url);
		yield return www;
		// regularData keeps its defaults after a network error, and falls back to them when the
		// body or its data/info shape can't be read.
		if (www.error == null)
		{
			string retString = www.text;
            try
            {
                JsonData ob = JsonMapper.ToObject(retString);
                // The response must hold the settings object under data.info; any other shape
                // throws and lands in the catch.
                string jsonString = ob["data"]["info"].ToJson();
                // Fields missing from the JSON keep their RegularData defaults.
                regularData = JsonMapper.ToObject<RegularData>(jsonString);

            }
            catch (Exception e)
            {
                regularData = new RegularData();
                Debug.LogError("读取调控数据 反序列出错了： " + e.ToString());
            }
           
        }
	}

	#region 显示广告通知
	public const int AD_POS_TEST = -11;
	#endregion


	#region 基础能力

	public virtual string GetRemoteResPath()
	{
		// Empty by default; PlatformHelper.RemoteResPath reads this value.
		return "";
	}

	protected virtual string GetCurHttpGameId()
	{
		return "";
	}

	protected virtual string GetCurHttpChannelId()
	{
		return "";
	}

	public virtual bool IsSupportShare()
	{
		return false;
	}

	public virtual bool IsSupportRecord()
	{
		return false;
	}
	#endregion

	#region 上报能力
	public virtual void SendEvent(string eventName, string eventKey = "", string eventValue = "")
	{
	}
	#endregion

	#region 分享能力
	public virtual void Share(Action success = null, Action fail = null, Action cancel = null)
	{
	}
	#endregion

	#region 广告能力

	public virtual void ShowBanner()
	{
	}

	public virtual void HideBanner()
	{
		
	}


	public virtual void ShowInsertAd(int code)
	{
	}

	public virtual void ShowVedioAd(int code, Action<bool> videoCompleteHandler, Action<bool> faileHandler)
	{
		// With no platform SDK, a video ad counts as watched at once, and the fail handler is
		// never called.
		videoCompleteHandler.Invoke(true);
	}

	public virtual void PlatformCallBack(string type, Action<bool> success = null, Action<bool> fail = null, int pos = -1)
	{
		if (type == REWARD)
		{
			// pos serves both as the ad code passed to ShowVedioAd and as the value of the "pos"
			// event field.
			ShowVedioAd(pos, (res) =>
			{
				// Queued so it runs on the main thread in PlatformHelper's next Update rather than
				// inside the SDK callback.
				PlatformHelper.Instance.AddHandler(() =>
				{
					// Success calls the caller first and then reports the event; the fail path
					// below reports first and then calls the caller.
					success?.Invoke(res);
					SendEvent(SdkManager.AD_SUCCESS, "pos", pos.ToString());
				});
			}, (res) =>
			{
				PlatformHelper.Instance.AddHandler(() =>
				{
					SendEvent(SdkManager.AD_FAIL, "pos", pos.ToString());
					fail?.Invoke(res);
				});
			});
		}
		else if (type == BANNER)
		{
			ShowBanner();
		}
		else if (type == INSERT)
		{
			ShowInsertAd(pos);
			// Insert ads are reported as soon as they are requested, with no result callback.
			SendEvent(SdkManager.AD_INSERT, "pos", pos.ToString());

		}
		else if (type == BANNERCLOSE)
		{
			HideBanner();
		}
		else if (type == FULLVIDEO)
		{
			
		}
		else if (type == LOGIN)
		{
			
		}
	}



	/// <summary>
	/// 展示用户协议
	/// </summary>
	public virtual void ShowUserProtocol()
	{
		
	}

	/// <summary>
	/// 是否支持展示用户协议
	/// </summary>
	/// <returns></returns>
	public virtual bool IsSupportUserProtocol()
	{
		return false;
	}

	#endregion

	#region 其他基础方法
	/// <summary>
	/// 退出游戏
	/// </summary>
	public virtual void ExitGame()
	{
		
	}


    /// <summary>
    /// 获取当前渠道 返回类型_编号 ，例如wx_048
    /// 三个字的前缀：wx_048, 两个字的前缀：dw_048,  qq_047, tt_048, km_046 ios_045, b_050
    /// </summary>
    /// <returns></returns>
    public virtual string GetChannel()
    {
        return "";
    }

	#endregion

	#region 录屏方法
	public virtual void StartRecord()
    {

    }

    public virtual void StopRecord(Action completeHandler, int millionTime)
    {
        // Completes immediately, so callers waiting on a recording still finish where recording is
        // not supported.
        completeHandler?.Invoke();
    }

    public virtual void ShareRecord(Action success = null, Action fail = null, Action cancel = null)
    {

    }
    #endregion

    #region 添加桌面快捷方式

    public virtual void AddToDesk(Action<bool> callBack)
    {

    }

    #endregion
}
