/*
 * Touch handling for the level 4 vehicles. A single touch while canTouch is set starts the
 * passengers moving, and lifting the touch stops them. If the car then holds passengers and has
 * not exploded, one of three vehicles is spent: an icon is hidden, the "(n/3)" counter updates,
 * and the car is rebuilt while it holds fewer than 17 people.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level04_Panel : UIBase
{
    level04_peopleList people;
    level04_car car;

    public int CarVehicles = 3;
    private Text count;
    public bool canTouch=false;

    private void Awake()
    {
        Init();
    }
    private void Init()
    {
        people = GameObject.Find("people").GetComponent<level04_peopleList>();
        car= GameObject.Find("Car").GetComponent<level04_car>();
        count = transform.GetChild(2).GetComponent<Text>();
    }

    void Update()
    {
        // Frames with no touch or more than one touch are ignored.
        if (Input.touchCount != 1)
            return;
        if (canTouch) { 
        Tap();}
        if (Input.GetTouch(0).phase == TouchPhase.Ended && canTouch && people.needMove) {       
            NoTap();
        }
    }
    /// <summary>
    /// 按下移动 不移动顺序会乱 需要保持乘客不动
    /// </summary>
    public void Tap() {
        if (!people.needMove)
        {
            people.needMove = true;
        }
    }
    public void NoTap() {
        if (!people.needMove) {
            return;
        }
        people.needMove = false;
        if (people.carPeople > 0 && !car.isExplode)
        {
                print("减少一个UI");
            // The pre-decrement hides icons from the last: CarVehicles 3 becomes 2 and child 2 is
            // hidden; at 0 the icon group and counter are hidden too.
            transform.GetChild(0).GetChild(--CarVehicles).gameObject.SetActive(false);
            count.text = "(" + CarVehicles.ToString() + "/3)";
            if (CarVehicles == 0)
            {
                transform.GetChild(0).gameObject.SetActive(false);
                count.gameObject.SetActive(false);
            }
            if (people.carPeople<17) {
                car.Rebuild();
            }
            // Touch input stays off until canTouch is set again.
            canTouch = false;

        }   
    }
}
