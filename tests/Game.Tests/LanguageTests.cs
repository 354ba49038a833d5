/*
 * Checks that LabelLanguage texts follow LanguageManager. A row added under key t10 is shown with
 * its <n marker turned into a newline. SetCurLanguage rewrites active and inactive labels but not
 * destroyed ones, and setting curLanugageType directly only reaches a label when it is next
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests
{
    static Text Label(string key)
    {
        GameObject go = World.Obj("Label", World.UIRoot, typeof(Text), typeof(LabelLanguage));
        go.GetComponent<LabelLanguage>().key = key;
        return go.GetComponent<Text>();
    }

    [Fact]
    public void ChangingTheLanguageRewritesShownAndHiddenLabels()
    {
        World.Boot();
        LanguageManager lm = LanguageManager.Instance;
        lm.SetCurLanguage(LanguageType.CHINESE);
        LanguageData row = new LanguageData { key = "t10", Chinese = "一<n二", English = "one<ntwo" };
        lm.curLanguageData.Add(row);
        try
        {
            Text shown = null, hidden = null, gone = null;
            World.Scene(1, () => { shown = Label("t10"); hidden = Label("t10"); gone = Label(LanguageManager.UNLOCK); });
            Assert.Equal("一\n二", shown.text);
            Assert.Equal("解锁", gone.text);
            hidden.gameObject.SetActive(false);
            Object.Destroy(gone.gameObject);
            Host.Frame();

            lm.SetCurLanguage(LanguageType.ENGLISH);
            Assert.Equal("one\ntwo", shown.text);
            Assert.Equal("one\ntwo", hidden.text);
            Assert.Equal("解锁", gone.text);

            lm.curLanugageType = LanguageType.CHINESE;
            hidden.gameObject.SetActive(true);
            Assert.Equal("一\n二", hidden.text);
            Assert.Equal("one\ntwo", shown.text);
            // An unknown key returns a fixed placeholder string and does not throw.
            Assert.Equal("不存在的多语言key", lm.GetLanguageByKey("t10x"));
        }
        finally
        {
            // The added row is removed and Chinese restored in finally, so other tests never see
            // t10.
            lm.curLanguageData.Remove(row);
            lm.SetCurLanguage(LanguageType.CHINESE);
        }
    }
}
