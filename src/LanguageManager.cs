/*
 * Looks up localized text by key in a table loaded from JSON, using the column for the language
 * saved in PlayerPrefs. Changing the language saves the new choice and sends a ChangeLanguage
 * event so listeners can refresh.
 */
using System.Collections.Generic;
using UnityEngine;

//支持的语言
public enum LanguageType
{
    CHINESE,
    ENGLISH,
}

[System.Serializable]
//每次命名新类必须要保证与Excel列值对应
public class LanguageData
{
    public string key;
    public string Chinese;
    public string English;
}



public class LanguageManager : Singleton<LanguageManager>
{
    //存储每行数据
    public List<LanguageData> curLanguageData;
 
    //declare存储参数
    public const string UNLOCK = "unlock";
   

    private const string CUR_LANGUAGE_TYPE = "CUR_LANGUAGE_TYPE";
    public LanguageType curLanugageType
    {
        get
        {
            // The language is stored as the enum name; an absent key reads as CHINESE, and a
            // stored string that is not an enum name makes Enum.Parse throw.
            return (LanguageType)System.Enum.Parse(typeof(LanguageType), PlayerPrefs.GetString(CUR_LANGUAGE_TYPE, LanguageType.CHINESE.ToString()));
        }
        set { PlayerPrefs.SetString(CUR_LANGUAGE_TYPE, value.ToString()); }
    }
    
    
    private void Awake()
    {
        //加载表格数据
        string str= JsonTools.LoadJson("LanguageData");
        //定义为泛型数组
        curLanguageData = JsonTools.ToListObject<LanguageData>(str);

    }
    //根据key取value
    public string GetLanguageByKey(string _key)
    {
        LanguageData data = GetLanguageDataByKey(_key);
        // Missing keys and unknown languages return fixed Chinese messages instead of null.
        if (data == null) return "不存在的多语言key";
        switch (curLanugageType)
        {

            case LanguageType.CHINESE:
                // "<n" in table text marks a line break, so "A<nB" is shown on two lines.
                return data.Chinese.Replace("<n","\n");
            case LanguageType.ENGLISH:
                return data.English.Replace("<n","\n");
        }
        return "不存在的语言类型";
    }
    public LanguageData GetLanguageDataByKey(string _key)
    {
        foreach (LanguageData item in curLanguageData)
        {
            if (item.key == _key)
            {
                return item;
            }
        }
        return null;
    }
    public void SetCurLanguage(LanguageType languageType)
    {
        curLanugageType = languageType;
        // The event is raised after the new value is saved, so listeners reading curLanugageType
        // see the new language.
        EventDispatcher.Instance.InvokeEvent(EventNameList.ChangeLanguage, null);
    }

    /// <summary>
    /// 获取支持的语言包数量
    /// </summary>
    /// <returns></returns>
    public int GetCurLanguageNum()
    {
        // Counts the LanguageType members, which is 2 with the members above.
        return System.Enum.GetValues(typeof(LanguageType)).Length;
    }
}
