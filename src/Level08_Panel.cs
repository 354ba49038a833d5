/*
 * Caches a nested Text reference in Awake, then calls the inherited DestroyThis in Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level08_Panel : UIBase
{
    [HideInInspector]
    public Text text;
	private void Awake()
	{
        text = transform.GetChild(0).GetChild(1).GetComponent<Text>();
	}

	private void Start()
	{
        DestroyThis();
    }
}
