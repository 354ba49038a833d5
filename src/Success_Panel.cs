/*
 * Runs the level-complete panel. It shows the coin total, fills a treasure-box gauge, and offers
 * coin payouts and a reward unlock. Awake finds child objects by fixed sibling positions, wires
 * their click handlers, and starts the gauge from the saved box amount. When the gauge is full, a
 * random locked entry is drawn and shown in the collection view. There the player can unlock it
 * through a rewarded ad or cancel, and either choice drains the gauge. The three payout buttons
 * share the isClick flag. The payout that gets through adds coins, advances the level, animates
 * the total and then loads the next scene.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Success_Panel : UIBase
{
    int index;
    public Image box_image;
    public Text money;

    public GameObject cancel;
    public GameObject unLock;
    GameObject airport;
    GameObject box;
    GameObject collection;

    GameObject one;
    GameObject two;
    GameObject three;

    private void Awake()
    {
        // These are fixed indices into the panel's child hierarchy, so reordering children changes
        // which object each field gets. Note that one takes child 2 and three takes child 0.
        one = transform.GetChild(0).GetChild(0).GetChild(2).gameObject;
        two = transform.GetChild(0).GetChild(0).GetChild(1).gameObject;
        three = transform.GetChild(0).GetChild(0).GetChild(0).gameObject;

        airport = transform.GetChild(0).GetChild(5).gameObject;
        box = transform.GetChild(0).GetChild(1).gameObject;
        collection= transform.GetChild(0).GetChild(6).gameObject;

        money.text = DateManager.Instance.money_amount.ToString();

        UIEventListener.Get(airport, true).onClick = ClickAirport;
        UIEventListener.Get(box, false).onClick = OpenBox;
        UIEventListener.Get(cancel, true).onClick = Click_Cancel;
        UIEventListener.Get(unLock, true).onClick = Click_Unlock;
        
        UIEventListener.Get(one, true).onClick = OneMoney;
        UIEventListener.Get(two, true).onClick = TwoMoney;
        UIEventListener.Get(three, true).onClick = ThreeMoney;

        AudioManager.Instance.PlayMusic(AudioManager.ClipType.success);
        // The saved box amount is the gauge's starting fill, and AddTreasureBox raises it by one
        // stage.
        AddTreasureBox(DateManager.Instance.LoadBoxAmount());

        // Three or more key lights open a DrawPrizePanel as well.
        if (DateManager.Instance.key_light_amount >= 3)
        {
            UIManager.Instance.CreateUI(UIType.DrawPrizePanel);
        }
        PlatformHelper.GetSdk().PlatformCallBack("BANNER", null, null, 1);
    }


    private void Update()
    {
        if (collection.activeInHierarchy)
        {
            // While the collection view is shown, its second child spins at 40 degrees per second
            // around z.
            collection.transform.GetChild(1).Rotate(new Vector3(0, 0, 40)* Time.deltaTime);
        }
    }

    /// <summary>
    /// 点击进入机场
    /// </summary>
    /// <param name="obj"></param>
    public void ClickAirport(GameObject obj)
    {
        DateManager.Instance.SaveSuccessAmount();
        // The pre-increment stores the new level number, so finishing with index 3 saves 4.
        PlayerPrefs.SetInt("level", ++GameManager.Instance.index);
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        PlatformHelper.GetSdk().PlatformCallBack("BANNERCLOSE", null, null, 1);
        GameManager.Instance.LoadHouse();
    }

    /// <summary>
    /// 开宝箱
    /// </summary>
    public void OpenBox(GameObject obj)
    {
        // With every car unlocked there is nothing to draw, and the box stays closed.
        if (System.Array.IndexOf(DateManager.Instance.carIndex, false) < 0) return;
        // Random.Range with ints excludes the upper bound, so slots 0 to 23 are drawn. The loop
        // repeats until the slot's StoreList entry names a car that carIndex still marks as
        // locked.
        do
        {
            index = Random.Range(0, 24);
        } while (DateManager.Instance.carIndex[DateManager.Instance.StoreList[index]]);
        // The drawn index stays in the field, so HasUnclok unlocks the same entry shown here.
        collection.transform.GetChild(2).GetComponent<Image>().sprite = RewardsManager.Instance.GetCurSprite(index);
        collection.SetActive(true);
        // Scales the view up to full size over one second, starting from whatever scale it has.
        collection.transform.DOScale(new Vector3(1, 1, 1), 1);
    }

    //1倍奖励
    public void OneMoney(GameObject obj)
    {
        // The flag is never cleared, so only the first payout of any button is made.
        if (isClick) return;
        isClick = true;
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        StartCoroutine(GetMoney(100));
    }

    bool isClick;
    //2倍奖励
    public void TwoMoney(GameObject obj)
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        // The payout happens in the first callback given to ShareRecord, so the shared flag is
        // checked there rather than at the click.
        PlatformHelper.GetSdk().ShareRecord(() =>
        {
            if (isClick) return;
            isClick = true;
            StartCoroutine(GetMoney(200));
        }, null, null);
    }

    //3倍奖励
    public void ThreeMoney(GameObject obj)
    {
        // The click event is sent before the ad is requested, whether or not a reward follows.
        PlatformHelper.GetSdk().SendEvent("end_3times_click", "", "");
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        PlatformHelper.GetSdk().PlatformCallBack("REWARD", ThreeCallBack, null, -6);
    }
    /// <summary>
    /// The playad event is sent for every ad result. The 3x reward and success event only follow a
    /// true result while no other payout has started.
    /// </summary>
    private void ThreeCallBack(bool res)
    {
        PlatformHelper.GetSdk().SendEvent("end_3times_playad", "", "");
        if (res && !isClick)
        {
            isClick = true;
            StartCoroutine(GetMoney(300));
            PlatformHelper.GetSdk().SendEvent("end_3times_successad", "", "");
        }

    }
    /// <summary>
    /// _amount is the number of coins added, not a multiplier.
    /// </summary>
    IEnumerator GetMoney(int _amount)
    {
        // i starts at the old total, and the tween below moves it to old plus _amount over 0.75
        // seconds.
        int i = DateManager.Instance.money_amount;
        DateManager.Instance.ChangeMoneyAmont(_amount);
        DateManager.Instance.SaveSuccessAmount();
        // Coins, the saved amount and the level are all updated before the counting animation
        // starts.
        GameManager.Instance.AddLevel();
        PlatformHelper.GetSdk().SendEvent("win_level", "level", SceneManager.GetActiveScene().buildIndex.ToString());
        PlatformHelper.GetSdk().SendEvent("sp_finishLevel", "level", SceneManager.GetActiveScene().buildIndex.ToString());
        DOTween.To(() => i, (x) => i = x, i + _amount, 0.75f);
        // The loop ends only when i reaches money_amount, so the tween's end value must match the
        // total after ChangeMoneyAmont. Example: with 500 coins and a 200 payout, the label counts
        // from 500 to 700, then the next scene loads.
        while (i != DateManager.Instance.money_amount)
        {
            money.text = i.ToString();
            yield return null;
        }
        money.text = i.ToString();
        PlatformHelper.GetSdk().PlatformCallBack("BANNERCLOSE", null, null, 1);
        PlatformHelper.GetSdk().PlatformCallBack("INSERT", null,null,2);
        GameManager.Instance.LoadScene();
    }

    /// <summary>
    /// 确认解锁
    /// </summary>
    /// <param name="obj"></param>
    public void Click_Unlock(GameObject obj)
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        PlatformHelper.GetSdk().PlatformCallBack("REWARD", HasUnclok, null, -2);
    }
    public void HasUnclok(bool res)
    {
            // Only a true ad result unlocks anything. The car at StoreList[index] is marked and
            // saved, then the gauge drains and the stored box amount is reset.
            if (res)
            {
                DateManager.Instance.carIndex[DateManager.Instance.StoreList[index]] = true;
                DateManager.Instance.SaveCarAmount();
                StartCoroutine(ReduceBox());
                box.transform.GetChild(1).gameObject.SetActive(false);
                DateManager.Instance.box_amount = 0;
            }
        
    }

    /// <summary>
    /// 取消解锁
    /// </summary>
    /// <param name="obj"></param>
    public void Click_Cancel(GameObject obj)
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.quxiao);
        collection.SetActive(false);
        StartCoroutine(ReduceBox());
        box.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// 获取宝箱
    /// </summary>
    /// <param name="amount"></param>
    public void AddTreasureBox(float amount)
    {
        // The gauge first shows the saved amount, then the target steps 0 to 0.5, 0.5 to 0.75, and
        // 0.75 to 1. Any other value, including 1, stays as the target. Example: a saved 0.5 shows
        // half full and fills to 0.75.
        box_image.fillAmount = amount;
        switch (amount)
        {
            case 0:
                amount = 0.5f;
                break;
            case 0.5f:
                amount = 0.75f;
                break;
            case 0.75f:
                amount = 1;
                break;
        }
        StartCoroutine(UpdateBox(amount));
    }

    IEnumerator UpdateBox(float amount)
    {
        // The new target is recorded right away, before the fill animation starts.
        DateManager.Instance.box_amount = amount;
        while (box_image.fillAmount < amount)
        {
            // Fills at half the bar per second, so a 0.25 step takes about half a second.
            box_image.fillAmount += 0.5f * Time.deltaTime;
            yield return null;
        }

        // A full gauge shows the box's second child and draws a reward at once.
        if (amount == 1)
        {
            box_image.gameObject.transform.parent.GetChild(1).gameObject.SetActive(true);
            OpenBox(null);
        }
    }

    IEnumerator ReduceBox()
    {
        DateManager.Instance.box_amount = 0;
        collection.SetActive(false);
        while (box_image.fillAmount > 0)
        {
            // Drains three times faster than it fills, and the final assignment afterwards sets it
            // to exactly 0.
            box_image.fillAmount -= 1.5f * Time.deltaTime;
            yield return null;
        }
        box_image.fillAmount = 0;
    }





}
