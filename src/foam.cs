/*
 * A foam patch that the water gun makes grow.
 */
using DG.Tweening;
using UnityEngine;

public class foam : MonoBehaviour 
{
    Vector3 Ascale;
    bool isbig;
    void Start()
    {
        Ascale = transform.localScale; 
    }
    public void GetBiger()
    {
        // The guard makes each patch add only once to water_gun.a, the count that unlocks the
        // brush at 24.
        if (isbig)
            return;
        isbig = true;
        GameObject.FindGameObjectWithTag("LevelModel").GetComponent<water_gun>().a++;
        // Expects at least ten child sprites. Each one becomes opaque, shrinks to 0.01 and grows
        // back to its own scale over 0.2–1 s.
        for (int i = 0; i < 10; i++)
        {
            Transform child = transform.GetChild(i);
            Vector3 scale = child.localScale;
            Singleton<AudioManager>.Instance.PlayMusic(AudioManager.ClipType.queren);
            child.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            child.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            child.DOScale(scale, Random.Range(0.2f, 1f));
        }
    }
}
