/*
 * Loads JSON text assets from the Jsons folder under Resources and converts them into objects with
 * LitJson.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class JsonTools : MonoBehaviour
{
    public static string LoadJson(string jsonName)
    {
        // A missing asset gives an empty string rather than null.
        string data = "";
        var json = Resources.Load<TextAsset>("Jsons/" + jsonName);
        if (json != null)
        {
            data = json.text;
        }
        return data;
    }
    public static T ToObject<T>(string jsonData)
    {
        return JsonMapper.ToObject<T>(jsonData);
    }

    public static List<T> ToListObject<T>(string jsonData)
    {
        return JsonMapper.ToObject<List<T>>(jsonData);
    }
}
