/*
 * A scanner the player drags sideways over the second level's model. While held it follows the
 * pointer along local x only. When released it snaps back and shows two of the panel's children. A
 * "LevelModel" object under it turns red and shows the panel's child 2, and leaving hides both
 * again. The panel's index decides whether the parent's child 3 is shown when a drag begins.
 */
using UnityEngine;

public class scanner : MonoBehaviour 
{
    private Camera _currentCamera; //当前摄像机的类型
    private Vector3 _detect_position;//添加鼠标拖动物体的本地坐标
    private Vector3 _detect_localposition;
    Level02_Panel level02_Panel;
    bool isClock;
    private void Awake()
    {
        _currentCamera = Camera.main;
        _detect_localposition = transform.localPosition;
    }
    private void Update()
    {
        if (isClock)
        {
            // Depth along the camera's forward axis, so the projected point stays in the scanner's
            // plane.
            var screenSpace = Vector3.Dot(transform.position - _currentCamera.transform.position, _currentCamera.transform.forward);
            transform.position = _currentCamera.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace));

            // Pins local y and z to their start values so only x follows the pointer.
            transform.localPosition = new Vector3(transform.localPosition.x, _detect_localposition.y, _detect_localposition.z);
        }
        else
        {
            transform.localPosition = _detect_localposition;
        }
    }
    private void OnMouseDrag()
    {
        if(isClock==false)
        {
            Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
            // The panel is looked up at the start of every drag. The trigger handlers use the last
            // one found.
            level02_Panel = GameObject.FindGameObjectWithTag("mainPanel").GetComponent<Level02_Panel>();
            // Panel option 0 hides the parent's child 3, and any other option shows it.
            if (level02_Panel.index == 0)
            {
                transform.parent.GetChild(3).gameObject.SetActive(false);
            }
            else 
            {
                transform.parent.GetChild(3).gameObject.SetActive(true);
            }
            
            isClock = true;
            // Swaps the panel's hint labels.
            level02_Panel.label2.SetActive(false);
            level02_Panel.label3.SetActive(true);
        }
    }
    private void OnMouseUp()
    {
        // level02_Panel is set only in OnMouseDrag, so a mouse up without a drag does nothing.
        if (!isClock)
            return;
        isClock = false;
        GameObject.FindGameObjectWithTag("3Dcanvas").transform.GetChild(1).gameObject.SetActive(false);
        level02_Panel.transform.GetChild(3).gameObject.SetActive(true);
        level02_Panel.transform.GetChild(4).gameObject.SetActive(true);

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "LevelModel")
        {
            // Turns the sprite fully opaque red while the scanner covers it. Exit sets alpha to 0.
            other.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
            level02_Panel.transform.GetChild(2).gameObject.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "LevelModel")
        {
            other.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
            level02_Panel.transform.GetChild(2).gameObject.SetActive(false);
        }
    }
}
