/*
 * Walks a character to a sibling target and settles the level when it arrives. ToWards faces the
 * target, waits half a second, clears "toTarget", moves at one unit per second to within 0.02
 * units, then sets "toTarget" and sends "ToWardAfter" to the parent. If GameManager success is
 * set, the character hides itself. It then plays the "particle" effect, or, when the child at 1 +
 * scene build index is still active, it clears success and sends "Init".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class People_Base : MonoBehaviour {
    private Animator anim;
    GameObject particle;
    [HideInInspector]
    public int index;
    private void OnEnable() {
        anim = transform.GetComponent<Animator>();
    }

    public void Fail() {//失败通过条件判断关卡的胜利与失败
        Singleton<UIManager>.Instance.CreateUI(UIType.Fail_Panel);
    }

    public void Success() {//成功通过触发器触发
        MoveToNextTarget(index);
    }


    //移动接口
    public void MoveToNextTarget(int _index) {//index是从1开始的,移动到下一个交互点
        Transform target = this.transform.parent.GetChild(_index);
        StartCoroutine(ToWards(target));
    }

    //移动方法
    IEnumerator ToWards(Transform target) {
        this.transform.LookAt(target);
        yield return new WaitForSeconds(0.5f);
        anim.SetBool("toTarget", false);
        while (Vector3.Distance(this.transform.position, target.position) > 0.02f) {
            this.transform.position = Vector3.MoveTowards(this.transform.position, target.position, Time.deltaTime);
            yield return null;
        }
        anim.SetBool("toTarget", true);
        this.transform.parent.SendMessage("ToWardAfter");
        #region 判断关卡成功
        if (Singleton<GameManager>.Instance.success) {
            this.gameObject.SetActive(false);
            // In the scene with build index 2, for example, this checks the parent's child 3.
            if (!this.transform.parent.GetChild(1 + SceneManager.GetActiveScene().buildIndex).gameObject.activeInHierarchy) {
                GameObject.FindGameObjectWithTag("particle").GetComponent<particle>().StartPlay();
                print("赢了");
            } else {
                Singleton<GameManager>.Instance.success = false;
                this.transform.parent.SendMessage("Init");
                print("mei赢了");
            }
        }
        #endregion

    }


}
