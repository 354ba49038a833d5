/*
 * Loads eight character prefabs from Resources on creation and spawns copies of them under a given
 * parent.
 */
using System.Collections.Generic;
using UnityEngine;

//角色初始化
public class PeopleManager : Singleton<PeopleManager>
{
    void Awake()
    {
        for(int i=0;i<8;i++)
        {
            // Prefab names run from "1" to "8", so list index 0 holds prefab "1".
            peopleList.Add(Resources.Load<GameObject>("Prefabs/People/"+ (i+1).ToString()));
        }
    }
    public List<GameObject> peopleList=new List<GameObject>();
    public GameObject CreatPeople(Transform _parent,int index)
    {
        GameObject _people = GameObject.Instantiate(peopleList[index]);
            _people.transform.SetParent(_parent);
            // Local position and rotation are reset after parenting, so the copy sits exactly at
            // the parent's origin.
            _people.transform.localPosition = Vector3.zero;
        _people.transform.localEulerAngles = Vector3.zero;
        return _people;
    }
}
