/*
 * Drives the level 1 ticket machine through its stages: start, place selection, ticket count, a
 * check against the dialog's request, card payment and ticket issue. Click_Start and
 * Enter_KeyButton step through the machine's child screens and move the camera by SendMessage. The
 * second Enter press runs Check_Select, which compares the chosen place and count with the
 * dialog's b and a. On success the pay screen appears, and Credit_CardButton opens Level01_Panel,
 * whose PayAfter calls PaySuccess to show the ticket. On failure the dialog reopens with an error
 * line and Level_01_mainPeople.GetTicket is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level01_computer_Panel : MonoBehaviour
{
    public GameObject _camera;
  
    public GameObject _entry_key;
    public GameObject ticket;

    public Transform people;
    private Vector3 ticketPoint;
    private Transform canvas;

    private bool canEnter = false;

    private bool getTicket = false;

    //UI
    private Text count;

    private Level01_dialog_Panel dialog_panel;
    private Level01_Panel level01_Panel;

    private void Awake()
    {
        // Child 4 is the count screen, and its child 2 text holds the chosen ticket count; the
        // dialog is the first sibling.
        count = transform.GetChild(4).transform.GetChild(2).GetComponent<Text>();
        dialog_panel = transform.parent.GetChild(0).GetComponent<Level01_dialog_Panel>();
        // Found by the "3Dcanvas" tag; its children 0 to 3 are switched alongside the machine's
        // stages.
        canvas = GameObject.FindGameObjectWithTag("3Dcanvas").transform;

        ticketPoint = ticket.transform.position;
    }
    private void OnEnable()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        canvas.GetChild(0).gameObject.SetActive(true);
    }
    void Update()
    {
        
    }

    public void Click_Start()
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        transform.GetChild(0).gameObject.SetActive(false);
        canvas.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        // Move_Camera on the camera object receives 2 here and 1 after the check.
        _camera.SendMessage("Move_Camera", 2);
    }

    public void Enter_KeyButton()
    {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        _entry_key.GetComponent<Animator>().SetTrigger("enter");
        // Enter works in two steps: the first press swaps the place screens (1, 2) for the count
        // screen (4), and the next press hides it and the dialog and starts the check.
        if (!transform.GetChild(4).gameObject.activeInHierarchy)
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(4).gameObject.SetActive(true);
            canvas.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(4).gameObject.SetActive(false);
            transform.parent.GetChild(0).gameObject.SetActive(false);

            StartCoroutine(Check_Select());
        }
    }


    public void AddCount() {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        // The count lives only in the label text and is parsed on each press; stopping at 5 here
        // and at 0 in ReduceCount keeps it within 0 to 5.
        if (int.Parse(count.text) != 5)
        {
            count.text = (int.Parse(count.text) + 1).ToString();
        }
    }
    public void ReduceCount() {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.quxiao);
        if (int.Parse(count.text) != 0)
        {
            count.text = (int.Parse(count.text) - 1).ToString();
        }
    }
    
    public void Check_Success() {

        // item on Level_01_mainPeople selects which child person plays the nod trigger.
        people.GetChild(people.GetComponent<Level_01_mainPeople>().item).GetComponent<Animator>().SetTrigger("nod");
        transform.GetChild(5).gameObject.SetActive(true);
        canvas.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(6).gameObject.SetActive(true);
    }
    public void Check_Fail() {
        transform.parent.GetChild(0).gameObject.SetActive(true);
        // The dialog is shown again with its children 2 and 3 (count and place) hidden, leaving
        // the error text in child 1.
        transform.parent.GetChild(0).GetChild(2).gameObject.SetActive(false);
        transform.parent.GetChild(0).GetChild(3).gameObject.SetActive(false);
        people.GetComponent<Level_01_mainPeople>().GetTicket();
    }

    public void Credit_CardButton() {
        AudioManager.Instance.PlayMusic(AudioManager.ClipType.queren);
        // level01_Panel is refreshed only when UIManager reports the Level01_Panel UI; otherwise
        // the one found earlier is used.
        if (UIManager.Instance.Check(UIType.Level01_Panel))
        {
            level01_Panel = GameObject.FindGameObjectWithTag("mainPanel").GetComponent<Level01_Panel>();
        }
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(6).gameObject.SetActive(false);
        canvas.GetChild(2).gameObject.SetActive(false);
        level01_Panel.transform.GetChild(0).gameObject.SetActive(true);
    }
    IEnumerator Check_Select()
    {
        yield return new WaitForSeconds(0.25f);
        _camera.SendMessage("Move_Camera", 1);
        yield return new WaitForSeconds(0.25f);
        // Place indices are child indices and child 0 is the tick image, so places count from 1;
        // e.g. b 2 matches index 3.
        if (dialog_panel.b == Level01_select_place.index - 1)
        {
            if (dialog_panel.a == int.Parse(count.text))
            {
                Check_Success();
            }
            else
            {
                // A count mismatch is reported only after the place has matched.
                dialog_panel.transform.GetChild(1).GetComponent<Text>().text = "机票数量错误";
                Check_Fail();
            }
        }
        else
        {
            dialog_panel.transform.GetChild(1).GetComponent<Text>().text = "目的地错误";
            Check_Fail();
        }
    }

    public void PaySuccess()
    {
        // Swaps the pay screen (6) for the ticket screen (7) and shows the ticket.
        transform.GetChild(6).gameObject.SetActive(false);
        transform.GetChild(7).gameObject.SetActive(true);
        canvas.GetChild(3).gameObject.SetActive(true);
        ticket.SetActive(true);
    }

}
