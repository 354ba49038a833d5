/*
 * Shows a two-page, 24-slot collection grid and runs a timed lucky draw that unlocks one slot per
 * rewarded ad. OnEnable reveals the slots already marked in DateManager.storeIndex. The left and
 * right buttons slide the group between page 0 (slots 0–11) and page 1 (slots 12–23), and isTurn
 * records which page is showing. ClickUnLock asks the SDK for a rewarded ad, and RandomReward then
 * picks a duration and starts Draw. Update counts curTime up and clears startDraw once it passes
 * drawTime; Draw sees that flag drop, awards the slot its marker stopped on and saves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Collection_Panel : UIBase
{
    //是否轮转
    public bool isTurn;
    private GameObject left;
    private GameObject right;
    private GameObject close;
    private GameObject unLock;
    private GameObject group;

    //开始抽奖
    public bool startDraw;

    //抽奖时间
    public float curTime;
    //抽奖时间
    public float drawTime = 5;
    /// <summary>
    /// Slot index within the current page (0–11) that the last draw landed on.
    /// </summary>
    public int indexDrwa;
    private void Awake()
    {
        Init();
    }
    private void Init()
    {
        // Child order is fixed by the prefab: 0 close, 2 slot group, 3 unlock button, 4 left, 5
        // right.
        left = transform.GetChild(4).gameObject;
        right = transform.GetChild(5).gameObject;
        close = transform.GetChild(0).gameObject;
        group = transform.GetChild(2).gameObject;
        unLock = transform.GetChild(3).gameObject;
        UIEventListener.Get(left, true).onClick = ClickLeft;
        UIEventListener.Get(right, true).onClick = ClickRight;
        UIEventListener.Get(close, false).onClick = ClickClose;
        UIEventListener.Get(unLock, true).onClick = ClickUnLock;
    }
    private void OnEnable()
    {
        transform.GetChild(1).GetChild(1).GetComponent<Text>().text = DateManager.Instance.money_amount.ToString();
        // Each page's child 0 is the draw marker, so slot i sits at child i + 1 of its page; e.g.
        // slot 15 is page 1, child 4.
        for (int i = 0; i < 24; i++)
        {
            if (DateManager.Instance.storeIndex[i])
            {
                if (i < 12)
                {
                    Transform GridTemp = group.transform.GetChild(0).GetChild(i + 1);
                    // Hides the slot's cover and shows its icon at full size with its reward
                    // sprite.
                    GridTemp.GetChild(0).gameObject.SetActive(false);
                    GridTemp.GetChild(1).localScale = new Vector3(1, 1, 1);
                    GridTemp.GetChild(1).GetComponent<Image>().sprite = RewardsManager.Instance.GetCurSprite(i);
                }
                else
                {
                    Transform GridTemp = group.transform.GetChild(1).GetChild(i - 12 + 1);
                    GridTemp.GetChild(0).gameObject.SetActive(false);
                    GridTemp.GetChild(1).localScale = new Vector3(1, 1, 1);
                    GridTemp.GetChild(1).GetComponent<Image>().sprite = RewardsManager.Instance.GetCurSprite(i);
                }
            }
        }
    }
    void Update()
    {
        if (startDraw)
        {
            curTime += Time.deltaTime;
            // Clearing startDraw here is what stops the Draw coroutine; curTime is not reset here
            // but at the end of Draw.
            if (curTime > drawTime)
            {
                startDraw = false;
            }
        }
    }
    public void ClickLeft(GameObject obj)
    {
        if (isTurn)
        {
            // Group x 750 shows page 0 and x 0 shows page 1; the flag guard keeps repeated clicks
            // from restarting the tween.
            group.transform.DOLocalMove(new Vector3(750, 67f, 0), 0.5f);
            isTurn = false;
        }
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);

    }
    public void ClickRight(GameObject obj)
    {
        if (!isTurn)
        {
            group.transform.DOLocalMove(new Vector3(0, 67f, 0), 0.5f);
            isTurn = true;
        }
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
    }
    public void ClickClose(GameObject obj)
    {
        DestroyThis();
        GameManager.Instance.LoadHouse();
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.quxiao);
    }
    public void ClickUnLock(GameObject obj)
    {
        // IndexOf scans only the 12 entries of the visible page (from 12 when isTurn, else from 0)
        // for a locked slot; -1 means that page is complete.
        if (!startDraw && System.Array.IndexOf(DateManager.Instance.storeIndex, false, isTurn ? 12 : 0, 12) >= 0)
        {
            // The draw starts only from the rewarded-ad callback, only while no draw is running
            // and the page shown has a slot to win.
            PlatformHelper.GetSdk().PlatformCallBack("REWARD", RandomReward, null, -5);
        }
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
    }
    public void RandomReward(bool res)
    {
        if (res)
        {
            // The int overload of Random.Range excludes its maximum, so the draw spins for 5 to 9
            // whole seconds.
            drawTime = Random.Range(5, 10);
            startDraw = true;
            StartCoroutine(Draw());
        }
    }
    private IEnumerator Draw()
    {
        // Only the visible page is drawn: _index is 1 for page 1 and 0 for page 0, and _index * 12
        // is the offset into storeIndex.
        int _index = isTurn ? 1 : 0;
        int i = 0;
        Transform tran = group.transform.GetChild(_index);
        tran.GetChild(0).gameObject.SetActive(true);
        while (i < 12)
        {
            // i is the slot the marker is on; it hops every 0.15 seconds until Update clears
            // startDraw.
            tran.GetChild(0).position = tran.GetChild(i + 1).position;
            yield return new WaitForSeconds(0.15f);
            if (!startDraw)
            {
                break;
            }
            // From slot 11, i becomes -1 so the next candidate is slot 0.
            i = (i == 11) ? -1 : i;

            // Skips slots already unlocked; ClickUnLock keeps a full page from drawing.
            while (DateManager.Instance.storeIndex[i + 1 + _index * 12])
            {
                // Example: marker on slot 4 with slots 5 and 6 unlocked moves i 4→5→6, then i++
                // gives 7, the next locked slot; from 10 with slot 11 unlocked, i becomes -1 so
                // slot 0 is checked.
                i = i == 10 ? -1 : i + 1;
                yield return null;
            }
            i++;
        }
        // The break leaves i on the slot the marker is showing, and that slot is the prize.
        indexDrwa = i;
        yield return new WaitForSeconds(1);
        tran.GetChild(indexDrwa + 1).GetChild(0).gameObject.SetActive(false);
        tran.GetChild(indexDrwa + 1).GetChild(1).GetComponent<Image>().sprite = RewardsManager.Instance.GetCurSprite(indexDrwa + _index * 12);

        // StoreList maps the store slot to its carIndex entry, which is flagged owned; storeIndex
        // then records the slot and SaveCarAmount persists.
        DateManager.Instance.carIndex[DateManager.Instance.StoreList[indexDrwa + _index * 12]] = true;
        DateManager.Instance.storeIndex[indexDrwa + _index * 12] = true;
        DateManager.Instance.SaveCarAmount();
        tran.GetChild(indexDrwa + 1).GetChild(1).DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBounce);
        startDraw = false;
        // Resetting curTime lets the next draw count from zero in Update.
        curTime = 0;
    }
}
