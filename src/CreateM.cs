/*
 * On start, asks the UI manager to create the configured panel, and the ground panel as well when
 * isNeedGround is set.
 */
using UnityEngine;

public class CreateM : MonoBehaviour
{
    public UIType type;
    public bool isNeedGround;
	// Use this for initialization
	void Start ()
    {
        Singleton<UIManager>.Instance.CreateUI(type);
        if(isNeedGround)
        Singleton<UIManager>.Instance.CreateUI(UIType.GroundPanel);
    }

}
