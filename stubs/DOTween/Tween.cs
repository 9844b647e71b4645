// Stand-in for DOTween's tween types (DG.Tweening): Tween, Tweener, TweenerCore, Sequence, eases, loops and callbacks.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        OutCubic, OutQuart, OutQuint, OutExpo, OutCirc,
        InBack, OutBack, InOutBack
    }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object id;
        internal object target;
        internal float duration;
        internal float delay;
        internal float elapsedDelay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType;
        internal bool isRelative;
        internal bool isPlaying = true;
        internal bool active = true;
        internal bool startupDone;
        internal bool playedOnce;
        internal bool completed;
        internal float fullPosition;
        internal Sequence sequenceParent;
        internal TweenCallback onStart, onUpdate, onComplete;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        internal bool IsAlive
        {
            get { return active && (sequenceParent == null || sequenceParent.IsAlive); }
        }

        // Reads the start values the first time the tween is reached; false when its target is gone.
        internal abstract bool Startup();

        // Applies the eased progress t of one loop (0 = start, 1 = end); backwards when yoyoing.
        internal abstract void Apply(float t, bool callbacks);

        // Sends the tween to its end with its callbacks; tweens that loop forever have no end.
        internal void Complete()
        {
            if (active && loops >= 0 && !completed) Goto(FullDuration, true);
        }

        // Moves the tween to the given position of its whole timeline (all loops).
        internal void Goto(float to, bool callbacks)
        {
            if (!startupDone)
            {
                startupDone = true;
                if (!Startup()) { DOTween.KillTween(this); return; }
            }
            if (!playedOnce && callbacks)
            {
                playedOnce = true;
                DOTween.Fire(onStart);
                if (!IsAlive) return;
            }
            bool complete = to >= FullDuration;
            if (complete) to = FullDuration;
            fullPosition = to;
            float t = EvaluateLoop(to);
            try
            {
                Apply(t, callbacks);
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: the tween's target or field is missing, the tween is killed: " + e.Message);
                DOTween.KillTween(this);
                return;
            }
            if (!IsAlive) return;
            if (callbacks) DOTween.Fire(onUpdate);
            if (complete && !completed)
            {
                completed = true;
                if (callbacks) DOTween.Fire(onComplete);
                if (sequenceParent == null) DOTween.KillTween(this);
            }
            else if (!complete)
            {
                completed = false;
            }
        }

        // The eased progress of the loop that holds the given timeline position.
        internal float EvaluateLoop(float to)
        {
            int loop;
            float t;
            if (duration <= 0)
            {
                loop = Math.Max(loops, 1) - 1;
                t = 1;
            }
            else if (to >= FullDuration)
            {
                loop = loops - 1;
                t = 1;
            }
            else
            {
                loop = (int)Math.Floor(to / duration);
                t = (to - loop * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            return EaseCurve.Evaluate(easeType, t);
        }

        internal int LoopIndex(float to)
        {
            if (duration <= 0) return 0;
            if (to >= FullDuration) return loops - 1;
            return (int)Math.Floor(to / duration);
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        internal class Item
        {
            internal float position;
            internal Tween tween;
            internal TweenCallback callback;
            internal float End { get { return tween == null ? position : position + tween.FullDuration; } }
        }

        internal readonly List<Item> items = new List<Item>();
        private float innerPosition = -1;
        private int lastLoop;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal void Add(float atPosition, Tween t, TweenCallback callback)
        {
            if (t != null)
            {
                DOTween.tweens.Remove(t);
                atPosition += t.delay;
                t.delay = t.elapsedDelay = 0;
                if (t.loops < 0) t.loops = 1;
                t.sequenceParent = this;
            }
            var item = new Item { position = atPosition, tween = t, callback = callback };
            int i = items.Count;
            while (i > 0 && items[i - 1].position > atPosition) i--;
            items.Insert(i, item);
            duration = Math.Max(duration, item.End);
        }

        internal override bool Startup()
        {
            return true;
        }

        internal override void Apply(float t, bool callbacks)
        {
            int loop = LoopIndex(fullPosition);
            if (loop > lastLoop)
            {
                // Finish the loops that were passed, then start the new one from its beginning.
                for (; lastLoop < loop; lastLoop++)
                {
                    bool backwards = loopType == LoopType.Yoyo && lastLoop % 2 == 1;
                    MoveInside(backwards ? 0 : duration, callbacks);
                    if (!IsAlive) return;
                    if (loopType == LoopType.Restart)
                    {
                        for (int i = items.Count - 1; i >= 0; i--)
                        {
                            Tween child = items[i].tween;
                            if (child != null && child.startupDone) child.Goto(0, false);
                        }
                        innerPosition = -1;
                    }
                }
            }
            MoveInside(t * duration, callbacks);
        }

        // Moves the inner timeline from where it is to the given point, updating the tweens and
        // firing the callbacks passed on the way.
        private void MoveInside(float to, bool callbacks)
        {
            float from = innerPosition;
            innerPosition = to;
            if (to >= from)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    Item item = items[i];
                    if (to < item.position || from >= item.End || (item.tween != null && !item.tween.active)) continue;
                    if (item.tween != null) item.tween.Goto(Math.Min(to - item.position, item.tween.FullDuration), callbacks);
                    else if (callbacks && from < item.position) DOTween.Fire(item.callback);
                    if (!IsAlive) return;
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    Item item = items[i];
                    if (to >= item.End || from <= item.position || (item.tween != null && !item.tween.active)) continue;
                    if (item.tween != null) item.tween.Goto(Math.Max(to - item.position, 0), callbacks);
                    else if (callbacks && to < item.position) DOTween.Fire(item.callback);
                    if (!IsAlive) return;
                }
            }
        }

        internal void Rewind()
        {
            lastLoop = 0;
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Tween child = items[i].tween;
                if (child != null && child.startupDone) child.Goto(0, false);
            }
            innerPosition = -1;
        }
    }

    // The standard easing equations (Robert Penner's), t and result from 0 to 1.
    internal static class EaseCurve
    {
        private const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            const float halfPi = Mathf.PI / 2f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * halfPi);
                case Ease.OutSine: return (float)Math.Sin(t * halfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Mathf.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad:
                    if (t < 0.5f) return 2f * t * t;
                    return -2f * t * t + 4f * t - 1f;
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                case Ease.OutQuart: t -= 1f; return -(t * t * t * t - 1f);
                case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.OutCirc: t -= 1f; return (float)Math.Sqrt(1f - t * t);
                case Ease.InBack: return t * t * ((Back + 1f) * t - Back);
                case Ease.OutBack: t -= 1f; return t * t * ((Back + 1f) * t + Back) + 1f;
                case Ease.InOutBack:
                    {
                        const float s = Back * 1.525f;
                        t *= 2f;
                        if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                        t -= 2f;
                        return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                    }
            }
            return t;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // A tween of a value of type T1 through its getter and setter, computed as a T2.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T2 startValue, endValue;
        internal Func<T1, T2> read;
        internal Func<T2, T2, T2> add;
        internal Func<T2, T2, float, T1> lerp;

        internal override bool Startup()
        {
            if (target is UnityEngine.Object && (UnityEngine.Object)target == null) return false;
            try
            {
                startValue = read(getter());
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: the tween's target or field is missing, the tween is killed: " + e.Message);
                return false;
            }
            if (isRelative) endValue = add(startValue, endValue);
            return true;
        }

        internal override void Apply(float t, bool callbacks)
        {
            setter(lerp(startValue, endValue, t));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
    public struct QuaternionOptions { }
    public struct NoOptions { }
}
