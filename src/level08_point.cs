/*
 * Holds the nine seat points, filled from this object's children in Awake, and the start and
 * target points already given out.
 */
using UnityEngine;
using System.Collections.Generic;
public class level08_point : MonoBehaviour {

    public GameObject[] pointList = new GameObject[9];
    public List<int> peopleStartList = new List<int>();
    public List<int> peopleEndList = new List<int>();
    private  int point;
    private void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            pointList[i]=transform.GetChild(i).gameObject;
        }
    }

    /// <summary>
    /// Picks a target from 0 to 8 that differs from the person's start point and is not any other
    /// person's target. The loop ends only while such a value remains.
    /// </summary>
    public int RandomPoint(int a)
    {
        
        do {
            point = Random.Range(0, 9);
        } while (a== point||peopleEndList.Contains(point));
    
        peopleEndList.Add(point);
        return point;
    }
}
