// Stand-in for DOTween (DG.Tweening): a tween moves its value from start to end over its duration
// along its ease, one step each frame of the player loop, and calls its callbacks when done.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>OutQuad, the default ease, comes first, so a field left unset eases with it.</summary>
    public enum Ease
    {
        OutQuad,
        Linear,
        InBack,
        OutBack,
    }

    public class Tween
    {
        internal Action<Vector3> Setter;
        internal Vector3 Start;
        internal Vector3 End;
        internal float Duration;
        internal Ease Easing = Ease.OutQuad;
        internal GameObject Link;
        internal bool Linked;
        internal bool Paused;
        internal bool Killed;
        private float _elapsed;

        public TweenCallback onComplete;

        public void Kill() => Killed = true;

        public void Pause() => Paused = true;

        public void Play() => Paused = false;

        internal void Step(float deltaTime)
        {
            if (Linked && !Link)
                Killed = true;
            if (Killed || Paused)
                return;
            _elapsed += deltaTime;
            var t = Duration <= 0f ? 1f : Mathf.Min(1f, _elapsed / Duration);
            Setter(Vector3.LerpUnclamped(Start, End, Evaluate(Easing, t)));
            if (t < 1f)
                return;
            Killed = true;
            onComplete?.Invoke();
        }

        private static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return (back + 1f) * t * t * t - back * t * t;
                case Ease.OutBack: return 1f + (back + 1f) * (float)Math.Pow(t - 1f, 3) + back * (float)Math.Pow(t - 1f, 2);
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween
    {
    }

    /// <summary>The stand-in's own script that steps every tween once a frame.</summary>
    internal sealed class TweenDriver : MonoBehaviour
    {
        private static TweenDriver _instance;
        private readonly List<Tween> _tweens = new List<Tween>();

        public static Tweener Create(Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            if (!_instance || !Engine.InScene(_instance.gameObject))
                _instance = new GameObject("[DOTween]").AddComponent<TweenDriver>();
            // The start value is read here, when the tween is made. DOTween reads it when the
            // tween starts playing, so in this stub a value changed before the next frame is
            // tweened from its old value.
            var tween = new Tweener { Setter = setter, Start = getter(), End = end, Duration = duration };
            _instance._tweens.Add(tween);
            return tween;
        }

        private void Update()
        {
            foreach (var tween in _tweens.ToList())
                tween.Step(Time.deltaTime);
            _tweens.RemoveAll(tween => tween.Killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.Easing = ease;
            return tween;
        }

        /// <summary>The tween dies with the object.</summary>
        public static T SetLink<T>(this T tween, GameObject gameObject) where T : Tween
        {
            tween.Link = gameObject;
            tween.Linked = true;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        /// <summary>Starts from the value given, set at once, instead of the current one.</summary>
        public static T From<T>(this T tween, float fromValue) where T : Tween =>
            tween.From(new Vector3(fromValue, fromValue, fromValue));

        public static T From<T>(this T tween, Vector3 fromValue) where T : Tween
        {
            tween.Start = fromValue;
            tween.Setter(fromValue);
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            TweenDriver.Create(() => Vector3.one * target.alpha, v => target.alpha = v.x, Vector3.one * endValue, duration);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            TweenDriver.Create(() => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            TweenDriver.Create(() => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(Vector3.one * endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            TweenDriver.Create(() => Vector3.one * target.localPosition.y,
                v => target.localPosition = new Vector3(target.localPosition.x, v.x, target.localPosition.z),
                Vector3.one * endValue, duration);

        /// <summary>
        /// This stub slerps between the start and end rotations and passes the tweened value in as
        /// the slerp fraction. So From(x) does not set a starting angle as it does in DOTween: it
        /// sets the rotation to fraction x of the way.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localRotation;
            var to = Quaternion.Euler(endValue);
            return TweenDriver.Create(() => Vector3.zero, v => target.localRotation = Quaternion.Slerp(from, to, v.x),
                Vector3.one, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) =>
            TweenDriver.Create(() => Vector3.one * target.anchoredPosition.y,
                v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.x),
                Vector3.one * endValue, duration);
    }
}
