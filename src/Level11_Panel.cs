/*
 * Fills two battery indicators and ends the level when both are full, or shows a failure reason
 * and then the fail panel. BlueFlash and YellowFlash both start in Awake. Each blinks its first
 * segment until other code sets isBlueAdd or isYellowAdd, then lights four segments and sets
 * BlueFinish or YellowFinish. Update waits for both finish flags.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level11_Panel : UIBase
{
    private Transform battery;
    private Sprite segmentSprite;
    public bool isBlueAdd;
    public bool isYellowAdd;
    public bool BlueFinish;
    public bool YellowFinish;
    private Text reason;
    private bool isFail;
    private void Awake()
    {
        battery = transform.GetChild(0);
        // Sprite taken from the fourth blue segment; all segments of both batteries switch to it
        // once they are lit.
        segmentSprite = battery.GetChild(0).GetChild(3).GetComponent<Image>().sprite;
        reason = transform.GetChild(2).GetComponent<Text>();
        StartCoroutine(BlueFlash());
        StartCoroutine(YellowFlash());
    }

    private void Update()
    {
        // Setting GameManager.success makes this fire once, and not at all if success was already
        // true.
        if (BlueFinish && YellowFinish && Singleton<GameManager>.Instance.success == false)
        {
            Singleton<GameManager>.Instance.success = true;
            GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
        }
    }

    IEnumerator BlueFlash()
    {
        GameObject obj = battery.GetChild(0).GetChild(0).gameObject;
        while (isBlueAdd==false)
        {
            obj.SetActive(!obj.activeInHierarchy);
            yield return new WaitForSeconds(0.75f);
        }

        // One segment lights every 0.75 s, so BlueFinish comes 3.75 s after the blink loop exits.
        // The loop itself can lag the flag by up to 0.75 s.
        for (int i=0;i<4;i++)
        {
            battery.GetChild(0).GetChild(i).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.75f);
        }

        for (int i = 0; i < 4; i++)
        {
            battery.GetChild(0).GetChild(i).GetComponent<Image>().sprite = segmentSprite;
        }
        
        yield return new WaitForSeconds(0.75f);
        BlueFinish = true;
    }

    IEnumerator YellowFlash()
    {
        GameObject obj = battery.GetChild(1).GetChild(0).gameObject;
        while (isYellowAdd == false)
        {
            obj.SetActive(!obj.activeInHierarchy);
            yield return new WaitForSeconds(0.75f);
        }

        // Same timing as the blue fill.
        for (int i = 0; i < 4; i++)
        {
            battery.GetChild(1).GetChild(i).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.75f);
        }

        for (int i = 0; i < 4; i++)
        {
            battery.GetChild(1).GetChild(i).GetComponent<Image>().sprite = segmentSprite;
        }

        yield return new WaitForSeconds(0.75f);
        YellowFinish = true;
    }

    /// <summary>
    /// Only the first reason is shown; later calls return at once.
    /// </summary>
    public void FailReason(string _reason)
    {
        if (isFail)
        {
            return;
        }
        isFail = true;
        reason.text = _reason;
        StartCoroutine(FailReason());
    }

    IEnumerator FailReason()
    {
        // Grows the text to full scale over 0.75 s; the fail panel opens 2 s after this starts.
        reason.transform.DOScale(Vector3.one,0.75f);
        yield return new WaitForSeconds(2f);
        Singleton<UIManager>.Instance.CreateUI(UIType.Fail_Panel);
    }

}
