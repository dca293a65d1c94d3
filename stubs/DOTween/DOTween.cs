// Stand-in for the DOTween library: moves, scales, colours and path walks over scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { OutQuad, Linear, InCirc }
    public enum PathType { Linear, CatmullRom }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, loopsDone;
        internal Ease ease;
        internal bool paused, started;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;

        static Tween() { Engine.Tick += Update; }

        internal static T Start<T>(T tween, object target, float duration, Action begin, Action<float> apply) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            tween.begin = begin;
            tween.apply = apply;
            running.Add(tween);
            return tween;
        }

        static void Update(float dt)
        {
            foreach (Tween t in running.ToList())
            {
                if (t.target is UnityEngine.Object o && o == null) running.Remove(t);
                else if (!t.paused && running.Contains(t)) t.Advance(dt);
            }
        }

        void Advance(float dt)
        {
            if (delay > 0)
            {
                delay -= dt;
                return;
            }
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed += dt;
            float x = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            apply(ease == Ease.Linear ? x : ease == Ease.InCirc ? 1 - (float)Math.Sqrt(1 - x * x) : x * (2 - x));
            if (x < 1) return;
            if (loops < 0 || ++loopsDone < loops)
            {
                elapsed -= duration;
                return;
            }
            running.Remove(this);
            if (onComplete != null) onComplete();
        }

        internal static void ForTarget(object target, Action<Tween> action)
        {
            foreach (Tween t in running.Where(t => t.target == target).ToList()) action(t);
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>A closed path comes back to where it started.</summary>
        public static Tweener SetOptions(this Tweener t, bool closePath) { return t; }
        /// <summary>
        /// SetLookAt ignores lookAhead in this stub and never turns the target, unlike DOTween,
        /// which orients it toward a point ahead on the path.
        /// </summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead) { return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return Tween.Start(new Tweener(), target, duration, () => from = target.position,
                x => target.position = Vector3.Lerp(from, endValue, x));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return Tween.Start(new Tweener(), target, duration, () => from = target.localScale,
                x => target.localScale = Vector3.Lerp(from, endValue, x));
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color from = default(Color);
            return Tween.Start(new Tweener(), target, duration, () => from = target.color,
                x => target.color = Color.Lerp(from, endValue, x));
        }

        /// <summary>Walks from the current position through the waypoints and back to the start,
        /// at constant speed along straight segments.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType)
        {
            // pathType and SetOptions' closePath are ignored in this stub: CatmullRom also walks
            // straight lines, and the walk always closes back to the start. DOTween curves a
            // CatmullRom path and closes it only when asked to.
            var points = new List<Vector3>();
            var lengths = new List<float>();
            return Tween.Start(new Tweener(), target, duration, () =>
            {
                points.Add(target.position);
                points.AddRange(path);
                points.Add(target.position);
                for (int i = 1; i < points.Count; i++) lengths.Add(Vector3.Distance(points[i - 1], points[i]));
            }, x =>
            {
                float left = x * lengths.Sum();
                int i = 0;
                while (i < lengths.Count - 1 && left > lengths[i]) left -= lengths[i++];
                target.position = Vector3.Lerp(points[i], points[i + 1], lengths[i] > 0 ? left / lengths[i] : 1);
            });
        }

        public static void DOPause(this Component target) { Tween.ForTarget(target, t => t.paused = true); }
        public static void DOPlay(this Component target) { Tween.ForTarget(target, t => t.paused = false); }
        public static void DORestart(this Component target, bool includeDelay)
        {
            // includeDelay is ignored in this stub and the delay and loop count are left as they
            // are, unlike DOTween, which restarts from the first loop and replays the delay when
            // includeDelay is true.
            Tween.ForTarget(target, t =>
            {
                t.elapsed = 0;
                t.paused = false;
            });
        }
    }
}
