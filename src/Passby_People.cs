/*
 * Drives a passer-by's animator from its inspector type. Sitters get the "sit" flag, lookers get
 * "toTarget", and movers start a coroutine that walks them back and forth along x forever.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 路人动画状态机类
/// </summary>
public class Passby_People : MonoBehaviour
{
   
    
    public People_Type type;
    Animator anim;
    public enum People_Type
    {
        Sit_People,
        Move_People,
        Look_People,
    }
    public void Awake()
    {
        anim = GetComponent<Animator>();
        if (type == People_Type.Sit_People)
        {
            anim.SetBool("sit", true);
        }
        if (type == People_Type.Move_People)
        {
            anim.SetBool("toTarget", false);
            StartCoroutine(MoveCircle());
        }
        if (type == People_Type.Look_People)
        {
            anim.SetBool("toTarget", true);
        }
    }
        IEnumerator MoveCircle()
        {
            // Start delay of 0–4 whole seconds, because the int overload excludes 5, so movers
            // fall out of step.
            int time = Random.Range(0, 5);
            yield return new WaitForSeconds(time);
            // Walks 3 units toward the other side of x = 0. An object exactly at x = 0 stays put.
            if (transform.position.x > 0)
            {
                transform.DOMove(transform.position + new Vector3(-3, 0, 0), 16);
            }
            if (transform.position.x < 0)
            {
                transform.DOMove(transform.position + new Vector3(3, 0, 0), 16);
            }
            yield return new WaitForSeconds(10);
            // Turns to the opposite heading while the 16 s move is still running. For example, y
            // 90 becomes -90.
            transform.DORotate(new Vector3(0, -transform.eulerAngles.y, 0), 3);
            yield return new WaitForSeconds(1);
            // Restarts the cycle, about 11–15 s after this one began.
            StartCoroutine(MoveCircle());
        }

  
}
