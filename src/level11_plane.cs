/*
 * Flies a plane along the path the player drew with LineSet. Once both strokes are accepted, it
 * copies its colour's points, checks that the path starts within 5 units of its spawn point, and
 * starts StartMove once. The coroutine tweens through the points in order. At the end it checks
 * that the plane is within 5 units of its target marker before flagging success on the Level11
 * panel. Hitting a LevelModel trigger reports a failure to the panel and sets Arrival, which stops
 * the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class level11_plane : MonoBehaviour 
{
    private LineSet line;
    private Level11_Panel panel;
    public int item;
    /// <summary>
    /// Set at the end of the path or on a crash; either way, Update and the move loop stop.
    /// </summary>
    public bool Arrival;
    public bool isBlue;

    private bool startMove;

    private Transform Point;

    private Vector3 startPoint;
    private List<Vector3> cur = new List<Vector3> ();
    private void Start()
    {
        line = GameObject.Find ("Line").GetComponent<LineSet> ();


        if(isBlue)
        {
            // Blue planes aim for child 1 of the level11 object, yellow ones for child 0.
            Point = GameObject.Find ("level11").transform.GetChild (1);
        }
        else
        {
            Point = GameObject.Find ("level11").transform.GetChild (0);
        }

        startPoint = transform.position;
        
        panel =Singleton<UIManager>.Instance.GetPanelByType (UIType.Level11_Panel).uiBase.GetComponent<Level11_Panel>();
    }

    private void Update()
    {
        if (line.lineTime > 1 && !Arrival)
        {
            // Copied once. LineSet only accepts strokes with at least ten path points, so cur[0]
            // exists.
            if (cur.Count == 0)
            {
                if (isBlue)
                {
                    foreach (Vector3 point in line.posBlue)
                    {
                        cur.Add (point);
                    }
                }
                else
                {
                    foreach (Vector3 point in line.posYellow)
                    {
                        cur.Add (point);
                    }
                }
                
            }

            if (Vector3.Distance (startPoint, cur[0]) > 5f)
            {
                print("离起始点太远");
                if (isBlue)
                {
                    panel.FailReason ("蓝色飞机离起始点太远");
                }
                else
                {
                    panel.FailReason ("黄色飞机离起始点太远");
                }
                return;
            }


            
            if (!startMove)
            {
                StartCoroutine (StartMove ());
            }
        }
    }


    IEnumerator StartMove ()
    {
        startMove = true;
        
        while (item < cur.Count && !Arrival)
        {
            // Looks at the point raised or lowered to the plane's own height, so the plane turns
            // only around y.
            transform.DOLookAt (new Vector3 (cur[item].x, transform.position.y, cur[item].z), 1);
            // item advances only when this 0.06 s tween completes, so the index follows the
            // plane's progress rather than the loop count.
            transform.DOMove (cur[item], 0.06f).onStepComplete = () => { item++; };
            yield return new WaitForSeconds(0.03f);
            yield return null;
        }

        // A crash has already failed the run and set Arrival.
        if (Arrival) yield break;
        Arrival = true;

        if (Vector3.Distance (transform.position, Point.position) > 5f)
        {
            print ("离目标点太远");
            if (isBlue)
            {
                panel.FailReason ("蓝色飞机离目标点太远");
            }
            else
            {
                panel.FailReason ("黄色飞机离目标点太远");
            }
            yield break;
        }

        if (panel == null)
        {
            panel =Singleton<UIManager>.Instance.GetPanelByType (UIType.Level11_Panel).uiBase.GetComponent<Level11_Panel>();
                
        }
      

            if (isBlue)
            {
                panel.isBlueAdd = true;
            }
            else
            {
                panel.isYellowAdd = true;
            }
        
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "LevelModel")
        {
            print ("撞到了");
            panel.FailReason("飞机受到碰撞");
            Handheld.Vibrate ();
            Arrival = true;
        }

    }
}
