/*
 * Keeps a Text component showing the localized string for its key. The text refreshes whenever the
 * component is enabled and whenever a language-change event fires. The listener is added in Awake
 * and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

//语言文本组件
public class LabelLanguage : MonoBehaviour
{
    //配置文件中的Key
    public string key;
    //当前Text文本
    private Text curText;

    private void Awake()
    {
        curText = GetComponent<Text>();
        EventDispatcher.Instance.AddEventListener(EventNameList.ChangeLanguage, RefreshText);
    }

    private void OnEnable()
    {
        // Awake only subscribes to the event, so this call sets the text the first time the object
        // is shown and again on each later enable.
        RefreshText(null);
    }

    private void RefreshText(object obj)
    {
        curText.text = LanguageManager.Instance.GetLanguageByKey(key);
    }

    private void OnDestroy()
    {
        EventDispatcher.Instance.RemoveEventListener(EventNameList.ChangeLanguage, RefreshText);
    }
}
