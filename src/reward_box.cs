/*
 * Drives one box of a prize grid whose grandparent carries a DrawPrizePanel. Init rolls a normal
 * box's prize, either a car or a coin amount, or shows the big box's prize as the panel set it.
 * Tapping a normal box spends one key and grants its prize at once. Tapping the big box spends no
 * key and grants its prize only if the platform reward ad succeeds. When a tap leaves the key
 * count at 0, the grandparent is sent ThreeOver.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class reward_box : MonoBehaviour {
    /// <summary>
    /// Set in Init: 0 means the box holds a car, 1 to 9 means coins.
    /// </summary>
    public int a;
    /// <summary>
    /// Coin amount, 10 to 199.
    /// </summary>
    public int b;
    public bool hasClick;
    public bool isBigReward;

    private GameObject keyFrame;
    private DrawPrizePanel _panel;
    private Text boxMoney;
    private Text money;
    /// <summary>
    /// Slot into StoreList for the rolled car.
    /// </summary>
    private int index;
	private void Awake()
	{
        Init();
	}

    private void Init()
    {
        _panel = transform.parent.parent.GetComponent<DrawPrizePanel>();
        boxMoney = transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>();
        money = transform.parent.parent.GetChild(2).GetComponent<Text>();
        if (!isBigReward)
        {
            do
            {
                // Rerolls until the car is not owned, unless all 24 cars are owned.
                index = Random.Range(0, 24);
            } while (System.Array.IndexOf(Singleton<DateManager>.Instance.carIndex, false) >= 0 && Singleton<DateManager>.Instance.carIndex[Singleton<DateManager>.Instance.StoreList[index]] ==true);
			
            a = Random.Range(0, 10);
            b = Random.Range(10, 200);
            // Integer division picks the content child. For a = 0 it gives 1 - 10/10 = 0, the car
            // image; for a = 3 it gives 1 - 7/10 = 1, the coin face. So a car shows one time in
            // ten.
            transform.GetChild(0).GetChild(1- (10-a)/10).gameObject.SetActive(true);
            transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Singleton<RewardsManager>.Instance.GetCurSprite(index);
            // Only coin boxes show a count.
            if(a>0)
                boxMoney.text = "×" + b;
            
        }
        else
        {
            // The big box shows what the panel chose: IsLight 0 is coins, 1 is car OpenIndex.
            if(_panel.IsLight==0)
                transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            else if(_panel.IsLight ==1)
            {
                var child = transform.GetChild(0).GetChild(0);
                child.gameObject.SetActive(true);
                child.GetComponent<Image>().sprite = Singleton<RewardsManager>.Instance.GetCurSprite(_panel.OpenIndex);
            }
        }
        keyFrame = GameObject.Find("key_frame");
        // Needs an active object named key_frame whose children are the key icons.
        UIEventListener.Get(gameObject).onClick = ClickReward;
    }

    public void ClickReward(GameObject obj)
    {
        // Taps are ignored when no keys are left or this box is already open. Big-box taps also
        // need a key left, even though they spend none.
        if(Singleton<DateManager>.Instance.key_light_amount<=0||hasClick)
        {
            return;
        }

        

        // Set first so further taps stop at the guard.
        hasClick = true;
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        if(!isBigReward)
            Singleton<DateManager>.Instance.key_light_amount--;

        if(!isBigReward)
        {
            StartCoroutine(RewardRotate());
            if (a > 0)
            {
                _panel.GetBoxMoney(b);
            }
            else 
            {
                // A car prize is marked owned in carIndex through its StoreList slot and saved.
                Singleton<DateManager>.Instance.carIndex[Singleton<DateManager>.Instance.StoreList[index]] = true;
                Singleton<DateManager>.Instance.SaveCarAmount();
            }
            // Hides the icon at the count after the decrement: with 3 keys, the tap leaves 2 and
            // hides child 2.
            keyFrame.transform.GetChild(Singleton<DateManager>.Instance.key_light_amount).gameObject.SetActive(false);
        }
        else
        {
            PlatformHelper.GetSdk().SendEvent("ninebox_midbox_click", "", "");
            // The prize is granted only in the callback, so it depends on the ad result. A failed
            // ad lets the big box be tapped again.
            PlatformHelper.GetSdk().PlatformCallBack("REWARD",BigReward,(res) => hasClick = false,-4);
        }

        

        // Runs after either branch, but only a normal box lowers the count, so only it can reach 0
        // here.
        if(Singleton<DateManager>.Instance.key_light_amount==0)
        {
            keyFrame.SetActive(false);
            Singleton<DateManager>.Instance.SaveSuccessAmount();
            transform.parent.parent.SendMessage("ThreeOver");
        }
        
    }

    /// <summary>
    /// Ad callback. On success it grants 500 coins or the panel's car, then hides the key icon at
    /// the current count, which this path does not lower.
    /// </summary>
    void BigReward(bool res)
    {
        PlatformHelper.GetSdk().SendEvent("ninebox_midbox_playad", "", "");
        if(res)
        {
            PlatformHelper.GetSdk().SendEvent("ninebox_midbox_successad", "", "");
            StartCoroutine(RewardRotate());
            if (_panel.IsLight == 0)
            {
                _panel.GetBoxMoney(500);
            }
            else if (_panel.IsLight == 1)
            {
                Singleton<DateManager>.Instance.carIndex[Singleton<DateManager>.Instance.StoreList[_panel.OpenIndex]] = true;
                Singleton<DateManager>.Instance.SaveCarAmount();
            }
            keyFrame.transform.GetChild(Singleton<DateManager>.Instance.key_light_amount).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Turns child 1 by 90 degrees about world Y, then after that 0.5 s tween turns child 0 by -90
    /// degrees.
    /// </summary>
    IEnumerator RewardRotate()
    {
        transform.GetChild(1).DORotate(new Vector3(0,90,0),0.5f, RotateMode.WorldAxisAdd);
        yield return new WaitForSeconds(0.5f);
        transform.GetChild(0).DORotate(new Vector3(0, -90, 0), 0.5f, RotateMode.WorldAxisAdd);
    }
}
