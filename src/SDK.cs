/*
 * Wraps a static Java plugin class for ads, banners, events and user info, called through
 * AndroidJavaClass. Each wrapper fetches the class lazily through getJava and catches exceptions.
 * When the call cannot be made, it returns false or an empty string, and for ad calls it invokes
 * the callback with false. Ad results come back from Java into AdPlayCallback proxies, which queue
 * them in MainPool. A persistent MainPool object drains that queue in Update so the C# callbacks
 * run on Unity's main thread.
 */
using System;
using UnityEngine;

/// <summary>
/// Implements the Java callback interface named in the base constructor; Java invokes OnResult by
/// name through this proxy.
/// </summary>
public class AdPlayCallback : AndroidJavaProxy
{
    private Action<bool> callback;

    public AdPlayCallback(Action<bool> _callback) : base("com.tomato.plugins.callbacks.BooleanResultCB")
    {
        Debug.LogError("BooleanResultCB new...");
        callback = _callback;
    }

    private void OnResult(bool ret)
    {
        // A null callback drops the result instead of queueing it.
        if(callback == null)
        {
            return;
        }      

        // The callback is queued with its result so that MainPool.Update, not this method, invokes
        // it.
        MainPoolItem item = new MainPoolItem();
        item.callback = callback;
        item.result = ret;
        MainPool.AddItem(item);
    }
}



class MainPool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; TryInit checks it, so repeated calls create one pool object per run.
    /// </summary>
    static MainPool mInstance = null;

    static System.Collections.Generic.List<MainPoolItem> map = new System.Collections.Generic.List<MainPoolItem>();

    public static void AddItem(MainPoolItem item)
    {
        // Called from the plugin's Java thread while Update drains the list on the main thread.
        lock (map)
        {
            map.Add(item);
        }
    }

    public static void TryInit()
    {
        // In the editor TryInit returns early, and no pool object exists to run Update.
        if (UnityEngine.Application.isEditor)
        {
            return;
        }

        if (mInstance != null)
        {
            return;
        }

        GameObject nob = new GameObject("MainPoolObject");
        nob.AddComponent<MainPool>();
    }

    void Awake()
    {
        mInstance = this;
        // Keeps the pool alive across scene loads, so results queued during a load still run
        // afterwards.
        DontDestroyOnLoad(gameObject);
    }

    int count = 0;

    void Update()
    {
        count++;
        // Drains every queued item in arrival order within one frame; the lock covers only the
        // removal, and each callback runs outside it.
        while (map.Count > 0)
        {
            MainPoolItem item;
            lock (map)
            {
                item = map[0];
                map.RemoveAt(0);
            }
            item.callback(item.result);
        }
    }
}

public class MainPoolItem
{
    public Action<bool> callback;
    public bool result;
}

public class SDK
{
    /// <summary>
    /// Cached after the first successful creation; it stays null if construction throws, and
    /// getJava tries again on the next call.
    /// </summary>
    static AndroidJavaClass mJava;

    static AndroidJavaClass getJava()
    {
        try
        {
            // Every native call passes through here, so the pool object exists before any ad
            // result can be queued.
            MainPool.TryInit();

            if (mJava == null)
            {
                mJava = new AndroidJavaClass("com.tomato.plugins.PluginAPI");
            }
        }
        catch (Exception e)
        {
        }
        return mJava;
    }

    public static void exitGame()
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java != null)
                java.CallStatic("exitGame");
        }
        catch (Exception e)
        {
        }
    }

    //播放屏插
    public static void playScreenAd(int pos, Action<bool> callback)
    {
        // playScreenAd and playVideoAd behave identically: both pass only pos and the callback to
        // the same native method.
        playScreenOrVideoAd(pos, callback);
    }
    //播激励视频
    public static void playVideoAd(int pos, Action<bool> callback)
    {
        playScreenOrVideoAd(pos, callback);
    }
    //显示banner
    public static void showBanner()
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java != null)
                java.CallStatic("showBanner");
        }
        catch (Exception e)
        {
        }
    }
    //隐藏banner
    public static void hideBanner()
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java != null)
                java.CallStatic("hideBanner");
        }
        catch (Exception e)
        {
        }
    }
    //隐藏原生广告
    public static void hideNative()
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java != null)
                java.CallStatic("hideNative");
        }
        catch (Exception e)
        {
        }
    }
    //播放原生广告
    public static void playNative(int pos,int xOfLeftBottom, int yOfLeftBottom, int width, int height, Action<bool> callback)
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java == null)
            {
                // The callback still receives false here and in the catch below, so a caller
                // waiting on it is answered when the native call cannot be made.
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }

            // Sends the position, the left-bottom corner and the size to Java; the result returns
            // through AdPlayCallback and MainPool.
            java.CallStatic("playNative", pos, xOfLeftBottom, yOfLeftBottom, width, height, new AdPlayCallback(callback));
        }
        catch (Exception e)
        {
            if (callback != null)
            {
                callback(false);
            }
        }
    }
    //检查视频广告状态
    public static bool checkCanPlayVideoAtPos(int pos)
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java == null)
                return false;
            // Returns the native answer; a missing class or any exception yields false.
            return java.CallStatic<bool>("checkCanPlayAtPosition", pos, 1);
        }
        catch (Exception e)
        {
        }
        return false;
    }
    public static string getUid()
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java == null)
                return "";
            // Like GetChannel, this returns an empty string when the class is missing or the call
            // throws.
            return java.CallStatic<string>("getUid");
        }
        catch (Exception e)
        {
        }
        return "";
    }

    private static void playScreenOrVideoAd(int pos, Action<bool> callback)
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java == null)
            {
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }

            // A new proxy is built for each call; if the callback is null, its result is dropped
            // in OnResult.
            java.CallStatic("playScreenOrVideo", pos, new AdPlayCallback(callback));
        }
        catch (Exception e)
        {
            if (callback != null)
            {
                callback(false);
            }
        }
    }

    public static void sendEvent(string eventName, string eventValue)
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java == null)
                return;
            // Events get no result back, and any exception is ignored.
            java.CallStatic("sendEvent", eventName, eventValue);
        }
        catch (Exception e)
        {
        }
    }
    public static string GetChannel()
    {
        try
        {
            AndroidJavaClass java = getJava();
            if (java == null)
                return "";
            return java.CallStatic<string>("getChannel");
        }
        catch (Exception e)
        {
        }
        return "";
    }

    public static void ShowUserProtocol()
    {
        try
        {
            AndroidJavaClass java = getJava();
            // Any exception here is caught and ignored, including one raised when the class is
            // unavailable.
            java.CallStatic("showUserProtocol");
        }
        catch (Exception e)
        {
        }
    }
}
