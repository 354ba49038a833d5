/*
 * A seated character that checks a plate entering its trigger against the two numbers on
 * Level07_Panel. A plate matches when its two counts equal a and b in either order. A match sets
 * success and plays particles after half a second; any other plate opens the fail panel. The plate
 * is hidden in both cases.
 */
using UnityEngine;
using System.Collections;
public  class get_food : MonoBehaviour {

    private Animator anim;
    private Level07_Panel panel;
    private plate _plate;
    private  bool isRight; 

    private void Awake()
    {
        anim = transform.GetComponent<Animator>();

    }
    private  void Start()
    {
        anim.SetBool("sit",true);
      if (Singleton<UIManager>.Instance.Check(UIType.Level07_Panel))
        {
            panel = GameObject.FindGameObjectWithTag("mainPanel").GetComponent<Level07_Panel>();
           } 
    }

    private void OnTriggerEnter(Collider other)
    {
        // The panel is looked up again here when Start did not find Level07_Panel open.
        if (panel==null)
        {
            panel = GameObject.FindGameObjectWithTag("mainPanel").GetComponent<Level07_Panel>();
        }
        if (other.tag!="LevelModel")
        {
            return;
        }
        _plate = other.GetComponent<plate>();
        // Example with a=3 and b=5: counts [3,5] and [5,3] succeed. Counts [3,4] fail, because
        // once count[0] matches a the swapped order is not tried.
        if (_plate.count[0]==panel.a)
        {
            if (_plate.count[1] == panel.b)
            {
                Singleton<GameManager>.Instance.success = true;
                isRight = true;
                StartCoroutine(waitPs());
            }
           
        }else if ((_plate.count[0] == panel.b) && (_plate.count[1] == panel.a))
        {
            Singleton<GameManager>.Instance.success = true;
            isRight = true;
            StartCoroutine(waitPs());
        }
        // isRight is never cleared, so once one plate has matched, later plates do not open the
        // fail panel.
        if (!isRight)
        {
            Singleton<UIManager>.Instance.CreateUI(UIType.Fail_Panel);
        }
        other.gameObject.SetActive(false);
    }

    IEnumerator waitPs()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
    }
}
