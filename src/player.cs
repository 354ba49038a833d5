/*
 * Moves the player by mouse drag. While held, the player follows the cursor at its camera depth,
 * raised by 0.75. From the first drag on, it advances along world z at speed units per second, and
 * the main camera moves by the same amount so the view keeps pace. collider sets speed to 0 to
 * stop the run and reads through for walls.
 */
using UnityEngine;

public  class player : MonoBehaviour {

    private Camera _currentCamera;
    private Vector3 _plane_position;
    private bool isClock;
    private bool isStart;
    public bool through;
    public int speed = 6;

    private void Awake()
    {
        Init();
    }
    private void Init()
    {
        _currentCamera = Camera.main;
    }

    private void Update()
    {

        if (isClock)
        {
            float dis = Vector3.Dot(transform.position - _currentCamera.transform.position, _currentCamera.transform.forward);
            transform.position = _currentCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,dis))+new Vector3(0,0.75f,0);

        }

        if (isStart)
        {
            transform.Translate(new Vector3(0, 0, speed * Time.deltaTime), Space.World);
            Camera.main.transform.Translate(new Vector3(0, 0, speed * Time.deltaTime), Space.World);
        }


    }

    void  OnMouseDrag()
    {
        isClock = true;
        // isStart is never cleared here, so the run continues after the mouse is released.
        isStart = true;
    }

    void OnMouseUp()
    {
        isClock = false;

    }
}
