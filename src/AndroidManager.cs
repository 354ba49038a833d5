/*
 * Routes the shared SdkManager calls to the SDK class: ads, banners, events, the user agreement,
 * exit and channel lookup. It adds only small adaptations, such as splitting the video ad result,
 * building JSON for event values and adding the "android_" channel prefix.
 */
using System;
using UnityEngine;

public class AndroidManager : SdkManager
{
	public override void ShowInsertAd(int code)
	{
		SDK.playScreenAd(code, null);
	}

	public override void ShowVedioAd(int code, Action<bool> videoCompleteHandler, Action<bool> failHandler)
	{
		// The SDK's single result is split: true goes to videoCompleteHandler, and false goes to
		// failHandler, which is always passed true.
		SDK.playVideoAd(code, (res) =>
		{
			if (res)
				videoCompleteHandler.Invoke(true);
			else
				failHandler.Invoke(true);
		});
	}

    public override void ShowUserProtocol()
    {
        SDK.ShowUserProtocol();
    }

    public override bool IsSupportUserProtocol()
    {
        return true;
    }

    public override void SendEvent(string eventName, string eventKey = "", string eventValue = "")
    {
        base.SendEvent(eventName,eventKey,eventValue);
        // For key "pos" and value "5" this yields {pos:"5"}; an empty key sends an empty string
        // instead.
        string jsonValue = eventKey == "" ? "" : "{" + eventKey +":\""+eventValue+"\"}";
        SDK.sendEvent(eventName, jsonValue);
    }
    
    protected override string GetCurHttpGameId()
    {
        return SdkManager.ANDROID_GAME_ID;
    }

    protected override string GetCurHttpChannelId()
    {
        return SDK.GetChannel();
    }
   
    public override void ExitGame()
    {
        SDK.exitGame();
    }

    public override string GetChannel()
    {
        // Unlike GetCurHttpChannelId, which returns the bare channel, this adds the prefix, so a
        // channel "x" reads as "android_x".
        return "android_" + SDK.GetChannel();

    }

    public override void ShowBanner()
    {
        SDK.showBanner();
    }

    public override void HideBanner()
    {
        SDK.hideBanner();
    }
}
