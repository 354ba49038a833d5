/*
 * Flies the camera forward until it hits the hill. A hit stops it, clears success, shows the
 * panel's first child, shakes the camera, vibrates the device and opens the fail panel 2 s later.
 * Entering any trigger tells the Level05 panel through SuccessBefor.
 */
using DG.Tweening;
using UnityEngine;

public class level05_targetCamera : MonoBehaviour
{
    public int speed;//定义摄像机移动速度
    public bool revolve;//选择摄像机是否旋转
    public bool isCollide;//摄像机是否与山体碰撞
    GameObject panel;
    void Start()
    {
        panel = GameObject.FindGameObjectWithTag("mainPanel");
    }
    void Update()
    {
        if(!isCollide)
        {
            // Moves speed units per second along its own forward axis.
            transform.Translate(new Vector3(0,0, speed * Time.deltaTime), Space.Self);//向自身方向的正前方运动
            if (this.revolve)//如果旋转选项为真，进行物体旋转
            {
                // Pitches 2° per second about world X, independent of frame rate.
                transform.Rotate(new Vector3(-2 * Time.deltaTime, 0, 0), Space.World); //围绕世界坐标的X轴进行旋转
            }
        }    
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "hill")
        {
            isCollide = true;
            Singleton<GameManager>.Instance.success = false;
            panel.transform.GetChild(0).gameObject.SetActive(true);
            //将摄像机震动
            transform.DOShakePosition(1, 0.5f , 10 , 90  );
            Handheld.Vibrate();
            StartCoroutine(CollideAfter());

        }
    }
     /// <summary>
     /// Reacts to every trigger, whatever its tag.
     /// </summary>
     void OnTriggerEnter(Collider other) 
    {
        panel.GetComponent<Level05_Panel>().SuccessBefor();
    }
    System.Collections.IEnumerator CollideAfter()
    {
        yield return new WaitForSeconds(2);
        Singleton<UIManager>.Instance.CreateUI(UIType.Fail_Panel);
    }
}
