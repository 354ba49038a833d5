/*
 * Spawns GameDiff+3 people at distinct indices from 0 to 7 and attaches level08_people to each new
 * child. For example, GameDiff 2 gives five people. It relies on CreatPeople adding the i-th
 * child, and on GameDiff+3 being at most 8 so the loop can finish.
 */
using UnityEngine;
using System.Collections.Generic;
public class level08_start : MonoBehaviour {
    public List<int> people_index =new  List<int>();
    public int index;
    private GameObject clone;

    private void Start()
    {
        int i = 0;
        while (i < Singleton<GameManager>.Instance.GameDiff + 3)
        {
            index = Random.Range(0, 8);
            if (!people_index.Contains(index))
            {
                people_index.Add(index);
                Singleton<PeopleManager>.Instance.CreatPeople(transform,index);
                transform.GetChild(i).gameObject.AddComponent<level08_people>();
                i++;
            }
        }
    }


}
