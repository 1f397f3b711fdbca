// Stand-in for DOTween (DG.Tweening): a small working tween engine covering only the calls the game's scripts make.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only these eight eases exist in this stub; DOTween's Ease enum has many more, such as the
    /// Cubic, Expo, Elastic and Bounce families.
    /// </summary>
    public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InOutQuint }

    /// <summary>
    /// DOTween also has the WorldAxisAdd and LocalAxisAdd rotate modes, which this stub leaves out.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }

    /// <summary>
    /// DOTween's Incremental loop type is not available here.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public delegate void DOSetter<T>(T pNewValue);

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool relative;
        internal bool started;
        internal bool active = true;

        // Advances by deltaTime; returns true when the tween has finished.
        internal abstract bool Advance(float deltaTime);

        internal abstract void Complete();

        internal bool TargetDestroyed
        {
            get { return target is UnityEngine.Object unityObject && unityObject == null; }
        }
    }

    public class Tweener : Tween
    {
        internal enum Kind { Normal, RotateFast, Punch }

        private readonly Func<float[]> getter;
        private readonly Action<float[]> setter;
        private readonly float[] given;
        private readonly Kind kind;
        private readonly bool snapping;
        private readonly int vibrato;
        private readonly float elasticity;
        private float[] startValues;
        private float[] endValues;

        internal Tweener(object target, Func<float[]> getter, Action<float[]> setter, float[] given,
            float duration, bool snapping = false, Kind kind = Kind.Normal, int vibrato = 10, float elasticity = 1f)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.given = given;
            this.duration = duration;
            this.snapping = snapping;
            this.kind = kind;
            this.vibrato = vibrato;
            this.elasticity = elasticity;
        }

        private void Begin()
        {
            started = true;
            startValues = getter();
            endValues = new float[startValues.Length];
            for (int i = 0; i < startValues.Length; i++)
            {
                float s = startValues[i];
                if (kind == Kind.Punch)
                {
                    endValues[i] = s;
                }
                else if (relative)
                {
                    endValues[i] = s + given[i];
                }
                else if (kind == Kind.RotateFast)
                {
                    endValues[i] = s + WrapAngle(given[i] - s);
                }
                else
                {
                    endValues[i] = given[i];
                }
            }
        }

        private static float WrapAngle(float angle)
        {
            angle %= 360f;
            if (angle > 180f) angle -= 360f;
            else if (angle < -180f) angle += 360f;
            return angle;
        }

        internal override bool Advance(float deltaTime)
        {
            if (!started) Begin();
            if (duration <= 0f)
            {
                ApplyFinal();
                return true;
            }
            elapsed += deltaTime;
            int loopCount = loops == 0 ? 1 : loops;
            if (loopCount > 0 && elapsed >= duration * loopCount)
            {
                ApplyFinal();
                return true;
            }
            if (loopCount < 0 && elapsed >= 2f * duration)
            {
                elapsed %= 2f * duration; // keeps the yoyo direction while bounding the clock
            }
            int loopIndex = (int)(elapsed / duration);
            float progress = (elapsed - loopIndex * duration) / duration;
            if (progress > 1f) progress = 1f;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) progress = 1f - progress;
            Apply(progress);
            return false;
        }

        internal override void Complete()
        {
            if (!started) Begin();
            ApplyFinal();
        }

        private void ApplyFinal()
        {
            int loopCount = loops <= 0 ? 1 : loops;
            bool atEnd = loopType == LoopType.Restart || loopCount % 2 == 1;
            Set((float[])(atEnd ? endValues : startValues).Clone());
        }

        private void Apply(float progress)
        {
            float eased = DOTween.Evaluate(ease, progress);
            float[] values = new float[startValues.Length];
            if (kind == Kind.Punch)
            {
                float wave = MathF.Sin(progress * vibrato * 2f * MathF.PI) * (1f - eased);
                // Elasticity 0 never swings back past the start; 1 or more swings back fully.
                if (wave < 0f) wave *= Math.Clamp(elasticity, 0f, 1f);
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = startValues[i] + given[i] * wave;
                }
            }
            else
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = startValues[i] + (endValues[i] - startValues[i]) * eased;
                }
            }
            Set(values);
        }

        private void Set(float[] values)
        {
            if (snapping)
            {
                for (int i = 0; i < values.Length; i++) values[i] = MathF.Round(values[i]);
            }
            setter(values);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(Tweener tween)
        {
            tweens.Add(tween);
            return tween;
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            // The tween's target is the object that owns the setter delegate, so killing that
            // object with Kill or DOKill also stops this tween. In DOTween a tween made with To
            // has no target unless SetTarget is called.
            Tweener tween = new Tweener(setter.Target, () => new[] { startValue }, v => setter(v[0]),
                new[] { endValue }, duration);
            return Add(tween);
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active || !ReferenceEquals(tween.target, targetOrId)) continue;
                if (complete) tween.Complete();
                Remove(tween);
                count++;
            }
            return count;
        }

        /// <summary>
        /// The destroy argument is ignored here, and every tween is only marked inactive and
        /// dropped. In DOTween, passing true also destroys DOTween's own object and resets its
        /// settings.
        /// </summary>
        public static int Clear(bool destroy = false)
        {
            int count = tweens.Count;
            foreach (Tween tween in tweens) tween.active = false;
            tweens.Clear();
            return count;
        }

        private static void Remove(Tween tween)
        {
            tween.active = false;
            tweens.Remove(tween);
        }

        /// <summary>
        /// Tweens advance only when this method is called with a time step. DOTween instead updates
        /// its tweens itself every frame.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            if (tweens.Count == 0) return;
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active) continue;
                if (tween.TargetDestroyed || tween.Advance(deltaTime)) Remove(tween);
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2f);
                case Ease.InOutSine: return -(MathF.Cos(MathF.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
                case Ease.InOutQuint:
                    if (t < 0.5f) return 16f * t * t * t * t * t;
                    float u = 2f - 2f * t;
                    return 1f - u * u * u * u * u / 2f;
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

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T SetRelative<T>(this T tween) where T : Tween
        {
            tween.relative = true;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        private static float[] A(Vector3 v) { return new[] { v.x, v.y, v.z }; }
        private static float[] A(Vector2 v) { return new[] { v.x, v.y }; }
        private static Vector3 V3(float[] a) { return new Vector3(a[0], a[1], a[2]); }
        private static Vector2 V2(float[] a) { return new Vector2(a[0], a[1]); }

        private static Tweener Make(object target, Func<float[]> get, Action<float[]> set, float[] to,
            float duration, bool snapping = false)
        {
            return DOTween.Add(new Tweener(target, get, set, to, duration, snapping));
        }

        // One axis (0 for x, 1 for y) of a vector property; the others keep their values.
        private static Tweener Axis(object target, Func<Vector3> get, Action<Vector3> set, int axis, float endValue,
            float duration, bool snapping = false)
        {
            return Make(target, () => new[] { axis == 0 ? get().x : get().y }, v =>
            {
                Vector3 p = get();
                if (axis == 0) p.x = v[0]; else p.y = v[0];
                set(p);
            }, new[] { endValue }, duration, snapping);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => A(target.position), v => target.position = V3(v), A(endValue), duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => A(target.localPosition), v => target.localPosition = V3(v), A(endValue), duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration, snapping);
        }

        private static Tweener.Kind RotateKind(RotateMode mode)
        {
            return mode == RotateMode.Fast ? Tweener.Kind.RotateFast : Tweener.Kind.Normal;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new Tweener(target, () => A(target.eulerAngles), v => target.eulerAngles = V3(v),
                A(endValue), duration, false, RotateKind(mode)));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new Tweener(target, () => A(target.localEulerAngles), v => target.localEulerAngles = V3(v),
                A(endValue), duration, false, RotateKind(mode)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => A(target.localScale), v => target.localScale = V3(v), A(endValue), duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.localScale, v => target.localScale = v, 0, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return DOTween.Add(new Tweener(target, () => A(target.localScale), v => target.localScale = V3(v),
                A(punch), duration, false, Tweener.Kind.Punch, vibrato, elasticity));
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f, bool snapping = false)
        {
            return DOTween.Add(new Tweener(target, () => A(target.localPosition), v => target.localPosition = V3(v),
                A(punch), duration, snapping, Tweener.Kind.Punch, vibrato, elasticity));
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return DOTween.Add(new Tweener(target, () => A(target.localEulerAngles), v => target.localEulerAngles = V3(v),
                A(punch), duration, false, Tweener.Kind.Punch, vibrato, elasticity));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => A(target.anchoredPosition), v => target.anchoredPosition = V2(v), A(endValue), duration, snapping);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.anchoredPosition, v => target.anchoredPosition = v, 0, endValue, duration, snapping);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.anchoredPosition, v => target.anchoredPosition = v, 1, endValue, duration, snapping);
        }

        private static Color WithAlpha(Color c, float a)
        {
            return new Color(c.r, c.g, c.b, a);
        }

        public static Tweener DOFade(this UnityEngine.UI.Image target, float endValue, float duration)
        {
            return Make(target, () => new[] { target.color.a }, v => target.color = WithAlpha(target.color, v[0]),
                new[] { endValue }, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Make(target, () => new[] { target.color.a }, v => target.color = WithAlpha(target.color, v[0]),
                new[] { endValue }, duration);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return Make(target, () => new[] { target.volume }, v => target.volume = v[0], new[] { endValue }, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Make(target, () =>
            {
                Color c = target.color;
                return new[] { c.r, c.g, c.b, c.a };
            }, v => target.color = new Color(v[0], v[1], v[2], v[3]),
                new[] { endValue.r, endValue.g, endValue.b, endValue.a }, duration);
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return Make(target, () => new[] { target.orthographicSize }, v => target.orthographicSize = v[0],
                new[] { endValue }, duration);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
