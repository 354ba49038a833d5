/*
 * Lets the player drag the box onto a free cabinPoint trigger and reports it to the parent's
 * caseList as 2 once it rests away from its start. While held, the box follows the cursor.
 * Triggers set go_position, and on release Update snaps the box to go_position. Start needs an
 * object tagged 3Dcanvas with a fingerList, whose hint is closed when a drag begins.
 */
using UnityEngine;
using DG.Tweening;
public class box_2 : MonoBehaviour {

    public Vector3 go_position;
    private Vector3 start_position;
    private bool isClock;
    private fingerList fingerlist;

 private void Awake()
    {
        // Both positions start equal, so the check in Update stays false until a point has been
        // entered.
        go_position = transform.position;
        start_position = transform.position;
    }

 private void Start()
    {
        fingerlist = GameObject.FindGameObjectWithTag("3Dcanvas").GetComponent<fingerList>();
    }



    private void Update()
    {
        if (isClock)
        {
            // Depth measured along the camera's forward axis keeps the box at its current distance
            // from the view plane while it follows the cursor.
            float dis = Vector3.Dot(transform.position - Camera.main.transform.position, Camera.main.transform.forward);
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, dis));
            
        }
        else
        {
            transform.position = go_position;
        }
        // Disabling this component stops Update, so the report is sent once and the box then stays
        // at its last position.
        if (!isClock && transform.position!=start_position&&transform.GetComponent<box_2>().enabled)
        {
            transform.parent.GetComponent<caseList>().Add(2);
            transform.GetComponent<box_2>().enabled = false;
        }
    }


    private void OnMouseDrag()
    {
        if (isClock)
        {
            return;
        }
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        isClock = true;
        fingerlist.CloseThis();

    }

    private void OnMouseUp()
    {
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.quxiao);
        isClock = false;
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag!="LevelModel")
        {
            return;
        }
        // A point is taken only while the box is being held and no cabin stands on it.
        if (!other.GetComponent<cabinPoint>().hasCabin&&isClock)
        {
            go_position = other.transform.position;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag != "LevelModel")
        {
            return;
        }
        // Leaving a point sends the box back to its start, whether dragged or released.
        go_position = start_position;
    }
}
