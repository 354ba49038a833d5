/*
 * Shows two random food sprites on children 3 and 4, each sized to its native size.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level07_Panel : UIBase
{
    public List<Sprite> food_list = new List<Sprite>();
    public int a;
    public int b;
    private Image image1;
    private Image image2;
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        // Integer Random.Range excludes its max, so a is 0 to 3 and b is 4 to 7. food_list needs
        // at least eight sprites, and the two picks never match.
        a = Random.Range(0, 4);
        b = Random.Range(4, 8);
        image1 = transform.GetChild(3).GetComponent<Image>();
        image2 = transform.GetChild(4).GetComponent<Image>();
        image1.sprite = food_list[a];
        image2.sprite = food_list[b];
        image1.SetNativeSize();
        image2.SetNativeSize();
    }


}
