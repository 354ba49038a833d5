/*
 * A drag tool that scrubs foam away in the cleaning step. While held it follows the pointer at its
 * current camera depth, and when released it snaps back to its start pose. It starts its count
 * from water_gun's a, and brush_son lowers a for each foam it clears. When a reaches 0 it marks
 * success, hides "group", plays the particle effect and switches itself off.
 */
using DG.Tweening;
using UnityEngine;

public class brush : MonoBehaviour 
{
    private Camera _currentCamera; //当前摄像机的类型
    private Vector3 _brush_position;//添加鼠标拖动物体的本地坐标
    private Vector3 _brush_rotation;
    public GameObject finger;
    public int a;
    internal bool isClock;
    void Awake()
    {
        _currentCamera = Camera.main;
        _brush_position = transform.position;
        _brush_rotation = transform.eulerAngles;
    }
    private void Start()
    {
        a = GameObject.Find("water_gun").GetComponent<water_gun>().a;
    }
    private void Update()
    {
        if (isClock)
        {
            // Distance along the camera's forward axis, so ScreenToWorldPoint keeps the brush in
            // the same depth plane.
            var screenSpace = Vector3.Dot(transform.position - _currentCamera.transform.position, _currentCamera.transform.forward);
            transform.position = _currentCamera.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x, Input.mousePosition.y , screenSpace));
        }
        else 
        {
            transform.position = _brush_position;
            transform.eulerAngles = _brush_rotation;
        }
        // Reaching zero means every counted foam has been scrubbed.
        if(a<=0)
        {
            a++;
            Singleton<GameManager>.Instance.success = true;
            GameObject.Find("group").SetActive(false);
            GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
            gameObject.SetActive(false);
        }
    }
    private void OnMouseDrag()
    {
        if(!isClock)
        {
            finger.SetActive(false);
            isClock = true;
            // Tilts the brush toward the surface only on the first frame of a drag.
            transform.DORotate(new Vector3(-30, _brush_rotation.y, _brush_rotation.z), 0.25f);
             Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        }

    }
    private void OnMouseUp()
    {
        isClock = false;
         Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.quxiao);
    }
}
