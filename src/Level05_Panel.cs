/*
 * Runs a guided two-step level: a 3-2-1 countdown, then an engine button that speeds up the camera
 * tagged LevelModel, then a frame button that tilts that camera and starts the particle effect.
 * The hints move through label1 to label4 and finger1 to finger3 as the can_engine and can_frame
 * gates open. SetTime starts once from Start for the countdown, which opens can_engine. It starts
 * again on each engine press, and then it moves the hint to the frame step. Only SuccessBefor
 * opens can_frame, and it is called from outside this class. TriggleAfter ends the tilt three
 * seconds after a frame press.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level05_Panel : UIBase
{
    /// <summary>
    /// Button art by index: 0 is engine up, 1 engine down, 2 frame up and 3 frame down, so at least
    /// four sprites are needed.
    /// </summary>
    public List<Sprite> sprite_list = new List<Sprite>();
    private GameObject engine;
    private GameObject frame;
    private level05_targetCamera target_camera;
    private Text speed;
    private Text start_time;
    private GameObject label1;
    private GameObject label2;
    private GameObject label3;
    private GameObject label4;
    private GameObject finger1;
    private GameObject finger2;
    private GameObject finger3;
    /// <summary>
    /// Shown speed in km/h. It only grows, is capped at 500 and is never reset here.
    /// </summary>
    private float move_speed;
    public bool click_engine = false;
    public bool can_engine = false;
    public bool click_frame = false;
    public bool can_frame = false;


    /// <summary>
    /// Set true by an engine press and false by a frame press.
    /// </summary>
    public bool can_pole = false;
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        // Children are fetched by fixed sibling index, so reordering the panel's hierarchy changes
        // what these fields point at.
        engine = transform.GetChild(2).gameObject;
        frame = transform.GetChild(3).gameObject;
        speed = transform.GetChild(5).GetComponent<Text>();
        start_time = transform.GetChild(6).GetComponent<Text>();
        target_camera = GameObject.FindGameObjectWithTag("LevelModel").GetComponent<level05_targetCamera>();
        label1 = transform.GetChild(7).gameObject;
        label2 = transform.GetChild(8).gameObject;
        label3 = transform.GetChild(9).gameObject;
        label4 = transform.GetChild(10).gameObject;
        finger1 = transform.GetChild(11).gameObject;
        finger2 = transform.GetChild(12).gameObject;
        finger3 = transform.GetChild(13).gameObject;
        UIEventListener.Get(engine).onDown = ClickDownEngine;
        UIEventListener.Get(engine).onUp = ClickUpEngine;

        UIEventListener.Get(frame).onDown = ClickDownFrame;
        UIEventListener.Get(frame).onUp = ClickUpFrame;
    }

    private void Start()
    {
        StartCoroutine(SetTime());
    }

    private void Update()
    {
        if(click_engine)
        {
            
            // Rises 100 per second while the button is held.
            move_speed += 100*Time.deltaTime;
            // The camera gets a tenth of the shown speed, truncated: at 250 km/h it gets 25.
            target_camera.speed=(int)(move_speed / 10);
            // Reaching 500 also clears the hold flag, so speed stops at the cap even while the
            // button stays down.
            if (move_speed >= 500)
            {
                click_engine = false;
                move_speed = 500;
            }
            speed.text = (int)move_speed + "km/h";
        }

        // click_frame stays true after release until TriggleAfter clears it. Until then the camera
        // tilts about world X at 10 degrees per second, about 30 degrees over three seconds.
        if(click_frame && can_frame)
        {
            target_camera.gameObject.transform.Rotate(new Vector3 (10 * Time.deltaTime,0,0), Space.World);
        }
    }

    //引擎
    public void ClickDownEngine(GameObject obj)
    {
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);

        // The pressed sprite shows even before the countdown ends; only the steps below wait for
        // can_engine.
        engine.GetComponent<Image>().sprite = sprite_list[1];
        if (can_engine == false)
        {
            return;
        }
        click_engine = true;
        can_pole = true;

        finger1.SetActive(false);

        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);

        // can_engine is already true here, so this SetTime run takes the short branch and shows
        // the frame hint two seconds later.
        StartCoroutine(SetTime());
        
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
            finger2.SetActive(false);
            finger3.SetActive(false);
            // SendMessage with default options makes Unity log an error if nothing on child 4 has
            // a Reback method.
            transform.GetChild(4).SendMessage("Reback");
            can_pole = false;
            StartCoroutine(TriggleAfter());

            Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        }

    }

    public void ClickUpFrame(GameObject obj)
    {
        frame.GetComponent<Image>().sprite = sprite_list[2];
    }


    //第一次成功执行
    public void SuccessBefor()
    {
        // Unlocks the frame button and swaps the hint from label3 to label4 and finger3.
        StartCoroutine(TriggleAfter());
        label3.SetActive(false);
        label4.SetActive(true);
        finger3.SetActive(true);
        can_frame = true;
    }
   

    IEnumerator TriggleAfter()
    {
        yield return new WaitForSeconds(3f);
        // The particle effect plays only if the frame is still marked as pressed; clearing the
        // flag also stops the tilt in Update.
        if (click_frame == true)
        {
            click_frame = false;
            GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
        }

    }

    //设置游戏开始倒计时
    IEnumerator SetTime()
    {

        // can_engine tells the two uses apart: it is false on the call from Start and true on
        // calls from an engine press.
        if (can_engine == true)
        {
            yield return new WaitForSeconds(2f);
            label2.SetActive(false);
            label3.SetActive(true);
            finger2.SetActive(true);
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(1f);
            start_time.text = "2";

            yield return new WaitForSeconds(1f);
            start_time.text = "1";

            yield return new WaitForSeconds(1f);
            start_time.gameObject.SetActive(false);
            label1.SetActive(false);
            label2.SetActive(true);
            finger1.SetActive(true);
            can_engine = true;
        }

    }

    


}
