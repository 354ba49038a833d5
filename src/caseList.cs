/*
 * Counts items put into two boxes and unlocks the matching cabin when a box is full. The fourth
 * index-1 add unlocks child 0, advances the finger hint and swaps panel text 0 for 1. The third
 * index-2 add unlocks child 1 and sets the game's success flag.
 */
using UnityEngine;

public class caseList : MonoBehaviour
{
    public int box1;
    public int box2;

    private fingerList fingerlist;
    private Level09_Panel level09_Panel;
    private void Start ()
    {
        // Add uses this lookup, so it must not run before Start.
        fingerlist = GameObject.FindGameObjectWithTag ("3Dcanvas").GetComponent<fingerList> ();

        level09_Panel = Singleton<UIManager>.Instance.GetPanelByType (UIType.Level09_Panel).uiBase.
            GetComponent<Level09_Panel>();

    }


    public void Add(int index)
    {
        
        if (index == 1)
        {
            box1++;

            fingerlist.CloseThis();
            // Equality fires only on the exact count, so later adds change nothing more.
            if (box1 == 4)
            {
                transform.GetChild (0).GetComponent<cabin> ().canClock = true;
                fingerlist.ShowNext();
                level09_Panel.CloseText (0);
                level09_Panel.ShowText (1);
            }
        }
        else if (index == 2)
        {
            box2++;
            if (box2 == 3)
            {
                transform.GetChild (1).GetComponent<cabin> ().canClock = true;
                fingerlist.ShowNext();
                Singleton<GameManager>.Instance.success = true;
                level09_Panel.CloseText (2);
                level09_Panel.ShowText (1);
            }
        }
    }

    public void ShowCase()
    {
        for(int i=6;i<9;i++){
            transform.GetChild (i).gameObject.SetActive (true);
        }
    }
}
