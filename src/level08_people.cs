/*
 * A person for the seating level, configured when enabled. It sits, becomes a trigger with a
 * gravity-free Rigidbody so trigger events fire, takes an unused start point a from level08_point,
 * and gets a target seat b. Dragging lifts the person onto a horizontal plane and shows the target
 * on Level08_Panel. Releasing closes the panel and sets the person down at sitPosition, which a
 * free seat's trigger may have changed.
 */
using UnityEngine;

public class level08_people : MonoBehaviour {

public int a;
public int b;
public bool isClock;
private Animator  anim;
private  level08_point _point;
private Vector3 sitPosition;
private Level08_Panel panel;

    private void OnEnable()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("sit",true);
        GetComponent<BoxCollider>().isTrigger = true;
        gameObject.AddComponent<Rigidbody>().useGravity=false;
        _point = GameObject.Find("pointlist").GetComponent<level08_point>();
        // Random.Range over ints gives 0 to 8, so the loop ends only while fewer than nine start
        // points are taken.
        do
        {
            a = Random.Range(0, 9);
          
        }
        while (_point.peopleStartList.Contains(a));
        _point.peopleStartList.Add(a);
        transform.position = _point.pointList[a].transform.position;
        sitPosition = transform.position;
         b = _point.RandomPoint(a);
    }

    public void Update()
    {
        if (isClock)
        {
          
            transform.position =GetPoint();
        }
        else
        {
            transform.position = sitPosition;
        }

    }

    public  Vector3 GetPoint()
    {
        float dis = (Camera.main.transform.position - transform.position).magnitude;


        Vector3 screenpoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dis);


        Vector3 rayPoint = Camera.main.ScreenToWorldPoint(screenpoint);

        Vector3 direction = Camera.main.transform.forward;

        // Slides the cursor point along the camera's forward axis until it reaches height 0.5. For
        // example, rayPoint.y 2 and direction.y -0.5 give offset 3 and a final y of 0.5.
        float offset = (0.5f-rayPoint.y) / direction.y;

        rayPoint = rayPoint + direction * offset;
        return rayPoint;

    }

    private void OnMouseDrag()
    { 
        if (Singleton<GameManager>.Instance.success)
        {
            return;
        }
        if (isClock)
            return;

        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        isClock = true;
        anim.SetBool("sit",false);
        if (panel==null)
        {
            panel=Singleton<UIManager>.Instance.GetPanelByType(UIType.Level08_Panel).uiBase.GetComponent<Level08_Panel>();
        }
        // The label is a number from 4 to 6 followed by a letter A to C. For example, b=7 gives
        // 7/3+4=6 and 7%3+65=66, or "6B".
        panel.text.text = (b / 3 + 4).ToString() + ((char)((b % 3) + 65)).ToString();
        panel.ReActive();

    }

    private void OnMouseUp()
    {
       
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.quxiao);
        isClock = false;
   
        // The panel is fetched in OnMouseDrag; without a drag there is none to close.
        if (panel != null)
            panel.DestroyThis();
        anim.SetBool("sit", true);
        transform.position = sitPosition;
    }


    private void OnTriggerEnter(Collider other)
    {
        seat _seat = other.GetComponent<seat>();
        // The tag is tested first, so _seat is dereferenced only for LevelModel colliders.
        if (other.tag=="LevelModel"&&!_seat.hasPeople)
        {
            // The seat's index picks the matching child of pointlist, so seats and points share
            // numbering.
            sitPosition = _point.transform.GetChild(_seat.index).position;
        }
    }


}
