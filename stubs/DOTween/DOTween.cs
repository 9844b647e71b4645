// Stand-in for DOTween (DG.Tweening): tweens of values over game time, ticked by the player loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent ticker;

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Create<float, float, FloatOptions>(getter, setter, endValue, duration, null, v => v, (a, b) => a + b, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Create<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, null, v => v, (a, b) => a + b, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Create<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, null, v => v, (a, b) => a + b, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Create<Color, Color, ColorOptions>(getter, setter, endValue, duration, null, v => v, AddColor, LerpColor);
        }

        // Tweens the alpha of a colour alone: the other channels stay what the getter gives.
        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Create<Color, Color, ColorOptions>(getter, setter, new Color(0, 0, 0, endValue), duration, null,
                v => v, AddColor, (a, b, t) => { Color c = getter(); c.a = a.a + (b.a - a.a) * t; return c; });
        }

        public static Sequence Sequence()
        {
            EnsureTicker();
            var s = new Sequence();
            tweens.Add(s);
            return s;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !Matches(t, targetOrId)) continue;
                if (complete) t.Complete();
                KillTween(t);
                count++;
            }
            return count;
        }

        public static int KillAll(bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (complete) t.Complete();
                KillTween(t);
                count++;
            }
            return count;
        }

        public static int Play(object targetOrId)
        {
            return SetPlaying(targetOrId, true, false);
        }

        public static int Pause(object targetOrId)
        {
            return SetPlaying(targetOrId, false, false);
        }

        public static int PlayAll()
        {
            return SetPlaying(null, true, true);
        }

        public static int PauseAll()
        {
            return SetPlaying(null, false, true);
        }

        private static int SetPlaying(object targetOrId, bool playing, bool all)
        {
            int count = 0;
            foreach (Tween t in tweens)
            {
                if (t.isPlaying == playing || !(all || Matches(t, targetOrId))) continue;
                t.isPlaying = playing;
                count++;
            }
            return count;
        }

        private static bool Matches(Tween t, object targetOrId)
        {
            return targetOrId != null && (Equals(targetOrId, t.id) || Equals(targetOrId, t.target));
        }

        internal static TweenerCore<T1, T2, TPlugOptions> Create<T1, T2, TPlugOptions>(DOGetter<T1> getter, DOSetter<T1> setter,
            T2 endValue, float duration, object target, Func<T1, T2> read, Func<T2, T2, T2> add, Func<T2, T2, float, T1> lerp)
            where TPlugOptions : struct
        {
            EnsureTicker();
            var t = new TweenerCore<T1, T2, TPlugOptions>
            {
                getter = getter, setter = setter, endValue = endValue, duration = duration, target = target,
                read = read, add = add, lerp = lerp, easeType = Ease.OutQuad
            };
            tweens.Add(t);
            return t;
        }

        private static Color AddColor(Color a, Color b)
        {
            return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
        }

        internal static Color LerpColor(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        internal static void KillTween(Tween t)
        {
            t.active = false;
            tweens.Remove(t);
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e);
            }
        }

        // As the library does, the first tween makes a hidden object kept across scenes whose
        // component moves every tween each frame; when it is gone (all objects destroyed), the
        // tweens it moved are dropped and a new one is made.
        private static void EnsureTicker()
        {
            if (ticker != null) return;
            tweens.Clear();
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            ticker = go.AddComponent<DOTweenComponent>();
        }

        internal static void Update(DOTweenComponent from, float deltaTime)
        {
            if (from != ticker) return;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target is UnityEngine.Object && (UnityEngine.Object)t.target == null)
                {
                    KillTween(t);
                    continue;
                }
                if (!t.isPlaying) continue;
                float dt = deltaTime;
                if (t.elapsedDelay < t.delay)
                {
                    t.elapsedDelay += dt;
                    if (t.elapsedDelay < t.delay) continue;
                    dt = t.elapsedDelay - t.delay;
                    t.elapsedDelay = t.delay;
                }
                t.Goto(t.fullPosition + dt, true);
            }
        }

        internal static void Dropped(DOTweenComponent from)
        {
            if (from != ticker) return;
            tweens.Clear();
            ticker = null;
        }
    }
}

namespace DG.Tweening.Core
{
    // The hidden component that ticks every DOTween tween once a frame.
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            // Ticks only in Update with Time.deltaTime; DOTween also offers late, fixed, manual
            // and timescale-independent updates and its own global and per-tween time scales, none
            // of which this stub applies.
            DOTween.Update(this, Time.deltaTime);
        }

        private void OnDestroy()
        {
            DOTween.Dropped(this);
        }
    }
}
