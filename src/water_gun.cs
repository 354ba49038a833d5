/*
 * A water gun the player drags to spray foam in the cleaning step. Touching a foam makes it grow
 * and raises a, once per foam. When a reaches 24 the glass is hidden, the particle effect plays
 * and, once it ends, the canvas hint changes and the brush and its finger hint appear. The brush
 * then copies a as its own count. After that the gun stays where it was parked instead of snapping
 * back.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class water_gun : MonoBehaviour
{
    private Camera _currentCamera; //当前摄像机的类型

    private Vector3 _gun_position;//添加鼠标拖动物体的本地坐标
    private Vector3 _gun_rotation;

    public int a;

    RaycastHit hit;

    bool isClock;
    bool isFinish;
    
    Transform canvas;

    public ParticleSystem ps;
    public GameObject galss;
    public GameObject brush;
    public GameObject finger;
    void Awake()
    {
        _currentCamera = Camera.main;
        _gun_position = transform.position;
        _gun_rotation = transform.eulerAngles;
        canvas = GameObject.FindGameObjectWithTag("3Dcanvas").transform;
        // Held stopped so it plays only when the foam count is reached.
        ps.Stop();
    }
    private void Update()
    {
        if(isClock)
        {
            var screenSpace = Vector3.Dot(transform.position- _currentCamera.transform.position, _currentCamera.transform.forward);
            // The aim point sits 500 pixels below the pointer.
            transform.position = _currentCamera.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x, Input.mousePosition.y - 500, screenSpace));
        }
        else if(!isFinish)
        {
            transform.position = _gun_position;
            transform.eulerAngles = _gun_rotation;
        }
        // Hiding the glass here makes this branch run only once.
        if(a>=24&&galss.activeInHierarchy)
        {
            galss.SetActive(false);
            ps.Play();
            StartCoroutine(WaitParticle());
        }
    }
    private void OnMouseDrag()
    {
        if(!isClock)
        {
            isClock = true;
            finger.SetActive(false);
            transform.DORotate(new Vector3(-80, _gun_rotation.y, _gun_rotation.z), 0.25f);
            Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        }
    }
    private void OnMouseUp()
    {
        isClock = false;
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.quxiao);
    }
    private void OnTriggerEnter(Collider other)
    {
       if(other.tag == "foam")
        {
            other.GetComponent<foam>().GetBiger();
        }
    }

    IEnumerator WaitParticle()
    {
        // Waits frame by frame until the particle system has finished.
        while (ps.isPlaying)
        {
            yield return null;
        }
        canvas.GetChild(0).gameObject.SetActive(false);
        canvas.GetChild(1).gameObject.SetActive(true);
        brush.SetActive(true);
        finger.SetActive(true);
        // Stops the release snap-back, so the gun stays at (2, 0, 0) unless it is dragged again.
        isFinish = true;
        transform.position = new Vector3(2, 0, 0);
    }
}
