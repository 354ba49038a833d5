/*
 * A lazily created singleton of DOTween helpers. They build sequences from tweens that either play
 * one after another or start at fixed time offsets.
 */
using DG.Tweening;
using UnityEngine;

public class TweenTools
{
    private static TweenTools instance;

    public static TweenTools Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TweenTools();
            }
            return instance;
        }
    }

    public Sequence SetPanelScaleTween(Transform trans, float scale1, float scale2, float speed1 = 0.2f, float speed2 = 0.2f)
    {
        // Starts from zero scale, grows to scale1, then moves to scale2. For example, 1.1 then 1
        // overshoots and settles.
        trans.localScale = Vector3.zero;
        Tween t1 = trans.DOScale(scale1, speed1);
        Tween t2 = trans.DOScale(scale2, speed2);
        return AppendTweenSequence(t1, t2);
    }


    public Sequence AppendTweenSequence(params Tween[] tweeners)
    {
        Sequence sequence = DOTween.Sequence();
        // A null array gives an empty sequence.
        if (tweeners != null)
        {
            foreach (var tweener in tweeners)
            {
                sequence.Append(tweener);
            }
        }
        return sequence;
    }

    public Sequence InsertTweenSequence(float offTime, params Tween[] tweeners)
    {
        Sequence sequence = DOTween.Sequence();
        for (int i = 0; i < tweeners.Length; i++)
        {
            // Tween i starts at offTime times i seconds, so with 0.1 the third tween begins at 0.2
            // s.
            sequence.Insert(offTime * i, tweeners[i]);
        }
        return sequence;
    }
}
