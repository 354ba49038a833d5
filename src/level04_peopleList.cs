/*
 * Shared state for all passengers of the fourth level. It gives every child a level04_people,
 * counts them as waiting, and reads the stop and plane points from peoplePoint's first two
 * children. The bus and the passengers read and write its counters and move flags.
 */
using UnityEngine;

public class level04_peopleList : MonoBehaviour 
{
    public Transform peoplePoint;
    public Vector3 point0;
    public Vector3 point1;   ///行进点位置

    public int waitPeople;
    public int carPeople;
    public bool needMove;
    public bool canGoPlane;
    private void Awake()
    {
        Init();
    }
    void Init()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.AddComponent<level04_people>();
        }
        // Every child starts out waiting, so the level is won once this reaches 0.
        waitPeople = transform.childCount;
        point0 = peoplePoint.GetChild(0).position;
        point1 = peoplePoint.GetChild(1).position;
    }
}
