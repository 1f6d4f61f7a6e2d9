// A small working replacement of DOTween (DG.Tweening), which can't be had here: tweens, sequences and eases that
// the game's scripts use, advanced by the engine stand-in every frame. Written from the scripts' calls, not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's Ease has many more values; this stub has only these eight.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutQuart, InCirc, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = DOTween.defaultEaseOvershootOrAmplitude;
        internal TweenCallback onComplete;
        internal bool killed, nested;
        internal int loopsDone;
        private float time; // in the current loop
        private bool fresh = true; // nothing of the current loop shown yet

        internal abstract float duration { get; }

        // shows the stretch of the loop between from and to
        internal abstract void Render(float from, float to, bool fromStart);

        // true once the last loop has ended
        internal bool Advance(float deltaTime)
        {
            if (delay > 0)
            {
                delay -= deltaTime;
                if (delay > 0) return false;
                deltaTime = -delay;
            }
            while (true)
            {
                float end = time + deltaTime;
                if (end < duration)
                {
                    Render(time, end, fresh);
                    time = end;
                    fresh = false;
                    return false;
                }
                Render(time, duration, fresh);
                deltaTime = end - duration;
                time = 0;
                fresh = true;
                if (++loopsDone == loops) return true;
            }
        }
    }

    // Moves a value from what it is at its start to where the tween takes it.
    public sealed class Tweener : Tween
    {
        private readonly float length;
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Func<Vector3, float, Vector3> valueAt; // from the start value and the eased progress
        private Vector3 start;
        private bool started;

        internal Tweener(object target, float length, Func<Vector3> getter, Action<Vector3> setter, Func<Vector3, float, Vector3> valueAt)
        {
            this.target = target;
            this.length = length;
            this.getter = getter;
            this.setter = setter;
            this.valueAt = valueAt;
            DOTween.tweens.Add(this);
        }

        internal override float duration => length;

        internal override void Render(float from, float to, bool fromStart)
        {
            if (!started)
            {
                start = getter();
                started = true;
            }
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1) to = length - to;
            setter(valueAt(start, DOVirtual.Evaluate(ease, length > 0 ? to / length : 1, overshoot)));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        private float length;

        internal Sequence()
        {
            DOTween.tweens.Add(this);
        }

        internal override float duration => length;

        public Sequence Append(Tween tween) => Insert(length, tween);

        public Sequence AppendInterval(float interval)
        {
            length += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) => InsertCallback(length, callback);

        /// <summary>
        /// This stub ignores a nested tween's own loops and OnComplete: it only renders the tween's
        /// first loop. DOTween plays a nested tween's finite loops and fires its callbacks.
        /// </summary>
        public Sequence Insert(float atPosition, Tween tween)
        {
            tween.nested = true;
            items.Add((atPosition, tween, null));
            length = Math.Max(length, atPosition + tween.duration);
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            items.Add((atPosition, null, callback));
            length = Math.Max(length, atPosition);
            return this;
        }

        internal override void Render(float from, float to, bool fromStart)
        {
            foreach (var (at, tween, callback) in items)
            {
                if (at > to) continue;
                if (callback != null)
                {
                    if (at > from || fromStart) callback();
                }
                else if (at + tween.duration > from || fromStart)
                {
                    tween.Render(0, Math.Min(to - at, tween.duration), false);
                }
            }
        }
    }

    public static class DOTween
    {
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        internal static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.killed || tween.nested || !tween.Advance(deltaTime)) continue;
                tween.killed = true;
                tween.onComplete?.Invoke();
            }
            tweens.RemoveAll(tween => tween.killed || tween.nested);
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class DOVirtual
    {
        public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType) =>
            from + (to - from) * Evaluate(easeType, lifetimePercentage, DOTween.defaultEaseOvershootOrAmplitude);

        // the eased progress at t of 0 to 1; s is the overshoot of the Back eases
        internal static float Evaluate(Ease ease, float t, float s)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutQuart: return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: return (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1;
                default: return t;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease, float overshoot) where T : Tween
        {
            tween.overshoot = overshoot;
            return tween.SetEase(ease);
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        // -1 loops forever
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween tween) => tween.killed = true;

        public static bool IsPlaying(this Tween tween) => !tween.killed;

        // tweens play as they are made
        public static T Play<T>(this T tween) where T : Tween => tween;
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(object target, float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue) =>
            new Tweener(target, duration, getter, setter, (start, progress) => start + (endValue - start) * progress);

        public static Tweener DOLocalMoveX(this Transform transform, float endValue, float duration) =>
            To(transform, duration, () => new Vector3(transform.localPosition.x, 0), v => transform.localPosition = new Vector3(v.x, transform.localPosition.y, transform.localPosition.z), new Vector3(endValue, 0));

        public static Tweener DOLocalMoveY(this Transform transform, float endValue, float duration) =>
            To(transform, duration, () => new Vector3(transform.localPosition.y, 0), v => transform.localPosition = new Vector3(transform.localPosition.x, v.x, transform.localPosition.z), new Vector3(endValue, 0));

        public static Tweener DOLocalMove(this Transform transform, Vector3 endValue, float duration) =>
            To(transform, duration, () => transform.localPosition, v => transform.localPosition = v, endValue);

        public static Tweener DOMove(this Transform transform, Vector3 endValue, float duration) =>
            To(transform, duration, () => transform.position, v => transform.position = v, endValue);

        public static Tweener DOLocalRotate(this Transform transform, Vector3 endValue, float duration) =>
            To(transform, duration, () => transform.localEulerAngles, v => transform.localEulerAngles = v, endValue);

        public static Tweener DOScale(this Transform transform, float endValue, float duration) =>
            To(transform, duration, () => transform.localScale, v => transform.localScale = v, new Vector3(endValue, endValue, endValue));

        // swings vibrato half-turns around the start, shrinking to nothing; elasticity scales the backswings
        public static Tweener DOPunchRotation(this Transform transform, Vector3 punch, float duration, int vibrato, float elasticity) =>
            new Tweener(transform, duration, () => transform.localEulerAngles, v => transform.localEulerAngles = v, (start, progress) =>
            {
                float swing = (float)Math.Sin(vibrato * Math.PI * progress) * (1 - progress);
                return start + punch * (swing < 0 ? swing * elasticity : swing);
            });

        public static Tweener DOFade(this SpriteRenderer renderer, float endValue, float duration) =>
            To(renderer, duration, () => new Vector3(renderer.color.a, 0), v => renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, v.x), new Vector3(endValue, 0));

        // kills the tweens made on this target, not their OnComplete
        public static void DOKill(this Component target)
        {
            // DOTween's DOKill takes an optional complete flag and returns how many tweens it
            // killed; this stub has neither.
            foreach (var tween in DOTween.tweens)
                if (tween.target == target) tween.killed = true;
        }
    }
}
