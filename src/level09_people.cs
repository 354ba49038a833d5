/*
 * Sets the Animator's sit parameter on Awake so the character starts seated.
 */
using UnityEngine;

public class level09_people : MonoBehaviour {

    private Animator anim;
    private void Awake ()
    {
        anim = GetComponent<Animator> ();
        anim.SetBool ("sit", true);
    }

}
