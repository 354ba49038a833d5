/*
 * Sits on a child collider of the brush. While the brush is held, each "foam" it touches pulses to
 * 1.1× scale for 0.1 s, is hidden and lowers the brush's count a by one.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class brush_son : MonoBehaviour 
{
    brush _brush;
    void Awake()
    {
        _brush = transform.parent.GetComponent<brush>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "foam" && _brush.isClock)
        {
            Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
            StartCoroutine(ClearFoam(other));
        }
    }

    IEnumerator ClearFoam(Collider other)
    {
        Vector3 scale = other.transform.localScale;
        other.transform.DOScale(scale * 1.1f, 0.1f);
        yield return new WaitForSeconds(0.1f);
        // A second contact within the 0.1 s finds the foam already hidden and counts nothing.
        if (!other.gameObject.activeSelf) yield break;
        other.gameObject.SetActive(false);
        _brush.a--;
    }
}
