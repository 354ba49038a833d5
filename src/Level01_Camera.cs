/*
 * Moves the first child, used as the camera, toward the child at the given index. It moves at two
 * units per second until it is within 0.02 units; each call starts its own coroutine.
 */
using System.Collections;
using UnityEngine;
public class Level01_Camera : MonoBehaviour {
    private Transform _camera;
    private void Awake() {
        _camera = transform.GetChild(0).transform;
    }

    public void Move_Camera(int index) {
        StartCoroutine(MoveCamera(index));
    }
    IEnumerator MoveCamera(int index) {
        while (Vector3.Distance(_camera.position, transform.GetChild(index).position) > 0.02f) {
            _camera.position = Vector3.MoveTowards(_camera.position, transform.GetChild(index).position, 2f * Time.deltaTime);
            yield return null;
        }
    }
}
