// Stand-in for DOTween (DG.Tweening): tweens that interpolate each frame, with ease, loops,
// relative ends, sequences, kill and completion callbacks. Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens sit in a shared playing list that DOTween.Update steps, each reading its start value
    /// on its first step and writing eased values through a setter. A sequence takes appended
    /// tweens off that list and drives them by their offset.
    /// </summary>
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        InExpo
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum PathType
    {
        Linear
    }

    public enum PathMode
    {
        Ignore,
        Full3D
    }

    public enum ShakeRandomnessMode
    {
        Full,
        Harmonic
    }

    public class Tween
    {
        public TweenCallback onComplete;
        internal float _duration;
        internal int _loops = 1;
        internal Ease _ease = Ease.OutQuad;
        internal bool _relative;
        internal UnityEngine.Object _target;
        private float _elapsed;
        private bool _killed, _done;

        /// <summary>
        /// Stops the tween where it is; its completion callback does not fire.
        /// </summary>
        public void Kill(bool complete = false)
        {
            // The complete argument is ignored, so Kill(true) never fires onComplete here, unlike
            // DOTween, which completes the tween before killing it.
            _killed = true;
        }

        internal virtual void Goto(float time)
        {
        }

        private void Complete()
        {
            _done = true;
            Engine.Guard(() => onComplete?.Invoke());
        }

        internal float Eased(float t)
            => _ease == Ease.Linear ? t : _ease == Ease.InExpo ? (t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1))) : 1 - (1 - t) * (1 - t);

        /// <summary>
        /// Moves the tween on; false once it has ended, was killed or lost its target.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            if (_killed || _done || (_target is object && _target == null))
            {
                return false;
            }
            _elapsed += deltaTime;
            bool end = _loops >= 0 && _elapsed >= _duration * _loops - 1e-5f;
            Goto(end ? _duration : _elapsed % _duration);
            if (end)
            {
                Complete();
            }
            return !end;
        }

        /// <summary>
        /// Plays the tween inside a sequence up to the given time, completing it once.
        /// </summary>
        internal void Within(float time)
        {
            if (!_done && !_killed)
            {
                Goto(Math.Min(time, _duration));
                if (time >= _duration - 1e-5f)
                {
                    Complete();
                }
            }
        }
    }

    public class Tweener : Tween
    {
        internal Func<Vector3> _get;
        internal Action<Vector3> _set;
        internal Func<Vector3, float, Vector3> _at;
        internal Vector3 _end;
        private Vector3 _start;
        private bool _begun;

        /// <summary>
        /// The start value is read when the tween first plays.
        /// </summary>
        internal override void Goto(float time)
        {
            if (!_begun)
            {
                _begun = true;
                _start = _get();
                _end = _relative ? _start + _end : _end;
            }
            float t = Eased(_duration <= 0 ? 1 : Math.Clamp(time / _duration, 0, 1));
            _set(_at != null ? _at(_start, t) : Vector3.LerpUnclamped(_start, _end, t));
        }
    }

    public class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> _items = new List<(float, Tween)>();

        public Sequence Append(Tween tween)
        {
            DOTween.Playing.Remove(tween);
            _items.Add((_duration, tween));
            _duration += tween._duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            _duration += interval;
            return this;
        }

        public Sequence Play() => this;

        internal override void Goto(float time)
        {
            foreach (var (at, tween) in _items)
            {
                if (time >= at)
                {
                    tween.Within(time - at);
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Playing = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            Playing.Add(tween);
            return tween;
        }

        internal static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
            => Add(new Tweener { _target = target, _get = get, _set = set, _end = end, _duration = duration });

        internal static void Update(float deltaTime)
        {
            foreach (var tween in Playing.ToArray())
            {
                if (!tween.Advance(deltaTime))
                {
                    Playing.Remove(tween);
                }
            }
        }

        internal static void KillAll() => Playing.Clear();
    }

    public static class ShortcutExtensions
    {
        private static Vector3 Alpha(float a) => new Vector3(a, 0, 0);

        public static Tweener DOFade(this Image target, float endValue, float duration)
            => DOTween.To(target, () => Alpha(target.color.a), v =>
            {
                var c = target.color;
                c.a = v.x;
                target.color = c;
            }, Alpha(endValue), duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => DOTween.To(target, () => Alpha(target.alpha), v => target.alpha = v.x, Alpha(endValue), duration);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
            => DOTween.To(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        /// <summary>
        /// snapping is ignored here, unlike DOTween, which rounds the moved values to whole numbers
        /// when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        /// <summary>
        /// Turns through the Euler angles themselves, so 360 degrees is a whole turn.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => DOTween.To(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration);

        /// <summary>
        /// Random offsets that shrink to nothing when fadeOut is set; ends at the start scale.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut, ShakeRandomnessMode randomnessMode)
        {
            // vibrato, randomness and randomnessMode are ignored here; offsets are fresh random
            // values each frame, unlike DOTween's shake, which uses vibrato to set how many shakes
            // occur.
            var tween = DOTween.To(target, () => target.localScale, v => target.localScale = v, Vector3.zero, duration);
            tween._ease = Ease.Linear;
            tween._at = (start, t) => t >= 1 ? start
                : start + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * strength * (fadeOut ? 1 - t : 1);
            return tween;
        }

        /// <summary>
        /// Straight lines from the current position through the points, at an even speed.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            // pathType, pathMode and resolution are ignored here; the path is always straight
            // segments.
            var tween = DOTween.To(target, () => target.position, v => target.position = v, Vector3.zero, duration);
            tween._at = (start, t) =>
            {
                var points = new List<Vector3> { start };
                points.AddRange(path);
                float length = 0;
                for (int i = 1; i < points.Count; i++)
                {
                    length += Vector3.Distance(points[i - 1], points[i]);
                }
                float left = t * length;
                for (int i = 1; i < points.Count; i++)
                {
                    float step = Vector3.Distance(points[i - 1], points[i]);
                    if (left <= step && step > 0)
                    {
                        return Vector3.LerpUnclamped(points[i - 1], points[i], left / step);
                    }
                    left -= step;
                }
                return points[points.Count - 1];
            };
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween._ease = ease;
            return tween;
        }

        public static T SetRelative<T>(this T tween, bool isRelative) where T : Tween
        {
            tween._relative = isRelative;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween._loops = loops;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
