/*
 * Shows or hides one child of the panel by sibling index, which must be in range.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level09_Panel : UIBase
{
    public void ShowText(int index)
    {
        transform.GetChild(index).gameObject.SetActive(true);
    }

    public void CloseText(int index)
    {
        transform.GetChild(index).gameObject.SetActive(false);
    }

}
