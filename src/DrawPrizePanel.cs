/*
 * Runs a prize-box panel. On wake it reports a show event, picks a random layout, shows the
 * player's saved money and wires three buttons under child 8. A successful rewarded ad from the
 * five-key button grants five light keys and sets a flag, so a later ThreeOver call ends through
 * FiveOver, leaving only the close button, instead of showing the cancel/five-key choice.
 * GetBoxMoney credits money and counts the label up. Closing copies the new total onto the success
 * panel's money text before this panel is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawPrizePanel : UIBase {

    GameObject cancel, GetFive, keyFrame, close,over;
    Text money;
    internal int IsLight, OpenIndex;
    bool hasFive;
    private void Awake()
    {
        PlatformHelper.GetSdk().SendEvent("ninebox_show", "", "");
        Init();
    }
    // Use this for initialization
    void Init()
    {
        // Integer Random.Range excludes its upper bound, so IsLight is 0 or 1 and OpenIndex is 0
        // to 23; IsLight then selects child 4 or child 5 to show.
        IsLight = Random.Range(0, 2);
        OpenIndex = Random.Range(0, 24);
        transform.GetChild(IsLight + 4).gameObject.SetActive(true);
        if (IsLight == 1)
        {
            // Only the child-5 variant gets a sprite, and the random OpenIndex chooses it.
            transform.GetChild(5).GetComponent<Image>().sprite = Singleton<RewardsManager>.Instance.GetCurSprite(OpenIndex);
        }
        money = transform.GetChild(2).GetComponent<Text>();
        money.text = PlayerPrefs.GetInt("money").ToString();
        // GameObject.Find searches the whole scene by name, so key_frame is an object outside this
        // panel's own children.
        keyFrame = GameObject.Find("key_frame");

        GetFive = transform.GetChild(8).GetChild(0).gameObject;
        cancel = transform.GetChild(8).GetChild(1).gameObject;
        close = transform.GetChild(8).GetChild(2).gameObject;
        over = transform.GetChild(8).gameObject;
        UIEventListener.Get(cancel).onClick = ClickCancel;
        UIEventListener.Get(GetFive).onClick = ClickFive;
        UIEventListener.Get(close).onClick = ClickClose;
    }

    private void OnDisable()
    {
        // Clears the saved LightKey count whenever the panel is disabled; GroundPanel.ClickFlyKey
        // reads that same preference back.
        PlayerPrefs.SetInt("LightKey", 0);
    }

    public void ThreeOver()
    {
        // Once five keys were bought, the end state is the close-only layout instead of the choice
        // screen.
        if (hasFive)
        {
            FiveOver();
        }
        else
        {
            over.SetActive(true);
        }
    }
    public void FiveOver()
    {
        print(1);
        cancel.SetActive(false);
        GetFive.SetActive(false);
        close.SetActive(true);
        over.SetActive(true);
    }
    /// <summary>
    ///  取消
    /// </summary>
    /// <param name="obj"></param>
    public void ClickCancel(GameObject obj)
    {
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.quxiao);
        DestroyThis();
    }
    /// <summary>
    /// 五把钥匙
    /// </summary>
    /// <param name="obj"></param>
    public void ClickFive(GameObject obj)
    {
        PlatformHelper.GetSdk().SendEvent("ninebox_5keys_click", "", "");
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        // The ad outcome arrives later through FiveKey, with -3 passed through as given.
        PlatformHelper.GetSdk().PlatformCallBack("REWARD", FiveKey, null, -3);
    }

    void FiveKey(bool res)
    {
        PlatformHelper.GetSdk().SendEvent("ninebox_5keys_playad", "", "");
        // A false ad result leaves keys, flag and buttons unchanged.
        if (!res)
        {
            return;
        }
        // Grants five keys and lights the first five slots of key_frame; hiding the over container
        // returns play to the keys until ThreeOver runs again.
        Singleton<DateManager>.Instance.key_light_amount = 5;
        for (int i = 0; i < 5; i++)
        {
            keyFrame.transform.GetChild(i).gameObject.SetActive(true);
        }
        over.SetActive(false);
        keyFrame.SetActive(true);
        hasFive = true;
        PlatformHelper.GetSdk().SendEvent("ninebox_5keys_successad", "", "");
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="obj"></param>
    public void ClickClose(GameObject obj)
    {
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.quxiao);
        // Copies the current money total into the success panel's label so it matches after this
        // panel goes away.
        Singleton<UIManager>.Instance.GetPanelByType(UIType.Success_Panel).uiBase.GetComponent<Success_Panel>().money.text = Singleton<DateManager>.Instance.money_amount.ToString();
        DestroyThis();
    }

    public void GetBoxMoney(int amount)
    {
        StartCoroutine(GetMoney(amount));
    }

    IEnumerator GetMoney(int _amount)
    {
        print("加" + _amount);
        // The old total is captured before the change so the label can count up from it.
        int _value = Singleton<DateManager>.Instance.money_amount;
        Singleton<DateManager>.Instance.ChangeMoneyAmont(_amount);
        // Counts up by 10 per frame until the old value passes the new total, then sets the exact
        // figure; e.g. 100 to 125 shows 110, 120, 130, then 125.
        while (_value <= Singleton<DateManager>.Instance.money_amount)
        {
            _value += 10;
            money.text = _value.ToString();
            yield return null;
        }
        money.text = Singleton<DateManager>.Instance.money_amount.ToString();
    }
}
