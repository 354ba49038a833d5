/*
 * Home screen that shows the coin total and pays out coins accrued online
 * (DateManager.online_money), either once or tripled after a rewarded ad. ClickOnline opens a
 * choice dialog (child 5). Each choice shows a coin popup, and GetMoney counts the displayed total
 * up before committing the amount through DateManager. ClickStore opens the collection panel and
 * ClickCancel returns to scene 0. Payouts use the onlineMoney cached in Awake or SetOnLineMoney
 * rather than re-reading DateManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class House_Panel : UIBase
{
    public Text money;

    private GameObject cancel;
    private GameObject store;
    public GameObject GetOnline;
    public GameObject OneGet;
    public GameObject ThreeGet;

    public GameObject LessMoney;
    public GameObject panel_text;

    private Text money_text;

    /// <summary>
    /// Cached payout base for both the single and tripled payout; refreshed only in Awake and
    /// SetOnLineMoney.
    /// </summary>
    private int onlineMoney;
    private void Awake()
    {
        onlineMoney = DateManager.Instance.online_money;
        // The claim button is shown only for a non-zero balance; nothing here hides it when the
        // balance is zero.
        if (DateManager.Instance.online_money != 0)
        {
            GetOnline.SetActive(true);
        }
       
        PlatformHelper.GetSdk().SendEvent("entercultivate", "","");
        panel_text.GetComponent<Text>().text = DateManager.Instance.online_money.ToString();
        // Seeds the "House" key with houseIndex only when it is absent, so saved values are not
        // overwritten.
        if (!PlayerPrefs.HasKey("House"))
        {
            PlayerPrefsX.SetBoolArray("House", DateManager.Instance.houseIndex);
        }
        Init();
    }
    private void Init()
    {
        // Child order from the prefab: 2 store, 3 cancel, 5 payout choice dialog.
        cancel = transform.GetChild(3).gameObject;
        store = transform.GetChild(2).gameObject;
        money_text = GetOnline.transform.GetChild(2).GetComponent<Text>();
        money_text.text = DateManager.Instance.online_money.ToString();
        money.text = DateManager.Instance.money_amount.ToString();
        UIEventListener.Get(cancel, true).onClick = ClickCancel;
        UIEventListener.Get(GetOnline, true).onClick = ClickOnline;
        UIEventListener.Get(OneGet, true).onClick = ClickOneGet;
        UIEventListener.Get(ThreeGet, true).onClick = ClickThreeGet;
        UIEventListener.Get(store, true).onClick = ClickStore;
    }
    public void ClickCancel(GameObject obj)
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.quxiao);
        SceneManager.LoadScene(0);
    }
    public void ClickOnline(GameObject obj)
    {
        money_text.text = "+"+DateManager.Instance.online_money;       
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        PlatformHelper.GetSdk().SendEvent("airport_show", "","");
        transform.GetChild(5).gameObject.SetActive(true);
    }
    public void ClickOneGet(GameObject obj)
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        // The single payout needs no ad, so the coins start counting straight away.
        CraetImage("获得金币" + onlineMoney);
        StartCoroutine(GetMoney(onlineMoney));
        transform.GetChild(5).gameObject.SetActive(false);
    }
    public void ClickThreeGet(GameObject obj)
    {
        PlatformHelper.GetSdk().SendEvent("airport_3money_click", "", "");
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        // The tripled popup is shown before the ad result is known; the coins are granted only in
        // ThreeCallBack on success.
        CraetImage("获得金币" + onlineMoney*3);
        PlatformHelper.GetSdk().PlatformCallBack("REWARD", ThreeCallBack, null, -7);
        transform.GetChild(5).gameObject.SetActive(false);
    }
    void ThreeCallBack(bool res)
    {
        PlatformHelper.GetSdk().SendEvent("airport_3money_playad", "", "");
        // When res is false nothing is granted, though the playad event has already been sent.
        if (res)
        {
            PlatformHelper.GetSdk().SendEvent("airport_3money_successad", "", "");
            StartCoroutine(GetMoney(onlineMoney*3));
        }
    }
    public void ClickStore(GameObject obj)
    {
        if (!PlayerPrefs.HasKey("Store"))
        {
            // Seeds the "Store" key with storeIndex if absent, before the collection panel is
            // opened.
            PlayerPrefsX.SetBoolArray("Store", DateManager.Instance.storeIndex);
        }
        
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        UIManager.Instance.CreateUI(UIType.Collection_Panel);

    }
    public void CraetImage(string label)
    {
        // Spawns the popup prefab as a child of this panel, reset to unit scale and placed 120
        // units below centre.
        var go = Instantiate<GameObject>(LessMoney);
        go.transform.GetChild(0).GetComponent<Text>().text = label;
        go.transform.SetParent(transform);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0,-120,0);
        
    }

    /// <summary>
    /// Tweens the shown total up to money_amount + _amount over 1 second, then commits the coins
    /// after a further second.
    /// </summary>
    IEnumerator GetMoney(int _amount)
    {
        GetOnline.SetActive(false);
        int i = DateManager.Instance.money_amount;
        // DOTween animates the local i from the current total to total + _amount over 1 second;
        // the loop copies each frame's value to the label.
        DOTween.To(()=>i, x => i = x, i + _amount, 1);
        // money_amount does not change until after the loop, so the target stays fixed; e.g. total
        // 200 with a tripled payout of 3 × 30 counts 200 up to 290.
        while (i != DateManager.Instance.money_amount + _amount) {
            money.text = i.ToString();
            yield return null;
        }
        money.text = i.ToString();
        yield return new WaitForSeconds(1);
        // The real balance changes only here: the online pot is received, the amount added and the
        // result saved.
        DateManager.Instance.ReceiveOnline();
        DateManager.Instance.ChangeMoneyAmont(_amount);
        DateManager.Instance.SaveSuccessAmount();
    }
    public void SetOnLineMoney()
    {
        onlineMoney = DateManager.Instance.online_money;
        if (onlineMoney != 0)
        {
            GetOnline.SetActive(true);
        }
        // Like Awake, this only shows the button; the label gets a "+" prefix.
        GetOnline.transform.GetChild(2).GetComponent<Text>().text = "+" + onlineMoney;
    }
}
