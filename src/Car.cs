/*
 * Drives an unlocked car in a loop around the four points of the "movePoint" PointList. Start
 * picks a random speed and a random starting corner, then places and turns the car there. MovePlus
 * steps toward the next corner by speed units per frame and then raises isArrival. Update sees the
 * flag, clears it and starts the next leg. Locked cars keep their place and never move.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
public class Car : MonoBehaviour {
    public bool isUnLock;//是否解锁
    private PointList _point;//用于记录移动点
    public Vector3 nextPoint;
    public int index;
    private float speed;
    public bool isArrival;

    private void Start() {
        speed = Random.Range(0.01f, 0.1f);
        if (!isUnLock) {
            return;
        }

        _point = GameObject.Find("movePoint").GetComponent<PointList>();
        index = Random.Range(0, 4);
        transform.position = new Vector3(_point.moveList[index].x, transform.position.y, _point.moveList[index].z);
        transform.eulerAngles = new Vector3(-90, 0, ChangeRotate(index));
        StartCoroutine(MovePlus());
    }

    public void Update() {
        if (isArrival) {
            isArrival = false;
            StartCoroutine(MovePlus());
        }
    }

    //进行次计算更改车的方向
    public float ChangeRotate(int _index) {
        // Indexes outside 0 to 3 fall through the switch and keep the angle at 0.
        float angle = 0;
        switch (_index) {
            case 0:
                angle = -180;
                break;
            case 1:
                angle = 90;
                break;
            case 2:
                angle = 0;
                break;
            case 3:
                angle = -90;
                break;
        }
        return angle;
    }




    private IEnumerator MovePlus() {
        // The index wraps from 3 to 0, so a car that starts at corner 2 heads to 3, then 0, then
        // 1.
        index = index == 3 ? 0 : index + 1;
        nextPoint = _point.moveList[index];
        while (Vector3.Distance(transform.localPosition, nextPoint) > 2f) {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(nextPoint.x, transform.position.y, nextPoint.z), speed);
            yield return null;
        }
        isArrival = true;
        // Each arrival turns the car a further -90 degrees on z over half a second while the next
        // leg already runs.
        transform.DORotate(transform.eulerAngles + new Vector3(0, 0, -90), 0.5f);

    }


}
