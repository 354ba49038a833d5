/*
 * A UI lever whose first child is a handle dragged vertically between its second and third
 * children. Pressing the handle enables dragging only while the panel allows it. After that,
 * OnDrag sets the handle's y from the pointer, and Update clamps it each frame. While the handle
 * is within 0.2 of the lower point, the target camera's revolve is on. Reback tweens the handle
 * back to its start over 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
public class pole  :  MonoBehaviour ,IDragHandler  { 

    private RectTransform pole_rect;
    private  Vector3 pole_position;
    private RectTransform point1;
    private  RectTransform point2;
    private Level05_Panel panel;
    private  Camera _camera; 
    level05_targetCamera target_cam;

    public float rangeY;
    private bool click_pole;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        pole_rect = transform.GetChild(0).GetComponent<RectTransform>();
        pole_position= pole_rect.position;
        panel = transform.parent.GetComponent<Level05_Panel>();
        point1 = transform.GetChild(1).GetComponent<RectTransform>();
        point2 = transform.GetChild(2).GetComponent<RectTransform>();
        _camera = GameObject.Find("Camera").GetComponent<Camera>();
        target_cam = GameObject.Find("camera").GetComponent<level05_targetCamera>();
        UIEventListener.Get(pole_rect.gameObject, false).onDown = ClickDownPole;
    }

    private  void Update()
    {
        DragRangeLimit();
    }
    public void ClickDownPole(GameObject obj)
    { 
        if (panel.can_pole)
        { 
            // Nothing here clears click_pole, so once set, later drags are accepted.
            click_pole = true;
        }

    }
    private void DragRangeLimit()
    {
        // point2 gives the lower bound and point1 the upper, so the handle cannot leave the span
        // between them.
        rangeY = Mathf.Clamp(pole_rect.position.y, point2.position.y, point1.position.y);
        // z is reset to 0 each frame along with the clamped y.
        pole_rect.position = new Vector3(pole_rect.position.x, rangeY, 0);
        if (Vector3.Distance(pole_rect.position, point2.position)<0.2f)
        { 
            target_cam.revolve = true;
        }
        else {
            target_cam.revolve = false;
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!click_pole)
        { return; }
        
        Vector3 worldPoint;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(pole_rect, eventData.position, eventData.enterEventCamera,out worldPoint);
        pole_rect.position = new Vector3(pole_rect.position.x, worldPoint.y, 0);
        // A drag hides the parent's thirteenth child.
        transform.parent.GetChild(12).gameObject.SetActive(false);


    }


    public void Reback()
    {
        pole_rect.DOMove(pole_position, 1.5f);
    }


}
