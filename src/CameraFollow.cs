/*
 * Pans the camera with single-finger drags that are not over UI. Each frame the touch delta is
 * added as an x and z offset, and the target is clamped to x in [-8, 20] and z in [-25, 10]. A
 * 0.75-second DOTween move then starts toward that target.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraFollow : MonoBehaviour {
    private float x;
    private float y;
    private float speed = 10;
    private void Update() {


        if (Input.touchCount == 1) {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
                print("点到UI上");
                return;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {


                x += Input.GetTouch(0).deltaPosition.x;
                y += Input.GetTouch(0).deltaPosition.y;
            }
        }



        Vector3 vertor = transform.position + new Vector3(x, 0, y);
        vertor.x = Mathf.Clamp(vertor.x, -8, 20);
        vertor.z = Mathf.Clamp(vertor.z, -25, 10);

        transform.DOMove(vertor, 0.75f);

        x = 0;
        y = 0;
    }
}
