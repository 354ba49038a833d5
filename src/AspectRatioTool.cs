/*
 * Sizes a UI Image to its sprite's natural proportions while capping one side. DoAdapt first
 * resets the RectTransform to the sprite's native size, then fits the longer side. A wide image
 * gets maxWidth, any other gets maxHeight, and the other side is scaled from the current ratio.
 * SetWidth and SetHeight read the ratio from the rect's size at the moment they are called, so
 * they keep whatever shape the rect already has.
 */
using UnityEngine;
using UnityEngine.UI;

public class AspectRatioTool : MonoBehaviour
{
    public float maxWidth;
    public float maxHeight;
    private RectTransform curRectTrans;

    private float widthHeightRatio;

    private Image curImage;

    private void Awake()
    {
        curImage = GetComponent<Image>();
        curRectTrans = GetComponent<RectTransform>();
    }

    public void SetSprite(Sprite sprite)
    {
        curImage.sprite = sprite;
        DoAdapt();
    }

    public void DoAdapt()
    {
        curImage.SetNativeSize();
        var width = curRectTrans.sizeDelta.x;
        var height = curRectTrans.sizeDelta.y;
        // A square image, with equal sides, takes the height branch.
        if (width > height)
        {
            SetWidth(maxWidth);
        }
        else
        {
            SetHeight(maxHeight);
        }
    }

    public void SetWidth(float width)
    {
        widthHeightRatio = curRectTrans.sizeDelta.x / curRectTrans.sizeDelta.y;
        // Example: a 400x200 rect asked for width 100 gets ratio 2 and height 50.
        var height = width / widthHeightRatio;
        curRectTrans.sizeDelta = new Vector2(width, height);
    }

    public void SetHeight(float height)
    {
        widthHeightRatio = curRectTrans.sizeDelta.x / curRectTrans.sizeDelta.y;
        var width = widthHeightRatio * height;
        curRectTrans.sizeDelta = new Vector2(width, height);
    }
}
