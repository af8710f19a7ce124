// Stand-in for DOTween (DG.Tweening), a small working replacement: tweens run on the engine loop's
// clock, read their start value on their first update, follow their ease, end exactly on the end
// value, then call OnComplete. A tween on a destroyed target is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease
    {
        OutBack,
        InOutSine
    }

    public class Tweener
    {
        internal Object target;
        internal Func<Action<float>> begin;
        internal float duration;
        private Action<float> _apply;
        private float _elapsed;
        /// <summary>
        /// An unset ease is OutBack, the enum's first member, unlike DOTween, whose default ease is
        /// OutQuad.
        /// </summary>
        private Ease _ease;
        private Action _onComplete;

        public Tweener SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            _onComplete = action;
            return this;
        }

        private float Evaluate(float t)
        {
            switch (_ease)
            {
                case Ease.InOutSine:
                    return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                default:
                    const float overshoot = 1.70158f;
                    return 1 + (overshoot + 1) * Mathf.Pow(t - 1, 3) + overshoot * Mathf.Pow(t - 1, 2);
            }
        }

        // Returns true once the tween has ended.
        internal bool Update(float deltaTime)
        {
            _apply ??= begin();
            _elapsed += deltaTime;
            var done = _elapsed >= duration - 1e-5f;
            _apply(done ? 1 : Evaluate(_elapsed / duration));
            if (done) _onComplete?.Invoke();
            return done;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Add(null, duration, () =>
            {
                var start = getter();
                return p => setter(start * (1 - p) + endValue * p);
            });

        internal static Tweener Add(Object target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToList())
                if ((tween.target is not null && !tween.target) || tween.Update(deltaTime)) tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.Add(target, duration, () =>
            {
                var start = target.alpha;
                return p => target.alpha = start * (1 - p) + endValue * p;
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(target, duration, () =>
            {
                var start = target.localScale;
                return p => target.localScale = start * (1 - p) + endValue * p;
            });

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(Vector3.one * endValue, duration);
    }
}
