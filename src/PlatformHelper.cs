/*
 * Owns the single SdkManager instance and drives it from Unity. Start sends the load event and
 * fetches control data. Each Update handles the Escape key and runs the handlers that SDK
 * callbacks queued with AddHandler, which keeps that callback code on the main thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlatformHelper : Singleton<PlatformHelper>
{
    //获取sdk类
    private static SdkManager sdkInstance = null;
    //远程资源路径
    public static string RemoteResPath
    {
        get
        {
            return GetSdk().GetRemoteResPath();
        }
    }
    void Start()
    {
        GetSdk().SendEvent(SdkManager.LOAD);

        // RequestAdData is a coroutine on a plain class, so it has to run on this MonoBehaviour.
        StartCoroutine(GetSdk().RequestAdData());
    }
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GetSdk().ExitGame();
        }
        HandlerLogic();
    }
    void HandlerLogic()
    {
        // Handlers queued by SDK callbacks run here on the main thread. One that throws is logged
        // and the rest still run; handlers queued meanwhile wait for the next frame.
        int _count = curSdkHandlers.Count;
        if (_count > 0)
        {
            Action _action;
            for (int i = 0; i < _count; i++)
            {
                _action = curSdkHandlers[i];
                try
                {
                    if (_action != null)
                        _action.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            // Removing only the first _count entries keeps any handlers added during this pass for
            // the next frame.
            curSdkHandlers.RemoveRange(0, _count);
        }
    }

    public static SdkManager GetSdk()
    {
        // Created lazily on first use and kept in a static field, so every caller shares one
        // instance.
        if (sdkInstance == null)
        {
            sdkInstance = new AndroidManager();
        }

        return sdkInstance;
    }

    List<Action> curSdkHandlers = new List<Action>();
    public void AddHandler(Action handler)
    {
        curSdkHandlers.Add(handler);
    }

    public bool IsTtChannel()
    {
        // GetSdk only ever creates an AndroidManager, so this returns false here.
        return GetSdk() is TTManager;
    }
}
