/*
 * Opens or closes a cabin by dragging, tweening its local rotation between two poses over 0.75
 * seconds. It then drives the level's hints and text through fingerList and Level09_Panel. Start
 * needs objects tagged 3Dcanvas and mainPanel. Other code reads isOpen; box_1 ignores clicks while
 * it is false.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class cabin : MonoBehaviour {
    public bool canClock;
    public bool isOpen;
    private fingerList fingerlist;
    private Level09_Panel level09_Panel;

    private void Awake()
    {
    }
    private void Start()
    {
        fingerlist = GameObject.FindGameObjectWithTag("3Dcanvas").GetComponent<fingerList>();
        level09_Panel = GameObject.FindGameObjectWithTag("mainPanel").GetComponent<Level09_Panel>();
    }



    private void OnMouseDrag()
    {
        // canClock is cleared on each accepted drag, so later drags are ignored until something
        // sets it true again.
        if (!canClock)
        {
            return;
        }


        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        canClock = false;
        // StartCoroutine runs the coroutine up to its first yield before isOpen flips below, so
        // WaitCabin sees the state from before this drag.
        StartCoroutine(WaitCabin());
        isOpen = !isOpen;
    }

    IEnumerator WaitCabin()
    {
        if (!isOpen)
        {

           transform.DOLocalRotate(new Vector3(0, -90, 90), 0.75f);
            fingerlist.CloseThis();
            yield return new WaitForSeconds(0.75f);
            // ShowCase is sent to the parent only while the panel's third child is active.
            if (level09_Panel.transform.GetChild(2).gameObject.activeInHierarchy)
            {
                transform.parent.SendMessage("ShowCase");
            }
            fingerlist.ShowNext();


            

        }
        else
        {
            level09_Panel.CloseText(1);
            transform.DOLocalRotate(new Vector3(-90, -90, 90), 0.75f);
            fingerlist.CloseThis();
            yield return new WaitForSeconds(0.75f);
            // If the game has not been won, the camera moves to a fixed view and text 2 is shown.
            // If it has been won, particles play instead.
            if (!Singleton<GameManager>.Instance.success)
            {
                Camera.main.transform.DOLocalMove(new Vector3(1.432f, 1.033f, 0.124f), 0.5f);
                yield return new WaitForSeconds(0.5f);
                fingerlist.ShowNext();
                level09_Panel.ShowText(2);

            }else
            {
                GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
            }
        }

    }





}
