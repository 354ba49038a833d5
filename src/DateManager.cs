/*
 * Keeps the player's saved progress in PlayerPrefs and mirrors it in public fields: owned cars,
 * store items and houses, keys, boxes, money and idle income. Awake writes defaults for missing
 * keys and reads them back; the Load methods do the same for single values, and the Save and
 * Change methods write fields back. A coroutine started in Awake adds idle income once a minute
 * and refreshes an open house panel. On first run it also builds a random order of the 24 store
 * sprites, which RewardsManager uses to choose sprites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class DateManager : Singleton<DateManager>
{
    /// <summary>
    /// These default arrays are written on first run and then replaced by the arrays read back in
    /// Awake, so their sizes (24, 24, 9) set the saved lengths.
    /// </summary>
    public bool[] carIndex=new bool[24];
    public bool[] storeIndex = new bool[24];
    public bool[] houseIndex = new bool[9];

    //保存成功时的奖励数据
    //木盒数量
    public float box_amount;
    //飞行关卡钥匙数量
    public int key_fly_amount;
    //灯光关卡钥匙数量
    public int key_light_amount;
    //当前金钱数量
    public int money_amount;
    //当前挂机opw值
    public int online_money;

    //可购买商品的Sprite在SPrite数组中的下标(相对下标，+1才是绝对下标）
    public int[] StoreList=new int[24];

    //记录当前时间,当前的根据当前状态的转变而估计奖励
    public int startMinute;
    public int curMinute;
    public int startHour;
    public int curHour;

    //设定一分钟刷新一次
    public int alterTime;
   
    void Awake()
    {
        startMinute = DateTime.Now.Minute;
        startHour = DateTime.Now.Hour;

        //启用刷新计
        StartCoroutine(WaitReFresh());

        
        // Without a saved order, StoreList is filled by SetSprite over several frames and is saved
        // only when that coroutine ends.
        if (!PlayerPrefs.HasKey("StSprite"))
        {
            //此时序列化意味着未初始化……
            StartCoroutine(SetSprite());
        }
        else
        {
            //获得StSprite
            StoreList = PlayerPrefsX.GetIntArray("StSprite");
        }


        if (!PlayerPrefs.HasKey("Car"))
        {
            PlayerPrefsX.SetBoolArray("Car", carIndex);
        }
        if (!PlayerPrefs.HasKey("Store"))
        {
            PlayerPrefsX.SetBoolArray("Store", storeIndex);
        }
        if (!PlayerPrefs.HasKey("House"))
        {
            PlayerPrefsX.SetBoolArray("House", houseIndex);

        }
        if (!PlayerPrefs.HasKey("money"))
        {
            PlayerPrefs.SetInt("money", 0);
        }
        //离线时间(放着不动）
        if (!PlayerPrefs.HasKey("onlineMoney"))
        {
            PlayerPrefs.SetInt("onlineMoney", 0);
        }
        online_money = PlayerPrefs.GetInt("onlineMoney");
        money_amount = PlayerPrefs.GetInt("money");

        

        // GetInt and GetFloat return 0 for a missing key, so these start at zero before any Load
        // method has written the keys.
        key_light_amount = PlayerPrefs.GetInt("LightKey");
        key_fly_amount = PlayerPrefs.GetInt("FlyKey");
        box_amount = PlayerPrefs.GetFloat("TreasureBox");
        carIndex = PlayerPrefsX.GetBoolArray("Car");
        storeIndex = PlayerPrefsX.GetBoolArray("Store");
        houseIndex = PlayerPrefsX.GetBoolArray("House");




    }

    //返回木盒数量
    public float LoadBoxAmount()
    {
        if (!PlayerPrefs.HasKey("TreasureBox"))
        {
            PlayerPrefs.SetFloat("TreasureBox", 0f);
        }
        return PlayerPrefs.GetFloat("TreasureBox");
    }

    //加载飞行钥匙数量
    public int LoadFlyKeyAmount()
    {
        if (!PlayerPrefs.HasKey("FlyKey"))
        {
            PlayerPrefs.SetInt("FlyKey", 0);
        }

        return PlayerPrefs.GetInt("FlyKey");
    }
    //加载灯光关卡钥匙数量
    public int LoadLightKeyAmount()
    {
        if (!PlayerPrefs.HasKey("LightKey"))
        {
            PlayerPrefs.SetInt("LightKey", 0);
        }
        return PlayerPrefs.GetInt("LightKey");
    }

    //胜利保存钥匙木盒数量
    public void SaveSuccessAmount()
    {
        PlayerPrefs.SetFloat("TreasureBox", box_amount);

        //使获取时循环获取0-1
        key_fly_amount = key_fly_amount + 1 > 1 ? 0 : 1;

        // The line above toggles the fly key count between 0 and 1 before it is saved: 0 becomes
        // 1, and 1 or more becomes 0.
        PlayerPrefs.SetInt("FlyKey", key_fly_amount);
        PlayerPrefs.SetInt("LightKey", key_light_amount);
    }

    //保存汽车
    public void SaveCarAmount()
    {
        //汽车第一次拥有时发送
        PlatformHelper.GetSdk().SendEvent(SdkManager.OC);         

        PlayerPrefsX.SetBoolArray("Car", carIndex);
        PlayerPrefsX.SetBoolArray("Store", storeIndex);
        //存储StSprite
        PlayerPrefsX.SetIntArray("StSprite", StoreList);

    }

    //钱币事件
    public void ChangeMoneyAmont(int _amount)
    {
        // Negative amounts subtract; the new total is saved at once.
        money_amount += _amount;
        PlayerPrefs.SetInt("money", money_amount);
    }
    //设置List对象
    public void SetList()
    {
        PlayerPrefsX.SetIntArray("StSprite", StoreList);
    }
    //随机设置房产卡和载具卡的Sprite组合
    IEnumerator SetSprite()
    {
        for (int i = 0; i < 24; i++)
        {
            // Random.Range with int arguments excludes 24, so temp is 0 to 23. It is stored plus
            // one because StoreList starts as all zeros, so a drawn 0 never matches an empty slot.
            int temp = UnityEngine.Random.Range(0, 24);
            //索引加一，巧妙解决初始化为零

            if (!StoreList.Contains(temp + 1))
            {
                //索引是从零开始的
                StoreList[i] = temp + 1;
            }
            else
            {
                // A duplicate waits one frame and retries the same slot, so filling all 24 slots
                // can take many frames.
                yield return null;
                i--;
            }

        }

        //这个时候这个索引+1是其在SpiteList的绝对下标（23->0:0->23)
        for (int i = 0; i < 24; i++)
        {
            // Shifts the 1..24 permutation back to 0..23, so each value becomes a direct index
            // into RewardsManager.SpriteList.
            StoreList[i]--;
        }
        //将StoreList值存储
        SetList();
    }

    #region 离线收益
    //获取离线钱数
    public void OnlineTime()
    {
        //当买了或卖了房产时更新时间，并以分钟为单位值计算
        curMinute = DateTime.Now.Minute;
        curHour = DateTime.Now.Hour;

        alterTime = 1;
        // The amount depends only on which houses are owned: house i adds (i + 1) * 10 per call,
        // so owning houses 0 and 2 adds 10 + 30 = 40.
        for (int i = 0; i < houseIndex.Length; i++)
        {
            if (houseIndex[i])
            {
                online_money += (i + 1) * alterTime * 10;

            }
        }


        // The start time moves to now; the sum above does not read the minute or hour values.
        startMinute = curMinute;
        startHour = curHour;

        PlayerPrefs.SetInt("onlineMoney", online_money);
    }
    public void ReceiveOnline()
    {
        online_money = 0;
        PlayerPrefs.SetInt("onlineMoney", 0);
    }

    //循环刷新
    IEnumerator WaitReFresh()
    {
        // Each run starts a fresh copy of this coroutine at its end, giving one OnlineTime call
        // every 60 seconds for as long as this object lives.
        yield return new WaitForSeconds(60);
        OnlineTime();
        // Only a House_Panel already on the UI stack is refreshed.
        if (Singleton<UIManager>.Instance.Check(UIType.House_Panel))
        {
            //刷新在线钱数
            Singleton<UIManager>.Instance.GetPanelByType(UIType.House_Panel).uiBase.GetComponent<House_Panel>().SetOnLineMoney();
        }
        //循环启用
        StartCoroutine(WaitReFresh());

    }
    #endregion
}
