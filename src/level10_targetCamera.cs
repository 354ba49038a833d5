/*
 * Moves the camera forward along its local z at speed, while pole_2 tilts it through Revolve and
 * UnRevolve. Touching road disables the pole and retunes speed. Touching hill stops the camera,
 * shakes it and vibrates, then opens the fail panel after 1.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class level10_targetCamera : MonoBehaviour {

    public float speed;


    private bool isCollide;

    GameObject panel;
    private pole_2 pole;

    private void Start ()
    {
        panel = GameObject.FindGameObjectWithTag ("mainPanel");
        this.pole = panel.transform.GetChild(4).GetComponent<pole_2>();
    }

    private void Update ()
    {
        transform.Translate (new Vector3 (0f, 0f, speed * Time.deltaTime), Space.Self);
        // Plays the particle once the camera comes to rest. CollideGround sets isCollide before
        // zeroing speed, so a hill crash skips it.
        if (speed == 0 && !isCollide)
        {
            GameObject.FindGameObjectWithTag ("particle").GetComponent<particle> ().StartPlay ();
            isCollide = true;
        }
    }

    public void Revolve()
    {
        transform.DORotate (new Vector3 (15,0f, 0f), 0.5f);
    }

    public void UnRevolve()
    {
        transform.DORotate (new Vector3 (0f, 0f, 0f), 0.5f);
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "road")
        {
            CollideRoad ();
            return;
        }

        if (other.gameObject.name == "hill")
        {
            CollideGround ();
            return;
        }
    }

    
    public void CollideGround()
    {
        isCollide = true;
        speed = 0;
        panel.transform.GetChild (0).gameObject.SetActive (true);
        transform.DOShakePosition (1f, 0.5f, 10, 90);
        Handheld.Vibrate ();
        // Disabling the collider stops further collision callbacks after a crash.
        GetComponent<BoxCollider> ().enabled = false;
        StartCoroutine (CollideAfter ());
    }

    public void CollideRoad()
    {
        print (1);
        pole.HasCollide ();
        // Two tweens start on speed together, one toward 0 over 0.005 s and one toward 50 over
        // 0.75 s.
        DOTween.To (() => speed, x => speed = x, 0, 0.005f);
        transform.DORotate (new Vector3 (0f, 0f, 0f), 0.75f);
        DOTween.To (() => speed, x => speed = x, 50, 0.75f);
        panel.GetComponent<Level10_Panel> ().FallGround ();
    }

    IEnumerator CollideAfter ()
    {
        yield return new WaitForSeconds (1.5f);
        Singleton<UIManager>.Instance.CreateUI (UIType.Fail_Panel);
    }
}
