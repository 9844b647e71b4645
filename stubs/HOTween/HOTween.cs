// Stand-in for HOTween (Holoville.HOTween): tweens of an object's named fields and properties over game time.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        private static HOTweenComponent ticker;
        private static bool permanent;

        /// <summary>
        /// Only the first argument is kept here and the other two are ignored; HOTween itself uses
        /// the second to rename its object to show the running tween count and the third to
        /// activate its overwrite manager.
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
        {
            permanent = permanentInstance;
        }

        public static Tweener To(object target, float duration, string propName, object endVal)
        {
            return To(target, duration, new TweenParms().Prop(propName, endVal));
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            if (ticker == null)
            {
                tweens.Clear();
                var go = new GameObject("HOTween");
                if (permanent) UnityEngine.Object.DontDestroyOnLoad(go);
                ticker = go.AddComponent<HOTweenComponent>();
            }
            var t = new Tweener(target, duration, parms);
            tweens.Add(t);
            return t;
        }

        public static int Kill()
        {
            int count = tweens.Count;
            tweens.Clear();
            return count;
        }

        public static int Kill(object target)
        {
            return tweens.RemoveAll(t => Equals(t.target, target));
        }

        // Sends the target's tweens to their end values and removes them.
        public static int Complete(object target)
        {
            int count = 0;
            foreach (Tweener t in tweens.ToArray())
            {
                if (!Equals(t.target, target)) continue;
                tweens.Remove(t);
                t.Apply(1f);
                t.Completed();
                count++;
            }
            return count;
        }

        internal static void Update(HOTweenComponent from, float deltaTime)
        {
            if (from != ticker) return;
            foreach (Tweener t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                if (t.target is UnityEngine.Object && (UnityEngine.Object)t.target == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += deltaTime;
                if (t.elapsed >= t.duration) tweens.Remove(t);
                t.Apply(t.duration <= 0 ? 1f : Math.Min(t.elapsed / t.duration, 1f));
                if (t.elapsed >= t.duration) t.Completed();
            }
        }

        internal static void Dropped(HOTweenComponent from)
        {
            if (from != ticker) return;
            tweens.Clear();
            ticker = null;
        }
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propName, object endValOrPlugin)
        {
            props.Add(new KeyValuePair<string, object>(propName, endValOrPlugin));
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback function)
        {
            onComplete = function;
            return this;
        }
    }

    public class Tweener
    {
        internal readonly object target;
        internal readonly float duration;
        internal float elapsed;
        private readonly List<PropertyTween> props = new List<PropertyTween>();
        private readonly TweenDelegate.TweenCallback onComplete;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            onComplete = parms.onComplete;
            foreach (KeyValuePair<string, object> p in parms.props)
            {
                PropertyTween prop = PropertyTween.Make(target, p.Key, p.Value);
                if (prop != null) props.Add(prop);
            }
        }

        public void Kill()
        {
            HOTween.tweens.Remove(this);
        }

        internal void Completed()
        {
            if (onComplete == null) return;
            try
            {
                onComplete();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Applies the progress (0 to 1) through the default ease, out-expo.
        internal void Apply(float t)
        {
            float eased = t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            foreach (PropertyTween p in props) p.Apply(target, eased);
        }
    }
}

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween.Plugins
{
    // One named field or property of the target, with the value type's interpolation; the start
    // value is read when the tween is made.
    internal class PropertyTween
    {
        private PropertyInfo property;
        private FieldInfo field;
        private Func<float, object> at;

        internal static PropertyTween Make(object target, string name, object endVal)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var p = new PropertyTween { property = target.GetType().GetProperty(name, flags) };
            if (p.property == null) p.field = target.GetType().GetField(name, flags);
            if (p.property == null && p.field == null)
            {
                Debug.LogWarning("HOTween: " + target + " has no field or property named " + name);
                return null;
            }
            object start = p.property != null ? p.property.GetValue(target, null) : p.field.GetValue(target);
            if (endVal is Quaternion)
            {
                Vector3 a = ((Quaternion)start).eulerAngles, b = ((Quaternion)endVal).eulerAngles;
                Vector3 change = new Vector3(ShortTurn(b.x - a.x), ShortTurn(b.y - a.y), ShortTurn(b.z - a.z));
                p.at = t => Quaternion.Euler(a + change * t);
            }
            else if (endVal is Vector3)
            {
                Vector3 a = (Vector3)start, b = (Vector3)endVal;
                p.at = t => a + (b - a) * t;
            }
            else
            {
                float a = Convert.ToSingle(start), b = Convert.ToSingle(endVal);
                p.at = t => a + (b - a) * t;
            }
            return p;
        }

        private static float ShortTurn(float delta)
        {
            delta %= 360f;
            if (delta > 180f) delta -= 360f;
            else if (delta < -180f) delta += 360f;
            return delta;
        }

        internal void Apply(object target, float t)
        {
            if (property != null) property.SetValue(target, at(t), null);
            else field.SetValue(target, at(t));
        }
    }
}

namespace Holoville.HOTween
{
    // The hidden component that ticks every HOTween tween once a frame.
    public class HOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            HOTween.Update(this, Time.deltaTime);
        }

        private void OnDestroy()
        {
            HOTween.Dropped(this);
        }
    }
}
