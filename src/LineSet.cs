/*
 * Lets the player trace two paths by touch, a blue one first and then a yellow one. Each stroke
 * clones the line template and adds a camera-plane point to its LineRenderer on every move frame.
 * Ground hits on the StaticModel layer are collected into posBlue or posYellow. lineTime counts
 * accepted strokes and picks the colour; once it passes 1, input is ignored and level11_plane
 * reads the collected points.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineSet : MonoBehaviour 
{
    public GameObject line;
    public GameObject finger;
    /// <summary>
    /// Accepted strokes so far: 0 while drawing blue, 1 while drawing yellow, 2 when both are done.
    /// </summary>
    public int lineTime;
    /// <summary>
    /// Move frames in the current stroke, also used as the LineRenderer's point count.
    /// </summary>
    private int index;

    [HideInInspector]
    public  List<Vector3> posBlue = new List<Vector3>();
    [HideInInspector]
    public  List<Vector3> posYellow = new List<Vector3>();

    private LineRenderer lr;
    private GameObject clone;
    private void Update ()
    {
        if(lineTime<=1)
        {
            if(Input.touchCount==1)
            {
                if (Input.GetTouch(0).phase== TouchPhase.Began)
                {
                    Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
                    finger.SetActive(false);
                    clone = Instantiate(line, line.transform.position, Quaternion.identity);
                    lr = clone.GetComponent<LineRenderer>();
                    if(lineTime==0)
                    {
                        lr.material = Resources.Load<Material>("blue");
                    }
                    else
                    {
                        lr.material = Resources.Load<Material>("yellow");
                    }
                    index = 0;
                    lr.startWidth = 0.02f;
                    lr.endWidth = 0.02f;
                }
                
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    index++;
                    // The drawn point sits at depth 1 in front of the camera, so the visible line
                    // does not depend on whether the ray below hits the ground.
                    Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,1));


                    RaycastHit hit;
                    // Only hits within 100 units on StaticModel become path points, so a stroke
                    // can have more drawn points than path points.
                    if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,100,LayerMask.GetMask("StaticModel")))
                    { 
                        if (lineTime == 0)
                        {
                            posBlue.Add(hit.point);
                        }

                        if (lineTime == 1)
                        {
                            posYellow.Add(hit.point);
                        }
                    }
                    
                    // Grows by one per move frame: on the third frame index is 3, the count
                    // becomes 3 and slot 2 gets the new point.
                    lr.positionCount = index;
                    lr.SetPosition(index-1, point);
                }

                
                if(Input.GetTouch(0).phase== TouchPhase.Ended)
                {
                        // A line with fewer than ten ground points does not count: its points and
                        // line are dropped, and that colour stays active so it can be drawn again.
                        if ( (lineTime == 0 && posBlue.Count >= 10)|| (lineTime == 1 && posYellow.Count >= 10))
                    {
                        lineTime++;
                    }
                    else
                    {
                        (lineTime == 0 ? posBlue : posYellow).Clear();
                        Destroy(clone);
                    }
                    
                    index = 0;
                }
            }
           
        };

    }


}
