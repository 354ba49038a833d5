/*
 * Stores arrays and Vector3 values in PlayerPrefs as single strings. Numbers and bools are joined
 * with '|' and parsed back with Convert. Strings use a separator the caller chooses, or a newline
 * by default. Setters return false for an empty array or when PlayerPrefs throws. Getters return
 * an empty array when the key is absent, or a default array filled to the requested size. A
 * Vector3 is stored as a three-float array.
 */
using System;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetVector3(string key, Vector3 vector)
    {
        // Stored as "x|y|z" through SetFloatArray.
        return SetFloatArray(key, new[] { vector.x, vector.y, vector.z });
    }

    public static Vector3 GetVector3(string key)
    {
        var result = GetFloatArray(key);
        // A missing key gives an empty array, so fewer than three parts falls back to
        // Vector3.zero. Any parts after the third are ignored.
        if (result.Length < 3)
            return Vector3.zero;
        return new Vector3(result[0], result[1], result[2]);
    }

    public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        Debug.LogError("SetBool");
        // An empty array writes nothing, so the key keeps whatever value it held before.
        if (boolArray.Length == 0)
        {
            return false;
        }
        StringBuilder stringBuilder = new StringBuilder();
        // Every element except the last gets a trailing '|'. For example, {true, false} is stored
        // as "True|False", since bool.ToString capitalizes.
        for (int i = 0; i < boolArray.Length - 1; i++)
        {
            stringBuilder.Append(boolArray[i]).Append('|');
        }
        stringBuilder.Append(boolArray[boolArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;

    }

    public static bool[] GetBoolArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            var parts = PlayerPrefs.GetString(key).Split('|');
            bool[] boolArray = new bool[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // Convert.ToBoolean accepts the "True" and "False" text the setter writes. Any
                // other text throws a FormatException.
                boolArray[i] = Convert.ToBoolean(parts[i]);
            }
            return boolArray;
        }
        else
        {
            return new bool[0];
        }

    }
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        // The default array is built only when the key is absent. A stored value is returned as it
        // is, whatever its length.
        if (PlayerPrefs.HasKey(key))
        {
            return GetBoolArray(key);
        }
        else
        {
            bool[] boolArray = new bool[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                boolArray[i] = defaultValue;
            }
            return boolArray;
        }
    }
    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0)
        {
            return false;
        }
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < intArray.Length - 1; i++)
        {
            // Ints are written with StringBuilder's default formatting and read back with
            // Convert.ToInt32, and both use the current culture.
            stringBuilder.Append(intArray[i]).Append('|');
        }
        stringBuilder.Append(intArray[intArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;

    }
    public static int[] GetIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Any part that is not an int makes Convert.ToInt32 throw.
            var parts = PlayerPrefs.GetString(key).Split('|');
            int[] intArray = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                intArray[i] = Convert.ToInt32(parts[i]);
            }
            return intArray;
        }
        else
        {
            return new int[0];
        }

    }
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        // The default array is built only when the key is absent. A stored value is returned as it
        // is, whatever its length.
        if (PlayerPrefs.HasKey(key))
        {
            return GetIntArray(key);
        }
        else
        {
            int[] intArray = new int[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                intArray[i] = defaultValue;
            }
            return intArray;
        }
    }

    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0)
        {
            return false;
        }
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < floatArray.Length - 1; i++)
        {
            // Floats are written with StringBuilder's default formatting and read back with
            // Convert.ToSingle, and both use the current culture.
            stringBuilder.Append(floatArray[i]).Append('|');
        }
        stringBuilder.Append(floatArray[floatArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;

    }
    public static float[] GetFloatArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            var parts = PlayerPrefs.GetString(key).Split('|');
            float[] floatArray = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                floatArray[i] = Convert.ToSingle(parts[i]);
            }
            return floatArray;
        }
        else
        {
            return new float[0];
        }

    }
    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        // The default array is built only when the key is absent. A stored value is returned as it
        // is, whatever its length.
        if (PlayerPrefs.HasKey(key))
        {
            return GetFloatArray(key);
        }
        else
        {
            float[] floatArray = new float[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                floatArray[i] = defaultValue;
            }
            return floatArray;
        }
    }
    public static bool SetStringArray(string key, char separator, params string[] stringArray)
    {
        if (stringArray.Length == 0)
        {
            return false;
        }
        try
        {
            // Elements must not contain the separator. Join places it only between items and the
            // getters split on it. For example, {"a","b"} with ',' is stored as "a,b", while
            // {"a,b"} would read back as two items.
            PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
        }
        catch (Exception)
        {
            return false;
        }
        return true;

    }
    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // Uses a newline as the separator, which matches the one-argument GetStringArray.
        if (!SetStringArray(key, '\n', stringArray))
        {
            return false;
        }
        return true;
    }

    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // A stored empty string splits into one empty element, not an empty array.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        else
        {
            return new string[0];
        }

    }
    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split('\n');
        }
        else
        {
            return new string[0];
        }

    }
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // The default array is built only when the key is missing.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        else
        {
            string[] stringArray = new string[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                stringArray[i] = defaultValue;
            }
            return stringArray;
        }
    }
    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        // Newline-separated form that hands off to the overload taking a separator.
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }


}
