/*
 * Plays this object's ParticleSystem, polls each frame until it stops, then opens the success
 * panel through UIManager; People_Base starts it on a win.
 */
using System.Collections;
using UnityEngine;
public class particle : MonoBehaviour {
    private ParticleSystem ps;

    private void Awake() {
        ps = transform.GetComponent<ParticleSystem>();
    }

    public void StartPlay() {
        StartCoroutine(waitPS());
    }

    private IEnumerator waitPS() {
        ps.Play();
        while (ps.isPlaying) {
            yield return null;
        }
        Singleton<UIManager>.Instance.CreateUI(UIType.Success_Panel);
    }
}
