/*
 * Reveals text on a Text component with a DOTween text tween. Starting a new string cancels any
 * tween still running, and EndType jumps straight to the full string.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TypeWriterEffect : MonoBehaviour
{
    private Tween curTween;
    private Text text;
    public float typeSpeed;
    private string curStr;

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    public void StartType(string typeStr)
    {
        curStr = typeStr;
        if (IsTyping())
        {
            curTween.Kill();
        }
        text.text = "";
        // The duration is the length divided by typeSpeed, so 20 characters at 10 per second take
        // 2 s. The true argument turns on rich-text handling.
        curTween = text.DOText(typeStr, typeStr.Length / typeSpeed, true);
        curTween.onComplete = () =>
        {

        };
    }

    public bool IsTyping()
    {
        return curTween != null && curTween.IsActive();
    }

    public void EndType()
    {
        if (IsTyping())
        {
            curTween.Kill();
            // Killing the tween leaves the partial text on screen, so the full string is set
            // explicitly.
            text.text = curStr;
        }
    }
}
