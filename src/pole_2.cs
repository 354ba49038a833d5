/*
 * A UI lever that tilts the level10 camera. A press on the handle arms dragging, and drags move
 * the handle vertically. Every frame the handle is clamped between two end markers. Near the top
 * marker the camera pitches to 15 degrees through Revolve, and near the bottom it levels out
 * through UnRevolve. HasCollide disables the lever and glides the handle home.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class pole_2 : MonoBehaviour, IDragHandler ,IEventSystemHandler
{
    
    private RectTransform pole_rect;
    private Vector3 pole_position;
    private RectTransform point1;
    private RectTransform point2;
    private Level10_Panel panel;
    private Camera _camera;
    public level10_targetCamera target_cam;
    public float rangeY;

    private bool click_pole;
    private bool can_pole = true;
    private void Awake ()
    {
        Init ();
    }

    private void Init ()
    {
        pole_rect = transform.GetChild (0).GetComponent<RectTransform> ();
        pole_position = pole_rect.position;
        panel = transform.parent.GetComponent<Level10_Panel> ();
        point1 = transform.GetChild (1).GetComponent<RectTransform> ();
        point2 = transform.GetChild (2).GetComponent<RectTransform> ();
        _camera = GameObject.Find ("Camera").GetComponent<Camera> ();
        // Overwrites any inspector value with the object named camera.
        target_cam = GameObject.Find ("camera").GetComponent<level10_targetCamera> ();
        UIEventListener.Get (pole_rect.gameObject).onDown = ClickDownPole;
    }

    private void Update ()
    {
        DragRangeLimit ();


    }
    public void ClickDownPole(GameObject obj)
    {
        if (!can_pole)
            return;
        click_pole = true;
    }

   
    private void DragRangeLimit()
    {
        // point2 is the lower bound and point1 the upper bound.
        rangeY = Mathf.Clamp (pole_rect.position.y, point2.position.y, point1.position.y);
        pole_rect.position = new Vector3 (pole_rect.position.x, rangeY, 0f);
        // Gated by can_pole, so a disabled lever cannot tilt the camera again.
        if (Vector3.Distance (pole_rect.position, point1.position) < 0.2f && can_pole)
        {
            target_cam.Revolve ();
            return;
        }

        if (Vector3.Distance (pole_rect.position, point2.position) < 0.15f)
        {
            target_cam.UnRevolve ();
        }
    }
    public void OnDrag (PointerEventData eventData)
    {
        // Needs the panel's click_frame, a press on the handle and an enabled lever; only the
        // pointer's y is used.
        if (panel.click_frame == false || click_pole == false || can_pole == false) return;
        Vector3 worldPoint;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(pole_rect, eventData.position, eventData.enterEventCamera, out worldPoint);
        pole_rect.position = new Vector3(pole_rect.position.x, worldPoint.y, 0);
        panel.finger02.SetActive(false);
    }

    public void  HasCollide()
    {
        // Blocks future presses, drags and top-end tilts.
        can_pole = false;
        pole_rect.DOMove (pole_position, 1.5f);
    }

}
