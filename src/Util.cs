/*
 * Static helpers used across the game. They load Resources assets, logging an error for a missing
 * path, and pause or resume through a clamped time scale. They also give random integers, a Unix
 * timestamp in seconds and conversions between world, screen and canvas positions. Large amounts
 * are shortened to K, M, B or T strings by cutting, not rounding, to two decimals.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class Util {
    /// <summary>
    /// 获得Prefeb GameObject对象
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static GameObject GetGameObjectByPath(string path) {
        // The as cast also yields null when the asset exists but is not a GameObject, and that
        // case logs the same message.
        GameObject go = Resources.Load(path) as GameObject;
        if (go == null) {
            Debug.LogError("resource下对应路径的资源不存在！" + path);
        }
        return go;
    }
    public static object GetObjectByPath(string path) {
        UnityEngine.Object obj = Resources.Load(path);
        if (obj == null) {
            Debug.LogError("resource下对应路径的资源不存在！" + path);
        }
        return obj;
    }
    /// <summary>
    /// 获得动画控制器
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static RuntimeAnimatorController GetAnimControlByPath(string path) {
        RuntimeAnimatorController acControl = (Resources.Load(path) as RuntimeAnimatorController);
        if (acControl == null) {
            Debug.LogError("resource下对应路径的资源不存在！" + path);
        }
        return acControl;
    }

    public static void ShakeMobile() {
    }
    /// <summary>
    /// 暂停游戏
    /// </summary>
    public static void PauseGame() {
        // The scale is first set to 1 and then to 0, so the end result is always a pause.
        ContinueGame();
        SetTimeScale(0);
    }
    /// <summary>
    /// 继续游戏
    /// </summary>
    public static void ContinueGame() {
        SetTimeScale(1);
    }
    /// <summary>
    /// 设置游戏速度
    /// </summary>
    /// <param name="timeScale"></param>
    public static void SetTimeScale(float timeScale) {
        // Values are clamped to 0 to 1, so the game can be slowed or stopped but never sped up; 2
        // becomes 1 and -1 becomes 0.
        timeScale = Mathf.Clamp(timeScale, 0, 1);
        Time.timeScale = timeScale;
    }

    // One generator for all calls, so calls within the same moment still differ.
    static System.Random random = new System.Random();
    public static int RandomNum(int min, int max) {
        // max is inclusive: RandomNum(1, 6) passes 1 and 7 to Next and can return 6.
        return random.Next(min, max + 1);
    }


    public static string GetTimestamp() {
        // Convert.ToInt64 rounds the elapsed seconds since 1970-01-01 UTC to the nearest whole
        // second.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }

    public static Vector3 WroldPosToRectCanvas(Vector3 worldPos, Camera worldCamera, RectTransform canvasRect, Canvas canvas) {
        Vector3 screenPos = worldCamera.WorldToScreenPoint(worldPos);
        Vector2 rectPos;
        // The world point goes to the screen through worldCamera, then into canvasRect's local
        // space through the canvas's own camera; the returned z is 0.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, screenPos, canvas.worldCamera, out rectPos);

        return rectPos;
    }

    public static Vector3 RectPosToScreenPos(RectTransform canvasRect, Vector3 uiLocalPosition) {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        float imageWidth = canvasRect.sizeDelta.x;
        float imageHeight = canvasRect.sizeDelta.y;

        // The rect must be centred on its pivot and span the whole screen. For example, with width
        // 1080 on a 540-pixel screen, local x 0 gives (0 + 540) / 1080 * 540 = 270.
        float x = (uiLocalPosition.x + imageWidth / 2) / imageWidth * screenWidth;
        float y = (uiLocalPosition.y + imageHeight / 2) / imageHeight * screenHeight;
        return new Vector3(x, y, 0);
    }

    public static Vector3 RectPosToWorldPos(RectTransform canvasRect, Vector3 uiLocalPosition, Camera mainCamera) {
        Vector3 screenPos = RectPosToScreenPos(canvasRect, uiLocalPosition);
        return mainCamera.ScreenToWorldPoint(screenPos);
    }

    /// <param name="gold">开发中程序用于存储或计算的货币值，比如100000000000000000，但可能超过int的取值范围</param>
    /// <returns>用于显示的字符串，比如0.1T</returns>
    public static string NumChangeDisPlay(long gold) {
        long k = (long)Math.Pow(10, 3);
        long m = (long)Math.Pow(10, 6);
        long b = (long)Math.Pow(10, 9);
        long t = (long)Math.Pow(10, 12);

        string strResult = "";
        // Example: 1234567 falls in the M range, 1234567 / 10^6 = 1.234567 is cut to 1.23, giving
        // "1.23M". Amounts of 10^15 or more still use T, so 2×10^15 gives "2000T". Negative
        // amounts give "0".
        if (gold >= 0 && gold < k) {
            strResult = gold.ToString();
        } else if (gold >= k && gold < m) {
            strResult = GetValueInterDecim((float)gold / k, 2) + "K";
        } else if (gold >= m && gold < b) {
            strResult = GetValueInterDecim((float)gold / m, 2) + "M";
        } else if (gold >= b && gold < t) {
            strResult = GetValueInterDecim((float)gold / b, 2) + "B";
        } else if (gold >= t) {
            strResult = GetValueInterDecim((float)gold / t, 2) + "T";
        } else {
            strResult = "0";
        }
        return strResult;

    }

    /// <summary>
    /// 将开发中的各种计算值，根据规则截取指定数字的倍数，从而方便计算和显示显示数量计算
    /// 备注：1234转化1230，保留2位小数
    /// </summary>
    /// <param name="price">传进来的值</param>
    /// <returns>1234转化1230的数字，一般用作显示</returns>
    public static long NumChangeDis(long price) {
        long k = (long)Math.Pow(10, 3);
        long m = (long)Math.Pow(10, 6);
        long b = (long)Math.Pow(10, 9);
        long t = (long)Math.Pow(10, 12);

        long currentPriceDis = price;
        // Values under 1000 pass through unchanged and negatives become 0. Larger values are
        // scaled into their unit, cut to two decimals and scaled back.
        if (price >= 0 && price < k) {
            currentPriceDis = price;
        } else if (price >= k && price < m) {
            currentPriceDis = (long)(GetValueInterDecim((float)price / k, 2) * k);
        } else if (price >= m && price < b) {
            currentPriceDis = (long)(GetValueInterDecim((float)price / m, 2) * m);
        } else if (price >= b && price < t) {
            currentPriceDis = (long)(GetValueInterDecim((float)price / b, 2) * b);
        } else if (price >= t) {
            currentPriceDis = (long)(GetValueInterDecim((float)price / t, 2) * t);
        } else {
            currentPriceDis = 0;
        }
        return currentPriceDis;
    }



    //获取小数点后面有几位
    public static int GetValueDecim(float num) {
        // For 3.25 the string is "3.25", the dot is at 1, and 4 - 2 gives 2 decimals. A string
        // with no dot returns 0.
        string str = num.ToString();
        int index = str.IndexOf(".");
        if (index <= 0) {
            return 0;
        }
        return str.Length - (index + 1);
    }

    //获取指定小数点后面有几位的值(不四舍五入，而是直接截取，仅用于显示)
    public static float GetValueInterDecim(float num, int interDecNum) {
        if (interDecNum == 0) {
            // Zero decimals cuts toward zero through the long cast, so 2.9 gives 2 and -2.9 gives
            // -2.
            return (long)num;
        }
        if (GetValueDecim(num) <= interDecNum) {
            return num;
        }
        //转换为字符串并截取符合的位数
        string str = num.ToString();
        // For 12.3456 and two decimals, the dot is at 2, so the length is 5 and the kept text is
        // "12.34".
        int length = str.IndexOf(".") + (interDecNum + 1);
        string interStr = str.Substring(0, length);
        long count = (long)Math.Pow(10, interDecNum);
        return float.Parse(interStr) * count / count;
    }
}
