// Stand-in for DOTween: tweens move a value each frame over their duration (linear), in scaled time
// unless SetUpdate(true).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public class Tweener
    {
        internal float from, to, duration, elapsed;
        internal Action<float> setter;
        internal UnityEngine.Object target;
        internal bool unscaled;

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(new Tweener { from = getter(), to = endValue, duration = duration, setter = v => setter(v) });

        internal static Tweener Add(Tweener t)
        {
            tweens.Add(t);
            return t;
        }

        internal static void Step(float scaled, float unscaled)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!ReferenceEquals(t.target, null) && t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += t.unscaled ? unscaled : scaled;
                // Progress moves the value linearly, whereas DOTween eases with OutQuad unless
                // another ease is set.
                float k = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.setter(t.from + (t.to - t.from) * k);
                if (k >= 1) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            DOTween.Add(new Tweener { from = target.localScale.x, to = endValue, duration = duration, target = target, setter = v => { Vector3 s = target.localScale; s.x = v; target.localScale = s; } });

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            DOTween.Add(new Tweener { from = target.localScale.y, to = endValue, duration = duration, target = target, setter = v => { Vector3 s = target.localScale; s.y = v; target.localScale = s; } });
    }
}
