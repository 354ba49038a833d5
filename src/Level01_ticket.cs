/*
 * Lets the player drag a ticket with the mouse. While dragging, Update keeps the ticket at its
 * depth along the camera's forward axis and places it under the pointer. Otherwise the ticket
 * snaps back to the position saved in Awake. The first drag frame plays the queren clip once.
 * Press, drag and release all hide child 3 of the "3Dcanvas" object.
 */
using UnityEngine;
public class Level01_ticket : MonoBehaviour {
    private Camera _currentCamera;
    private Vector3 _ticket_position;
    private Transform canvas;

    private void Awake() {
        _currentCamera = Camera.main;
        _ticket_position = transform.position;
        canvas = GameObject.FindGameObjectWithTag("3Dcanvas").transform;
    }

    /// <summary>
    /// This is true from the first drag frame until mouse release; OnEnable clears it so a reshown
    /// ticket starts at rest.
    /// </summary>
    private bool isClock = false;
    private void OnEnable() {
        isClock = false;
        transform.position = _ticket_position;
    }

    private void Update() {
        if (isClock) {
            //移动距离
            float dot = Vector3.Dot(transform.position - _currentCamera.transform.position, _currentCamera.transform.forward);
            //将来的鼠标位置转为世界坐标
            transform.position = _currentCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, dot));
        } else {
            transform.position = _ticket_position;
        }

    }

    private void OnMouseDown() {
        canvas.GetChild(3).gameObject.SetActive(false);

    }

    private void OnMouseDrag() {
        if (isClock == false) {
            canvas.GetChild(3).gameObject.SetActive(false);
            Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
            isClock = true;
        }
    }

    private void OnMouseUp() {
        isClock = false;
        canvas.GetChild(3).gameObject.SetActive(false);
    }

}
