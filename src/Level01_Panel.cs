/*
 * Card-payment panel where holding the card button fills a slider, and a full slider completes the
 * payment. Update swaps the wait and paying labels while the slider moves, then shows finish and
 * runs PayAfter. PayAfter hides the panel, resets the slider and tells Level01_computer_Panel that
 * payment succeeded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level01_Panel : UIBase
{
    GameObject card_button;

    Slider slider;

    GameObject wait;
    GameObject paying;
    GameObject finish;
    Level01_computer_Panel panel;
    public bool isPress=false;

    private void Awake()
    {
        Init();
    }
    void Init()
    {
        // Under child 0: 2 wait label, 3 paying label, 4 finish label, 6 slider, 7 card button.
        card_button = transform.GetChild(0).GetChild(7).gameObject;
        slider = transform.GetChild(0).GetChild(6).gameObject.GetComponent<Slider>();

        wait = transform.GetChild(0).GetChild(2).gameObject;
        paying= transform.GetChild(0).GetChild(3).gameObject;
        finish = transform.GetChild(0).GetChild(4).gameObject;

        UIEventListener.Get(card_button, false).onDown = OnDownCard;
        UIEventListener.Get(card_button, false).onUp = OnUpCard;
    }
    private void OnEnable()
    {
        // Looks up the ticket machine under the 3DCanvas object each time the panel is enabled.
        panel = GameObject.Find("3DCanvas").transform.GetChild(0).GetChild(1).GetComponent<Level01_computer_Panel>();
    }
    void Update()
    {
        if (slider.value<0.99f)
        {
            if (isPress)
            {
                // Holding fills at 1 per second, so from 0 the slider is full in about a second;
                // releasing drains at the same rate, and the Slider clamps to its own range.
                slider.value += Time.deltaTime;
                wait.SetActive(false);
                paying.SetActive(true);
            }
            else
            {
                slider.value -= Time.deltaTime;
                paying.SetActive(false);
                wait.SetActive(true);
            }          
        }
        else if (slider.value>=0.99f && transform.GetChild(0).gameObject.activeInHierarchy && !finish.activeInHierarchy)
        {
            // The finish-active check in the condition keeps PayAfter from starting again on later
            // frames while it waits.
            paying.SetActive(false);
            finish.SetActive(true);
            StartCoroutine(PayAfter());
        }
    }
    public void OnDownCard(GameObject obj)
    {
        isPress = true;
    }
    public void OnUpCard(GameObject obj)
    {
        isPress = false;
    }
    IEnumerator PayAfter()
    {
        yield return new WaitForSeconds(1f);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
        // Resetting to 0 readies the slider for another payment.
        slider.value = 0;
        print("支付成功");
        panel.PaySuccess();
    }

}
