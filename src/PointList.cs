/*
 * Copies the world positions of the first four children into moveList on wake.
 */
using UnityEngine;
public class PointList : MonoBehaviour {
    public Vector3[] moveList = new Vector3[4];
    private void Awake() {
        for (int i = 0; i < moveList.Length; i++) {
            moveList[i] = transform.GetChild(i).position;
        }
    }
}
