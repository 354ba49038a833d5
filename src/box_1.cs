/*
 * Moves the box to one of four fixed local points when clicked, but only while the cabin on the
 * parent's first child is open. The box is flipped, tweened there over 0.75 seconds and reported
 * to the parent's caseList as 1.
 */
using UnityEngine;
using DG.Tweening;
public class box_1 : MonoBehaviour {
    public int index;
    private Vector3[] point=new Vector3[4];

    private void Start()
    {
        // index must be 0 to 3, since it picks one of these four points in OnMouseDown.
        point[0] = new Vector3(-0.5f, 0.9f, 0.75f);
        point[1] = new Vector3(-0.5f, 1.1f, 0.75f);
        point[2]= new Vector3(-0.5f, 0.9f, 1.13f);
        point[3]= new Vector3(-0.5f, 1.1f, 1.13f);
     }




    private void OnMouseDown()
    {
        if (!transform.parent.GetChild(0).GetComponent<cabin>().isOpen)
        {
            return;
        }
        Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
        transform.rotation =new Quaternion(180,0,0,0);
        transform.DOLocalMove(point[index],0.75f);
        transform.parent.GetComponent<caseList>().Add(1);
        // Turning the collider off stops further clicks, so the box is added to caseList once.
        transform.GetComponent<BoxCollider>().enabled = false;
    }
}
