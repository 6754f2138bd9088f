// A small replacement of the DOTween tween library (DG.Tweening), for running the game without Unity.
// This file holds the tween itself, the settings that chain on it, the enums and the DOTween manager
// that Host.Frame drives through ManualUpdate.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    /// <summary>A running tween. It plays from its creation and is killed once complete.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onStart, onComplete;
        /// <summary>Called when the tween starts: reads the start value and returns the setter of progress.</summary>
        internal Func<Action<float>> begin;

        private Action<float> apply;
        private bool active = true, started;
        private double waited, position;

        public bool IsActive() => active;

        /// <summary>Kills the tween; with complete it first goes to its end value and runs OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (!complete || TargetDestroyed()) { active = false; return; }
            if (!started) Start();
            if (active) Finish();
        }

        /// <summary>Goes to the end value, runs OnComplete and kills the tween.</summary>
        public void Complete() => Kill(true);

        private bool TargetDestroyed() => target is UnityEngine.Object o && o == null;

        private void Start()
        {
            started = true;
            apply = begin();
            onStart?.Invoke();
        }

        internal void Update(float dt)
        {
            if (!active) return;
            if (TargetDestroyed()) { active = false; return; }
            if (!started)
            {
                waited += dt;
                if (waited < delay - 1e-5) return;
                dt = (float)(waited - delay);
                if (dt < 0) dt = 0;
                Start();
                if (!active) return;
            }
            position += dt;
            if (duration <= 0 || (loops > 0 && position >= (double)duration * loops - 1e-5))
            {
                Finish();
                return;
            }
            int loop = (int)(position / duration);
            apply(Progress(loop, (float)(position / duration - loop)));
        }

        private float Progress(int loop, float part)
        {
            bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
            float eased = Eases.Evaluate(ease, back ? 1 - part : part);
            return loopType == LoopType.Incremental ? eased + loop : eased;
        }

        private void Finish()
        {
            apply(Progress(loops > 0 ? loops - 1 : 0, 1));
            active = false;
            onComplete?.Invoke();
        }
    }

    public abstract class Tweener : Tween { }

    /// <summary>Chained settings; each returns the tween it was called on.</summary>
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        /// <summary>loops -1 repeats forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        /// <summary>Advances every tween by deltaTime; tweens made meanwhile start at the next update.</summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            // unscaledDeltaTime is ignored here and every tween advances by deltaTime. DOTween's
            // ManualUpdate advances only tweens set to UpdateType.Manual, and uses the unscaled
            // time for tweens that ignore the time scale.
            tweens.RemoveAll(t => !t.IsActive());
            foreach (Tween t in tweens.ToArray()) t.Update(deltaTime);
            tweens.RemoveAll(t => !t.IsActive());
        }

        /// <summary>Kills every tween and returns how many there were.</summary>
        public static int KillAll(bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.IsActive()) { count++; t.Kill(complete); }
            tweens.RemoveAll(t => !t.IsActive());
            return count;
        }

        /// <summary>Kills the tweens whose target is target and returns how many there were.</summary>
        public static int Kill(object target, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.IsActive() && ReferenceEquals(t.target, target)) { count++; t.Kill(complete); }
            return count;
        }
    }

    /// <summary>The ease curves: progress 0..1 in, eased progress out (0 gives 0 and 1 gives 1 exactly).</summary>
    internal static class Eases
    {
        private const float Back = 1.70158f, Pi = (float)Math.PI;

        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0) return 0;
            if (t >= 1) return 1;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Cos(t * Pi / 2);
                case Ease.OutSine: return Sin(t * Pi / 2);
                case Ease.InOutSine: return -(Cos(Pi * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return Pow(t, 4);
                case Ease.OutQuart: return 1 - Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * Pow(t, 4) : 1 - Pow(-2 * t + 2, 4) / 2;
                case Ease.InQuint: return Pow(t, 5);
                case Ease.OutQuint: return 1 - Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * Pow(t, 5) : 1 - Pow(-2 * t + 2, 5) / 2;
                case Ease.InExpo: return Pow(2, 10 * t - 10);
                case Ease.OutExpo: return 1 - Pow(2, -10 * t);
                case Ease.InOutExpo: return t < 0.5f ? Pow(2, 20 * t - 10) / 2 : (2 - Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - Pow(-2 * t + 2, 2)) + 1) / 2;
                case Ease.InElastic: return -Pow(2, 10 * t - 10) * Sin((t * 10 - 10.75f) * 2 * Pi / 3);
                case Ease.OutElastic: return Pow(2, -10 * t) * Sin((t * 10 - 0.75f) * 2 * Pi / 3) + 1;
                case Ease.InOutElastic:
                    return t < 0.5f
                        ? -(Pow(2, 20 * t - 10) * Sin((20 * t - 11.125f) * 2 * Pi / 4.5f)) / 2
                        : Pow(2, -20 * t + 10) * Sin((20 * t - 11.125f) * 2 * Pi / 4.5f) / 2 + 1;
                case Ease.InBack: return (Back + 1) * t * t * t - Back * t * t;
                case Ease.OutBack: return 1 + (Back + 1) * Pow(t - 1, 3) + Back * Pow(t - 1, 2);
                case Ease.InOutBack:
                    {
                        const float c = Back * 1.525f;
                        return t < 0.5f
                            ? Pow(2 * t, 2) * ((c + 1) * 2 * t - c) / 2
                            : (Pow(2 * t - 2, 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2;
                    }
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                default: return 1 - (1 - t) * (1 - t); // OutQuad
            }
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }

        private static float Sin(float f) => (float)Math.Sin(f);
        private static float Cos(float f) => (float)Math.Cos(f);
        private static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The tween the shortcuts return: T1 is the value tweened, T2 the end value given.</summary>
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 endValue;
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
    public struct QuaternionOptions { }
    public struct PathOptions { }
}
