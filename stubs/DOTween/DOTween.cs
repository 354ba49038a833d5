// Stand-in for DOTween (DG.Tweening): tweens step each frame by Time.deltaTime from a hidden
// DontDestroyOnLoad object, with the eases, loops, callbacks, sequences and DO* shortcuts that the
// game calls. Start values are taken when a tween first runs; a tween whose target is destroyed dies.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, OutQuad, OutCirc, OutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, WorldAxisAdd }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onStepComplete;
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool playing = true, killed, nested, begun;

        internal int completedLoops;
        internal int TotalLoops { get { return loops < 0 ? int.MaxValue : Math.Max(1, loops); } }
        internal bool Complete { get { return completedLoops >= TotalLoops; } }

        // Moves to a time on the tween's own clock and fires the callbacks it passes.
        internal void Goto(float t)
        {
            if (!begun) { begun = true; Begin(); }
            elapsed = t;
            int total = TotalLoops;
            int now = duration <= 0 ? total : (int)Math.Min(total, Math.Floor(t / duration + 1e-5));
            bool finished = now >= total;
            float local = finished ? duration : t - now * duration;
            bool back = loopType == LoopType.Yoyo && (finished ? total - 1 : now) % 2 == 1;
            float p = duration <= 0 ? 1 : Math.Min(1, local / duration);
            Apply(Evaluate(back ? 1 - p : p));
            while (completedLoops < now)
            {
                completedLoops++;
                if (onStepComplete != null) onStepComplete();
                if (killed) return;
            }
            if (finished && !killed)
            {
                playing = false;
                if (onComplete != null) onComplete();
                if (!nested) killed = true;
            }
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2);
            }
        }

        internal virtual void Begin() { }
        internal abstract void Apply(float eased);
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            DOTween.Add(this);
        }
        internal override void Begin() { if (apply == null) apply = startup(); }
        internal override void Apply(float eased) { apply(eased); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        internal Sequence() { ease = Ease.Linear; DOTween.Add(this); }
        public Sequence Append(Tween t) { return Insert(duration, t); }
        public Sequence Insert(float atPosition, Tween t)
        {
            t.nested = true;
            DOTween.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration * t.TotalLoops);
            return this;
        }
        internal override void Apply(float eased)
        {
            float at = eased * duration;
            foreach (KeyValuePair<float, Tween> item in items)
                if (at >= item.Key && !item.Value.killed && !item.Value.Complete)
                    item.Value.Goto(at - item.Key);
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(t);
        }
        internal static void Remove(Tween t) { tweens.Remove(t); }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || (!ReferenceEquals(t.target, null) && t.target == null)) { t.killed = true; tweens.Remove(t); continue; }
                if (!t.playing) continue;
                t.Goto(t.elapsed + dt);
                if (t.killed) tweens.Remove(t);
            }
        }

        public static Sequence Sequence() { return new Sequence(); }
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () => { float from = getter(); return e => setter(from + (endValue - from) * e); });
        }
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new Tweener(null, duration, () => { int from = getter(); return e => setter((int)Math.Round(from + (endValue - from) * e)); });
        }
    }

    class TweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            // includeDelay is ignored, as this stub has no delays. DOTween uses it to choose
            // whether a tween's delay is played again.
            if (t.killed) return;
            t.completedLoops = 0;
            t.Goto(0);
            t.playing = true;
        }
        public static void Kill(this Tween t)
        {
            if (t.killed) return;
            t.killed = true;
            DOTween.Remove(t);
        }
        public static bool IsActive(this Tween t) { return !t.killed; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) { return target.DOScale(new Vector3(endValue, endValue, endValue), duration); }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => { Vector3 from = target.localScale; return e => target.localScale = from + (endValue - from) * e; });
        }
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => { Vector3 from = target.position; return e => target.position = from + (endValue - from) * e; });
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => { Vector3 from = target.localPosition; return e => target.localPosition = from + (endValue - from) * e; });
        }
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () =>
            {
                Quaternion from = target.rotation;
                if (mode == RotateMode.WorldAxisAdd) return e => target.rotation = Quaternion.Euler(endValue * e) * from;
                Quaternion to = Quaternion.Euler(endValue);
                return e => target.rotation = Quaternion.Lerp(from, to, e);
            });
        }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Quaternion from = target.localRotation, to = Quaternion.Euler(endValue);
                return e => target.localRotation = Quaternion.Lerp(from, to, e);
            });
        }
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Quaternion from = target.rotation, to = Quaternion.LookRotation(towards - target.position);
                return e => target.rotation = Quaternion.Lerp(from, to, e);
            });
        }
        // Shakes around the start position with a strength that fades out, and ends where it began.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            Tweener t = new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return e =>
                {
                    // A new random direction is taken every frame, and vibrato and randomness are
                    // ignored. DOTween uses them to set how often and how randomly the shake
                    // changes direction.
                    Vector3 dir = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)).normalized;
                    target.position = e >= 1 ? from : from + dir * strength * (1 - e);
                };
            });
            t.ease = Ease.Linear;
            return t;
        }
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return e => { Color c = target.color; c.a = from + (endValue - from) * e; target.color = c; };
            });
        }
        // Types the text out one character after another.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            // richTextEnabled is ignored, so rich-text tags are typed out character by character.
            // DOTween keeps tags whole when it is true.
            Tweener t = new Tweener(target, duration, () => e => target.text = endValue.Substring(0, (int)Math.Round(endValue.Length * e)));
            t.ease = Ease.Linear;
            return t;
        }
    }
}
