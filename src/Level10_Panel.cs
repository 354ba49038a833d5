/*
 * Runs a level with a 3-2-1 countdown, a one-shot frame button and an engine button that slows the
 * camera after landing. WaitTime opens can_frame when the countdown ends. A frame press closes it
 * again and moves the hint from label02/finger01 to label03/finger02. FallGround is called from
 * outside this class; it marks the landing, opens can_engine and shows label04/finger03. After
 * that, Update lowers the shown speed from 500 and passes a tenth of it to the camera found by
 * name.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level10_Panel : UIBase
{
    private Text start_time;
    private Text speed_text;
    private level10_targetCamera target_camera;
    private GameObject label01;
    private GameObject label02;
    private GameObject label03;
    private GameObject label04;
    private GameObject engine;
    private GameObject frame;
    [HideInInspector]
    public GameObject finger01;
    [HideInInspector]
    public GameObject finger02;
    [HideInInspector]
    public GameObject finger03;
    public List<Sprite> sprite_list = new List<Sprite>();
    private Vector3 pole_position;
    private bool isRevolve;
    public bool can_engine = false; 
    /// <summary>
    /// Starts at 500 km/h. It only drops, and only once isGround is set.
    /// </summary>
    private float move_speed=500f;
    public bool click_engine = false;
    public bool can_frame = false;
    public bool click_frame = false;
    /// <summary>
    /// Set by FallGround; until then Update does nothing.
    /// </summary>
    public bool isGround;
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        start_time = transform.GetChild(6).GetComponent<Text>();
        speed_text = transform.GetChild(5).GetComponent<Text>();
        // Needs an active object named camera that carries a level10_targetCamera.
        target_camera = GameObject.Find("camera").GetComponent<level10_targetCamera>();
        label01 = transform.GetChild(7).gameObject;
        label02 = transform.GetChild(8).gameObject;
        label03 = transform.GetChild(9).gameObject;
        label04 = transform.GetChild(10).gameObject;
        finger01 = transform.GetChild(11).gameObject;
        finger02 = transform.GetChild(12).gameObject;
        finger03 = transform.GetChild(13).gameObject;
        engine = transform.GetChild(2).gameObject;
        frame = transform.GetChild(3).gameObject;
        UIEventListener.Get(engine).onDown = ClickDownEngine;
        UIEventListener.Get(engine).onUp = ClickUpEngine;

        UIEventListener.Get(frame).onDown = ClickDownFrame;
        UIEventListener.Get(frame).onUp = ClickUpFrame;
    }

    private void Start()
    {
        StartCoroutine(WaitTime());
    }

    private void Update()
    {
        if (isGround)
        {
            // Holding the engine doubles the decay, 40 instead of 20 km/h per second. From 500,
            // coasting reaches 0 in 25 seconds and holding reaches it in 12.5.
            if (click_engine)
            {
                move_speed -= 40 * Time.deltaTime;
            }
            else
            {
                move_speed -= 20 * Time.deltaTime;
            }
            // Clamped so the speed never goes below zero.
            move_speed = move_speed > 0 ? move_speed : 0;
            // A camera speed of 0 is never raised again by this method. Otherwise it gets a tenth
            // as a float: at 300 km/h it gets 30.
            if (target_camera.speed != 0)
            {
                target_camera.speed = move_speed / 10;
            }

            speed_text.text = (int)move_speed + "km/h";
        }
        
    }

    public void ClickDownEngine(GameObject obj)
    {
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        engine.GetComponent<Image>().sprite = sprite_list[1];
        // Before FallGround a press only swaps the sprite; after it, holding sets click_engine and
        // hides the last hint.
        if (can_engine==true)
        {
            click_engine = true;
            finger03.SetActive(false);
            label04.SetActive(false);
        }

    }

    public void ClickUpEngine(GameObject obj)
    {
        engine.GetComponent<Image>().sprite = sprite_list[0];
        click_engine = false;
    }

    public void ClickDownFrame(GameObject obj)
    {
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        frame.GetComponent<Image>().sprite = sprite_list[3];
        if (can_frame == true)
        {
            click_frame = true;
            finger01.SetActive(false);
            finger02.SetActive(true);
            label02.SetActive(false);
            label03.SetActive(true);
            // Clearing the gate means only the first accepted press advances the hints.
            can_frame = false;
        }
    }

    public void ClickUpFrame(GameObject obj)
    {
        frame.GetComponent<Image>().sprite = sprite_list[2];
    }

    /// <summary>
    /// Landing hook. From here Update starts lowering speed and the engine button takes effect.
    /// </summary>
    public void FallGround()
    {
        print("碰撞到地面");
        finger03.SetActive(true);
        label03.SetActive(false);
        label04.SetActive(true);
        isGround = true;
        can_engine = true;
    }

    /// <summary>
    /// Counts down by rewriting start_time once a second, then opens the frame step.
    /// </summary>
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(1f);
        start_time.text = "2";

        yield return new WaitForSeconds(1f);
        start_time.text = "1";

        yield return new WaitForSeconds(1f);
        start_time.gameObject.SetActive(false);
        label01.SetActive(false);
        label02.SetActive(true);
        finger01.SetActive(true);
        can_frame = true;
    }
}
