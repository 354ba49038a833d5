/*
 * Animates a floating indicator on enable. It slides to the "endPoint" object's local position
 * over two seconds while its Image fades in for 1.5 seconds. It then starts fading out, and the
 * object is destroyed one second into that fade.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class LessMoney : MonoBehaviour {
    Image image;
    Color color;
    Vector3 endPoint;
    private void Awake() {
        image = GetComponent<Image>();
        color = image.color;
        endPoint = GameObject.Find("endPoint").transform.localPosition;
    }
    private void OnEnable() {
        transform.DOLocalMove(endPoint, 2f);
        StartCoroutine(ImageMove());
    }
    IEnumerator ImageMove() {
        image.DOFade(1, 1.5f);
        yield return new WaitForSeconds(1.5f);
        image.DOFade(0, 1.5f);
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
