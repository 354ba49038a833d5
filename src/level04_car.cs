/*
 * Runs the shuttle-bus trips of the fourth level. It uses five waypoints read from children 1–5
 * and a body at child 0 with door, right side and back parts. Init parks the bus, drives it in,
 * opens the door and lets the panel accept touches. Each boarder makes the body bulge through
 * AddPeople. Once every boarder has checked in through AddCount, MoveToPlane drives to the plane,
 * lets passengers walk off, leaves, and then ends the level or starts another trip. Explode is the
 * overload path: it blows nearby bodies apart and opens the fail panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class level04_car : MonoBehaviour {
    Vector3[] CarPoint = new Vector3[5];
    public Transform explodePoint;
    Transform car;
    Transform car_door;
    Transform car_right;
    Transform car_behind;

    Vector3 door_position;
    Vector3 right_position;
    Vector3 behind_position;

    Level04_Panel panel;
    public bool isExplode;

    level04_peopleList peopleList;

    public bool canClose;

    public int peopleCount;
    private void Awake()
    {
        for (int i = 0; i < 5; i++)
        {
            // CarPoint[0] is the parking spot, 1 the stop, 2 the plane side, and 3 and 4 the exit
            // path.
            CarPoint[i] = transform.GetChild(i + 1).position;
        }
        car = transform.GetChild(0);
        car_door = car.GetChild(0);
        car_right = car.GetChild(1);
        car_behind = car.GetChild(2);
        door_position = car_door.localPosition;
        peopleList = GameObject.Find("people").GetComponent<level04_peopleList>();
        Init();
    }
    void Init()
    {
        // Resets the shared boarder count for the new trip.
        peopleList.carPeople = 0;
        // Each trip counts its own boarders before the door may close.
        peopleCount = 0;
        canClose = false;
        car.position = CarPoint[0];
        car.eulerAngles = Vector3.zero;
        StartCoroutine(MoveToStart());
    }
    IEnumerator MoveToStart()
    {
        car.DOLocalMove(CarPoint[1], 1);
        yield return new WaitForSeconds(1);
        OpenDoor();
        if (panel == null)
        {
            panel = Singleton<UIManager>.Instance.GetPanelByType(UIType.Level04_Panel).uiBase.GetComponent<Level04_Panel>();
        }
        panel.canTouch = true;
        // Saved after the bus arrives so Rebuild can undo the bulge from AddPeople.
        right_position = car_right.localPosition;
        behind_position = car_behind.localPosition;
      

    }
    /// <summary>
    /// 一上车往后移动
    /// </summary>
    public void AddPeople()
    {
        // Every boarder widens the right side by 0.025 units on -x and the back by 0.025 on -z.
        car_right.position += new Vector3(-0.025f, 0, 0);
        car_behind.position += new Vector3(0, 0, -0.025f);
    }


    public void Explode()
    {
        isExplode = true;
        // Everything within 3 units is caught. "Respawn"-tagged objects get a body first, and any
        // walker has its NavMeshAgent turned off so physics can throw it.
        Collider[] colliders = Physics.OverlapSphere(transform.position, 3);
        foreach (var item in colliders)
        {
            if(item.tag == "Respawn")
            {
                item.gameObject.AddComponent<Rigidbody>();
            }
            if (item.GetComponent<Rigidbody>())
            {
                print("炸了");
                item.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                if (item.GetComponent<UnityEngine.AI.NavMeshAgent>())
                {
                    item.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                }
                item.GetComponent<Rigidbody>().AddExplosionForce(1000, explodePoint.position, 100); 
            }
        }
        StartCoroutine(WaitExplode());
        print("爆炸");
    }
    public void Rebuild()
    {
        car_right.localPosition = right_position;
        car_behind.localPosition = behind_position;
        StartCoroutine(MoveToPlane());
    }
    public void AddCount()
    {
        peopleCount++;
        // The door may close only when as many people have finished walking in as have crossed the
        // trigger.
        if (peopleList.carPeople == peopleCount)
        {
            canClose = true;
        }
    }


    public void CloseDoor()
    {
        // Closing slides the door to local z -1.17 at full height. OpenDoor slides it to -0.021
        // and flattens its y scale to 0.
        car_door.DOLocalMove(new Vector3(car_door.localPosition.x, car_door.localPosition.y, -1.17f), 0.5f);
        car_door.DOScale(new Vector3(1, 1, 1), 0.5f);
    }
    public void OpenDoor()
    {
        car_door.DOLocalMove(new Vector3(car_door.localPosition.x, car_door.localPosition.y, -0.021f), 0.5f);
        car_door.DOScale(new Vector3(1, 0, 1), 0.5f);
        print(1);
    }
    IEnumerator MoveToPlane()
    {
        yield return new WaitForSeconds(2.5f);
        // Polls every 0.5 s after a 2.5 s head start until all boarders have checked in.
        while(!canClose)
        {
            yield return new WaitForSeconds(0.5f);
        }
        CloseDoor();
        yield return new WaitForSeconds(0.75f);
        car.DOMove(CarPoint[2], 1).onStepComplete = OpenDoor;
        yield return new WaitForSeconds(1.75f);
        // Passengers are allowed to walk to the plane once the door opens at the plane side.
        peopleList.needMove = true;
        peopleList.canGoPlane = true;
        yield return new WaitForSeconds(3.5f);
        CloseDoor();
        yield return new WaitForSeconds(0.75f);
        car.DOLocalMove(CarPoint[3], 1);
        // The bus turns to -90° on y while pulling away, then drives to the last point.
        car.DOLocalRotate(new Vector3(0,-90,0),2).SetEase(Ease.OutCirc);
        yield return new WaitForSeconds(1.5f);
        car.DOLocalMove(CarPoint[4], 1);
        yield return new WaitForSeconds(1);
        peopleList.needMove = false;
        peopleList.canGoPlane = false;
        // No one waiting means success. No vehicles left with people waiting means failure.
        // Otherwise another trip starts.
        if(peopleList.waitPeople <= 0)
        {
            Singleton<GameManager>.Instance.success = true;
            GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
        }
        else if(panel.CarVehicles == 0 && peopleList.waitPeople>0)
        {
            Singleton<UIManager>.Instance.CreateUI(UIType.Fail_Panel)  ;

        }
        else if (panel.CarVehicles > 0 && peopleList.waitPeople > 0)
        {
            Init();
        }

    }

    IEnumerator WaitExplode()
    {
        yield return new WaitForSeconds(1);
        Singleton<UIManager>.Instance.CreateUI(UIType.Fail_Panel);
    }
}
