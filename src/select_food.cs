/*
 * Collects the children into food in sibling order at Start; the array has room for eight.
 */
using UnityEngine;

public  class select_food : MonoBehaviour {

    public GameObject[] food = new GameObject[8];

	// Use this for initialization
	void Start () {
	for(int i = 0; i < transform.childCount; i++)
        {
            food[i] = transform.GetChild(i).gameObject;
        }	
    }
	

}
