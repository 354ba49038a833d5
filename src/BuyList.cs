/*
 * Keeps nine house slots in step with the saved houseIndex flags and turns a single-finger tap on
 * a "StaticModel" collider into a purchase. On enable, each bought slot hides its first two
 * children and shows its third at full scale. That is the same state Buy.TouchThis animates into.
 * Each frame, Update raycasts when a touch begins, ignoring touches over UI. When the touch ends,
 * it calls TouchThis on the hit object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BuyList : MonoBehaviour {
    public int[] Price = new int[9];
    private GameObject house_Panel;
    Vector3 touchPosition01;
    Vector3 touchPosition02;
    RaycastHit hit;
    private void OnEnable() {
        // The list needs at least nine children and nine houseIndex flags, one per slot.
        for (int i = 0; i < 9; i++) {
            if (Singleton<DateManager>.Instance.houseIndex[i]) {
                transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                transform.GetChild(i).GetChild(2).localScale = new Vector3(1, 1, 1);
            }
        }
    }
    private void Start() {
        house_Panel = GameObject.Find("House_Panel");
    }
    public void ChangeMoney() {
    }
    private void Update() {
        if (Input.touchCount == 1) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                hit = new RaycastHit();

                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
                    return;
                }

                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit, Mathf.Infinity, LayerMask.GetMask("StaticModel"))) {
                    touchPosition01 = Input.GetTouch(0).position;


                }

            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                touchPosition02 = Input.GetTouch(0).position;
                // A tap is a touch that ends within 0.1 pixels of where it started. hit holds this
                // touch's raycast, and its object must carry Buy.
                if (Vector3.Distance(touchPosition01, touchPosition02) < 0.1f && hit.transform != null) {
                    hit.transform.GetComponent<Buy>().TouchThis();
                }

            }
        }
    }
}
