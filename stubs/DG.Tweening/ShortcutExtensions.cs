// A small replacement of the DOTween tween library (DG.Tweening), for running the game without Unity.
// This file holds the DO... shortcuts the game calls on transforms, renderers, UI graphics and materials.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        #region Moves and scales

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Make<Vector3, VectorOptions>(t, duration, endValue, Lerp(() => t.position, v => t.position = Snap(v, snapping), a => endValue));

        public static TweenerCore<float, float, FloatOptions> DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, 0, endValue, duration, snapping, () => t.position, v => t.position = v);

        public static TweenerCore<float, float, FloatOptions> DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, 1, endValue, duration, snapping, () => t.position, v => t.position = v);

        public static TweenerCore<float, float, FloatOptions> DOMoveZ(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, 2, endValue, duration, snapping, () => t.position, v => t.position = v);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Make<Vector3, VectorOptions>(t, duration, endValue, Lerp(() => t.localPosition, v => t.localPosition = Snap(v, snapping), a => endValue));

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, 0, endValue, duration, snapping, () => t.localPosition, v => t.localPosition = v);

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, 1, endValue, duration, snapping, () => t.localPosition, v => t.localPosition = v);

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveZ(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, 2, endValue, duration, snapping, () => t.localPosition, v => t.localPosition = v);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, Vector3 endValue, float duration) =>
            Make<Vector3, VectorOptions>(t, duration, endValue, Lerp(() => t.localScale, v => t.localScale = v, a => endValue));

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<float, float, FloatOptions> DOScaleX(this Transform t, float endValue, float duration) =>
            Axis(t, 0, endValue, duration, false, () => t.localScale, v => t.localScale = v);

        public static TweenerCore<float, float, FloatOptions> DOScaleY(this Transform t, float endValue, float duration) =>
            Axis(t, 1, endValue, duration, false, () => t.localScale, v => t.localScale = v);

        public static TweenerCore<float, float, FloatOptions> DOScaleZ(this Transform t, float endValue, float duration) =>
            Axis(t, 2, endValue, duration, false, () => t.localScale, v => t.localScale = v);

        /// <summary>Moves localPosition from where it is through each point in turn, at constant speed.</summary>
        public static TweenerCore<Vector3, Vector3[], PathOptions> DOLocalPath(this Transform t, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // gizmoColor and pathMode are ignored here. In DOTween they only set the editor gizmo
            // and the look-at orientation along the path.
            return Make<Vector3, Vector3[], PathOptions>(t, duration, path, () =>
            {
                var points = new List<Vector3> { t.localPosition };
                points.AddRange(path);
                if (pathType == PathType.CatmullRom) points = CatmullRom(points, Math.Max(1, resolution));
                var lengths = new float[points.Count];
                for (int i = 1; i < points.Count; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
                float total = lengths[points.Count - 1];
                return p =>
                {
                    if (p >= 1 || total <= 0) { t.localPosition = points[points.Count - 1]; return; }
                    float d = Mathf.Clamp(p, 0, 1) * total;
                    int i = 1;
                    while (i < points.Count - 1 && lengths[i] < d) i++;
                    float seg = lengths[i] - lengths[i - 1];
                    t.localPosition = seg <= 0 ? points[i] : Vector3.LerpUnclamped(points[i - 1], points[i], (d - lengths[i - 1]) / seg);
                };
            });
        }

        private static List<Vector3> CatmullRom(List<Vector3> p, int resolution)
        {
            var result = new List<Vector3> { p[0] };
            for (int i = 0; i < p.Count - 1; i++)
            {
                Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, p.Count - 1)];
                for (int s = 1; s <= resolution; s++)
                {
                    float u = (float)s / resolution, u2 = u * u, u3 = u2 * u;
                    result.Add(0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (3 * p1 - p0 - 3 * p2 + p3) * u3));
                }
            }
            return result;
        }

        #endregion

        #region Rotations

        /// <summary>Tweens the world euler angles.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, endValue, duration, mode, () => t.eulerAngles, v => t.eulerAngles = v);

        /// <summary>Tweens the local euler angles.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, endValue, duration, mode, () => t.localEulerAngles, v => t.localEulerAngles = v);

        private static TweenerCore<Vector3, Vector3, VectorOptions> Rotate(Transform t, Vector3 endValue, float duration, RotateMode mode,
            Func<Vector3> get, Action<Vector3> set)
        {
            // WorldAxisAdd and LocalAxisAdd add endValue to the euler angles here. DOTween instead
            // turns the rotation about the world or local axes.
            Func<Vector3, Vector3> end;
            if (mode == RotateMode.FastBeyond360) end = a => endValue;
            else if (mode == RotateMode.Fast)
                end = a => new Vector3(a.x + Mathf.DeltaAngle(a.x, endValue.x), a.y + Mathf.DeltaAngle(a.y, endValue.y), a.z + Mathf.DeltaAngle(a.z, endValue.z));
            else end = a => a + endValue; // WorldAxisAdd, LocalAxisAdd: endValue is added to the angles
            return Make<Vector3, VectorOptions>(t, duration, endValue, Lerp(get, set, end));
        }

        #endregion

        #region Shakes and punches

        public static TweenerCore<Vector3, Vector3[], NoOptions> DOShakePosition(this Transform t, float duration, float strength = 1,
            int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            t.DOShakePosition(duration, new Vector3(strength, strength, 0), vibrato, randomness, snapping, fadeOut);

        public static TweenerCore<Vector3, Vector3[], NoOptions> DOShakePosition(this Transform t, float duration, Vector3 strength,
            int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            Shake(t, duration, Shaking(strength, vibrato, duration, randomness, fadeOut), () => t.localPosition, v => t.localPosition = Snap(v, snapping));

        public static TweenerCore<Vector3, Vector3[], NoOptions> DOShakeRotation(this Transform t, float duration, float strength = 90,
            int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            t.DOShakeRotation(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);

        public static TweenerCore<Vector3, Vector3[], NoOptions> DOShakeRotation(this Transform t, float duration, Vector3 strength,
            int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            Shake(t, duration, Shaking(strength, vibrato, duration, randomness, fadeOut), () => t.localEulerAngles, v => t.localEulerAngles = v);

        public static TweenerCore<Vector3, Vector3[], NoOptions> DOShakeScale(this Transform t, float duration, float strength = 1,
            int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            t.DOShakeScale(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);

        public static TweenerCore<Vector3, Vector3[], NoOptions> DOShakeScale(this Transform t, float duration, Vector3 strength,
            int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            Shake(t, duration, Shaking(strength, vibrato, duration, randomness, fadeOut), () => t.localScale, v => t.localScale = v);

        /// <summary>Swings the local euler angles towards punch and back, less each time, ending where they began.</summary>
        public static TweenerCore<Vector3, Vector3[], NoOptions> DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            int n = Steps(vibrato, duration);
            Func<Vector3[]> offsets = () =>
            {
                var o = new Vector3[n + 1];
                for (int i = 1; i < n; i++) o[i] = punch * ((1 - (float)i / n) * (i % 2 == 1 ? 1 : -Mathf.Clamp01(elasticity)));
                return o;
            };
            return Shake(t, duration, offsets, () => t.localEulerAngles, v => t.localEulerAngles = v);
        }

        private static int Steps(int vibrato, float duration) => Math.Max(2, (int)(vibrato * duration));

        /// <summary>Random offsets within strength, the first and last zero, fading out if asked.</summary>
        private static Func<Vector3[]> Shaking(Vector3 strength, int vibrato, float duration, float randomness, bool fadeOut)
        {
            int n = Steps(vibrato, duration);
            // Randomness here scatters each axis on its own around an alternating side. DOTween
            // instead turns each shake direction by a random angle of up to randomness degrees.
            float spread = Mathf.Clamp(randomness, 0, 180) / 180;
            return () =>
            {
                var o = new Vector3[n + 1];
                for (int i = 1; i < n; i++)
                {
                    float fade = fadeOut ? 1 - (float)i / n : 1, sign = i % 2 == 1 ? 1 : -1;
                    Vector3 r = new Vector3(Wobble(sign, spread), Wobble(sign, spread), Wobble(sign, spread));
                    o[i] = Vector3.Scale(strength, r) * fade;
                }
                return o;
            };
        }

        // A value around sign (alternating sides), spread by randomness: 0 keeps it at sign, 1 anywhere in -1..1.
        private static float Wobble(float sign, float spread) => Mathf.Clamp(sign * (1 - spread) + UnityEngine.Random.Range(-1f, 1f) * spread, -1, 1);

        private static TweenerCore<Vector3, Vector3[], NoOptions> Shake(Transform t, float duration, Func<Vector3[]> makeOffsets,
            Func<Vector3> get, Action<Vector3> set)
        {
            var tween = Make<Vector3, Vector3[], NoOptions>(t, duration, null, () =>
            {
                Vector3 start = get();
                Vector3[] o = makeOffsets();
                int n = o.Length - 1;
                return p =>
                {
                    if (p <= 0 || p >= 1) { set(start); return; }
                    float f = p * n;
                    int i = Math.Min((int)f, n - 1);
                    set(start + Vector3.LerpUnclamped(o[i], o[i + 1], f - i));
                };
            });
            tween.ease = Ease.Linear;
            return tween;
        }

        #endregion

        #region Colors

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer r, float endValue, float duration) =>
            Fade(r, endValue, duration, () => r.color, c => r.color = c);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            Tint(r, endValue, duration, () => r.color, c => r.color = c);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic g, float endValue, float duration) =>
            Fade(g, endValue, duration, () => g.color, c => g.color = c);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic g, Color endValue, float duration) =>
            Tint(g, endValue, duration, () => g.color, c => g.color = c);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this TextMesh m, float endValue, float duration) =>
            Fade(m, endValue, duration, () => m.color, c => m.color = c);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this TextMesh m, Color endValue, float duration) =>
            Tint(m, endValue, duration, () => m.color, c => m.color = c);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material m, float endValue, float duration) =>
            Fade(m, endValue, duration, () => m.color, c => m.color = c);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material m, Color endValue, float duration) =>
            Tint(m, endValue, duration, () => m.color, c => m.color = c);

        private static TweenerCore<Color, Color, ColorOptions> Fade(UnityEngine.Object target, float endValue, float duration, Func<Color> get, Action<Color> set) =>
            Make<Color, ColorOptions>(target, duration, new Color(0, 0, 0, endValue), Lerp(get, set, a => new Color(a.r, a.g, a.b, endValue)));

        private static TweenerCore<Color, Color, ColorOptions> Tint(UnityEngine.Object target, Color endValue, float duration, Func<Color> get, Action<Color> set) =>
            Make<Color, ColorOptions>(target, duration, endValue, Lerp(get, set, a => endValue));

        #endregion

        #region Kill

        /// <summary>Kills the tweens on this object; with complete they first jump to their end and run OnComplete.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);

        #endregion

        #region Helpers

        private static TweenerCore<T, T, O> Make<T, O>(UnityEngine.Object target, float duration, T endValue, Func<Action<float>> begin) where O : struct =>
            Make<T, T, O>(target, duration, endValue, begin);

        private static TweenerCore<T1, T2, O> Make<T1, T2, O>(UnityEngine.Object target, float duration, T2 endValue, Func<Action<float>> begin) where O : struct
        {
            var tween = new TweenerCore<T1, T2, O> { target = target, duration = duration, begin = begin, endValue = endValue };
            return DOTween.Add(tween);
        }

        // One axis of a vector property, the other axes left to whatever else moves them.
        private static TweenerCore<float, float, FloatOptions> Axis(Transform t, int axis, float endValue, float duration, bool snapping,
            Func<Vector3> get, Action<Vector3> set)
        {
            Func<Action<float>> begin = () =>
            {
                float a = get()[axis];
                return p =>
                {
                    Vector3 v = get();
                    v[axis] = p == 1f ? endValue : a + (endValue - a) * p;
                    if (snapping) v[axis] = Mathf.Round(v[axis]);
                    set(v);
                };
            };
            return Make<float, FloatOptions>(t, duration, endValue, begin);
        }

        // Reads the start when the tween starts, works out the end from it, and sets start + (end - start) * progress.
        private static Func<Action<float>> Lerp(Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) => () =>
        {
            Vector3 a = get(), b = end(a);
            return p => set(p == 1f ? b : a + (b - a) * p);
        };

        private static Func<Action<float>> Lerp(Func<Color> get, Action<Color> set, Func<Color, Color> end) => () =>
        {
            Color a = get(), b = end(a);
            return p => set(p == 1f ? b : new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p));
        };

        private static Vector3 Snap(Vector3 v, bool snapping) =>
            snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;

        #endregion
    }
}
