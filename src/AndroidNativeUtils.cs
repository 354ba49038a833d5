/*
 * Calls static Java methods on the current Android activity from Unity. Awake registers the first
 * instance as the shared Instance. Start caches the activity object. The Call helpers then pass a
 * method name and its arguments to CallStatic, with the return type they need. The helpers need
 * Start to have run first, because before that the cached object is unset. If the activity lookup
 * throws, currentActivity returns null and the cached object stays null.
 */
using UnityEngine;

using System;


    public class AndroidNativeUtils : MonoBehaviour
{
 
        public static AndroidNativeUtils Instance;

    private AndroidJavaObject m_AndroidObject;
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // Only the first instance to wake is kept, and later instances leave Instance pointing at
        // it.
        if (Instance == null)
        {
            Instance = this;
        }
    }



    void Start()
    {
        m_AndroidObject = currentActivity;
    }

    /// <summary>
    /// 获得Activity
    /// </summary>
    public AndroidJavaClass MainActivity
    {
        get
        {
            try
            {
                // Any exception while creating the player class is caught and turned into null.
                return new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

        public AndroidJavaObject currentActivity
        {
            get
            {
                try
                {
                    // Reads the static currentActivity field of the player class. Any failure here
                    // returns null, including the NullReferenceException raised when MainActivity
                    // returned null.
                    return MainActivity.GetStatic<AndroidJavaObject>("currentActivity");
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

    public bool Call_bool(string MethonName, params object[] args)
    {
        // CallStatic invokes a static method on the Java class of the cached activity object. The
        // type argument sets how the Java result is converted back.
        return m_AndroidObject.CallStatic<bool>(MethonName, args);
    }
    public string Call_string(string MethonName, params object[] args)
    {
        return m_AndroidObject.CallStatic<string>(MethonName, args);
    }
    public long Call_long(string MethonName, params object[] args)
    {
        return m_AndroidObject.CallStatic<long>(MethonName, args);
    }
    public int Call_int(string MethonName, params object[] args)
    {
        return m_AndroidObject.CallStatic<int>(MethonName, args);
    }
    public float Call_float(string MethonName, params object[] args)
    {
        return m_AndroidObject.CallStatic<float>(MethonName, args);
    }

    public void Call(string MethonName, params object[] args)
    {
        m_AndroidObject.CallStatic(MethonName, args);
    }
}
