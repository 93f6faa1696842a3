// Stand-in for the DOTween animation library (DG.Tweening): DORotate and DOMove tweens on a transform,
// and sequences that append and join them, run over the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        internal float duration, elapsed;
        internal Transform target;
        internal Action begin;
        internal Action<float> apply;
        bool begun;

        // Plays to the given time; false once the tween is over or its target is gone.
        internal virtual bool Goto(float t)
        {
            if (target == null) return false;
            if (!begun) { begun = true; begin(); }
            apply(duration <= 0 ? 1 : Mathf.Clamp01(t / duration));
            return t < duration;
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastStart;

        public Sequence Append(Tween t)
        {
            lastStart = duration;
            return Join(t);
        }

        public Sequence Join(Tween t)
        {
            DOTween.playing.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(lastStart, t));
            duration = Math.Max(duration, lastStart + t.duration);
            return this;
        }

        internal override bool Goto(float t)
        {
            foreach (var item in items.Where(i => t >= i.Key)) item.Value.Goto(t - item.Key);
            return t < duration;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();

        static DOTween()
        {
            Engine.Ticked += dt =>
            {
                foreach (var tween in playing.ToList())
                    if (!tween.Goto(tween.elapsed += dt)) playing.Remove(tween);
            };
            Engine.Resetting += () => playing.Clear();
        }

        public static Sequence Sequence() { return Play(new Sequence()); }

        internal static T Play<T>(T tween) where T : Tween
        {
            playing.Add(tween);
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Play(new Tweener
            {
                target = target, duration = duration,
                begin = () => from = target.eulerAngles,
                apply = p => target.rotation = Quaternion.Euler(Vector3.Lerp(from, endValue, p)),
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Play(new Tweener
            {
                target = target, duration = duration,
                begin = () => from = target.position,
                apply = p => target.position = Vector3.Lerp(from, endValue, p),
            });
        }
    }
}
