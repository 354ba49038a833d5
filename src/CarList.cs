/*
 * Fills carList from the children at Start. On enable, it makes sure every child whose carIndex
 * flag is set has a Car marked unlocked, adding the component when it is missing.
 */
using UnityEngine;
public class CarList : MonoBehaviour {
    public GameObject[] carList = new GameObject[20];
    private void Start() {
        for (int i = 0; i < transform.childCount; i++) {
            carList[i] = transform.GetChild(i).gameObject;
        }
    }
    private void OnEnable() {
        for (int i = 0; i < transform.childCount; i++) {
            if (Singleton<DateManager>.Instance.carIndex[i]) {
                if (transform.GetChild(i).GetComponent<Car>() == null)
                    transform.GetChild(i).gameObject.AddComponent<Car>();
                transform.GetChild(i).GetComponent<Car>().isUnLock = true;
            }
        }
    }
}
