/*
 * Passport-check panel for level 2. StartActive randomly decides whether this passenger should
 * pass (index 0) or not (index 1) and pops the passport in. Tapping the passport closes it, sets
 * the card image on the detector and moves the detector to the world origin, then swaps the labels
 * and 3D canvas screens. The pass and no-pass buttons set select to whether the choice matched
 * index. GiveSelect then hands index and select to level02_main_people, closes the panel and sends
 * the detector back to where it started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level02_Panel : UIBase
{
    //护照
    private GameObject _passport;
    
    //通过按钮
    private GameObject pass;

    //未通过按钮
    private GameObject nopass;

    //机器
    private GameObject detect;

    //本次状态
    public int index;
    /// <summary>
    /// Whether the last decision matched index.
    /// </summary>
    public bool select;

    //label
    public GameObject label1;
    public GameObject label2;
    public GameObject label3;
    private Vector3 detect_position;

    private void Awake()
    {
        // The detector and its starting position are looked up by name once, so GiveSelect's
        // return tween aims at the position found here.
        if (detect == null)
        {
            detect = GameObject.Find("detect");
            detect_position = detect.transform.position;
        }
        Init();
    }
    void Init()
    {
        _passport = transform.GetChild(0).gameObject;
        pass = transform.GetChild(3).gameObject;
        nopass = transform.GetChild(4).gameObject;

        UIEventListener.Get(_passport, true).onClick = ClosePort;
        UIEventListener.Get(pass, false).onClick = SelectPass;
        UIEventListener.Get(nopass, false).onClick = SelectNoPass;

        label1=transform.GetChild(1).GetChild(0).gameObject;
        label2 = transform.GetChild(1).GetChild(1).gameObject;
        label3 = transform.GetChild(1).GetChild(2).gameObject;
    }
    public void StartActive()
    {
        print("刷新一次啊");
        label1.SetActive(true);
        index = Random.Range(0, 2);
        // Scales the passport from zero to one over half a second.
        transform.GetChild(0).localScale = Vector3.zero;
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).DOScale(Vector3.one, 0.5f);
        transform.GetChild(1).gameObject.SetActive(true);
        
    }
    public void ClosePort(GameObject obj)
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);

        _passport.SetActive(false);
        detect.transform.GetChild(2).GetComponent<card>().SetImage();
        StartCoroutine(OpenDetect(detect));
    }

    IEnumerator OpenDetect(GameObject obj) {
        // Moves 3 units per second toward the origin until within 0.02, then label1 gives way to
        // label2.
        while (Vector3.Distance(obj.transform.position, Vector3.zero) > 0.02f)
        {
            
            obj.transform.position = Vector3.MoveTowards(obj.transform.position, Vector3.zero, 3 * Time.deltaTime); ;
            yield return null;
        }
        label1.SetActive(false);
        label2.SetActive(true);
        // 3Dcanvas child 0 is hidden and child 1 shown once the detector has arrived.
        GameObject.FindGameObjectWithTag("3Dcanvas").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("3Dcanvas").transform.GetChild(1).gameObject.SetActive(true);
    }
    public void SelectPass(GameObject obj)
    {
        // index 0 means passing is correct; e.g. index 1 with Pass gives select false.
        if (index == 0)
        {
            select = true;
        }
        else
        {
            select = false;
        }
        GiveSelect();
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
    }
    public void SelectNoPass(GameObject obj)
    {
        if (index == 1)
        {
            select = true;
        }
        else {
            select = false;
        }
        GiveSelect();
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
    }
    /// <summary>
    /// 向人发送这次的选择
    /// </summary>
    public void GiveSelect()
    {
        // The receiver is the parent of the object tagged "Player".
        GameObject.FindGameObjectWithTag("Player")
            .transform.parent.GetComponent<level02_main_people>().SelectAfter(index,select);
        CloseThis(this.gameObject);
        label3.SetActive(false);
        pass.SetActive(false);
        nopass.SetActive(false);
        // Returns the detector over 1 second to the position cached in Awake.
        detect.transform.DOMove(detect_position, 1);
    }

}
