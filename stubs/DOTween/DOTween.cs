// Stand-in for DOTween (DG.Tweening): only the tweens the scripts start (DOMove, DOScale,
// DOLocalMoveX, OnComplete). Tweens advance on UnityEngine.Engine.Tick, move linearly from the
// value the target has when the tween starts, set the exact end value at the end and then fire
// OnComplete. A tween whose target was destroyed stops silently.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal Action capture;          // reads the start value on the first tick
        internal Action<float> apply;     // sets the value for a progress of 0..1
        internal TweenCallback onComplete;

        static readonly List<Tween> running = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            running.Add(tween);
            // Exactly one subscription, restored if the engine was reset in between.
            Engine.Tick -= Advance;
            Engine.Tick += Advance;
            return tween;
        }

        static void Advance(float deltaTime)
        {
            foreach (Tween t in running.ToArray())
            {
                if (t.target == null || t.target.gameObject == null)
                {
                    running.Remove(t);
                    continue;
                }
                if (!t.started)
                {
                    t.capture();
                    t.started = true;
                }
                t.elapsed += deltaTime;
                if (t.elapsed < t.duration)
                {
                    t.apply(t.elapsed / t.duration);
                    continue;
                }
                t.apply(1f);
                running.Remove(t);
                if (t.onComplete != null) t.onComplete();
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            Tweener t = new Tweener { target = target, duration = duration };
            t.capture = () => from = target.position;
            t.apply = p => target.position = p >= 1f ? endValue : Lerp(from, endValue, p);
            return Tween.Add(t);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            Tweener t = new Tweener { target = target, duration = duration };
            t.capture = () => from = target.localScale;
            t.apply = p => target.localScale = p >= 1f ? endValue : Lerp(from, endValue, p);
            return Tween.Add(t);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            Tweener t = new Tweener { target = target, duration = duration };
            t.capture = () => from = target.localPosition.x;
            t.apply = p =>
            {
                Vector3 v = target.localPosition;
                v.x = p >= 1f ? endValue : from + (endValue - from) * p;
                target.localPosition = v;
            };
            return Tween.Add(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // WareHouse imports this namespace without using anything from it; a namespace exists only
    // when it holds a type, so this placeholder keeps the `using` valid.
    internal static class PathCorePlaceholder
    {
    }
}
