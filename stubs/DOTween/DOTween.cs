// Replacement for the DOTween tweening library: a small working tween engine with only the calls the
// scripts make, advanced frame by frame by a behaviour on the stand-in engine's loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        Linear,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        internal Component target;
        internal float born = Time.time, delay, duration, overshoot = 1.70158f;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal Action onComplete;
        bool begun;

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween SetEase(Ease ease, float overshoot)
        {
            this.overshoot = overshoot;
            return SetEase(ease);
        }

        // -1 loops for ever.
        public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        // Moves to the frame's time; true once the last loop has ended.
        internal bool Update()
        {
            float time = Time.time - born - delay;
            if (time < 0) return false;
            int cycle = (int)(time / duration);
            bool end = loops >= 0 && cycle >= loops;
            if (end)
            {
                cycle = loops - 1;
                time = duration;
            }
            else time -= cycle * duration;
            Goto(loopType == LoopType.Yoyo && cycle % 2 == 1 ? 1 - time / duration : time / duration);
            if (end && onComplete != null) onComplete();
            return end;
        }

        // The start value is taken once, when the tween first moves.
        internal void Goto(float position)
        {
            if (!begun)
            {
                begun = true;
                Begin();
            }
            if (ease == Ease.OutQuad) position = position * (2 - position);
            else if (ease == Ease.OutBack) position = (position - 1) * (position - 1) * ((overshoot + 1) * (position - 1) + overshoot) + 1;
            Apply(position);
        }

        internal virtual void Begin()
        {
        }

        internal abstract void Apply(float position);
    }

    class Tweener<T> : Tween
    {
        internal Func<T> getter;
        internal Action<T> setter;
        internal T from, to;
        internal Func<T, T, float, T> lerp;

        internal override void Begin()
        {
            from = getter();
        }

        internal override void Apply(float position)
        {
            setter(lerp(from, to, position));
        }
    }

    // Appended tweens run one after another.
    public class Sequence : Tween
    {
        List<Tween> tweens = new List<Tween>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween tween)
        {
            // Only one loop of an appended tween counts: the sequence adds its duration once and
            // drives it through Goto, so its own loops and delay have no effect here, whereas
            // DOTween plays a nested tween's finite loops.
            DOTween.tweens.Remove(tween);
            tweens.Add(tween);
            duration += tween.duration;
            return this;
        }

        internal override void Apply(float position)
        {
            float time = position * duration;
            foreach (var tween in tweens)
            {
                if (time < 0) break;
                tween.Goto(Math.Min(time / tween.duration, 1));
                time -= tween.duration;
            }
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (var tween in DOTween.tweens.ToArray())
                if (DOTween.tweens.Contains(tween) && tween.Update()) DOTween.tweens.Remove(tween);
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        internal static Tween Add<T>(Component target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            var tween = new Tweener<T> { target = target, getter = getter, setter = setter, to = endValue, duration = duration, lerp = lerp };
            tweens.Add(tween);
            return tween;
        }

        internal static float Lerp(float from, float to, float position)
        {
            return from + (to - from) * position;
        }

        public static Tween To(Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            return Add(null, getter, setter, endValue, duration, Color.Lerp);
        }

        public static Tween To(Func<int> getter, Action<int> setter, int endValue, float duration)
        {
            return Add(null, getter, setter, endValue, duration, (from, to, position) => (int)Math.Round(Lerp(from, to, position)));
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            tweens.Add(sequence);
            return sequence;
        }
    }

    public static class ShortcutExtensions
    {
        static Tween Fade(Component target, Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            return DOTween.Add(target, () => getter().a, alpha =>
            {
                var color = getter();
                color.a = alpha;
                setter(color);
            }, endValue, duration, DOTween.Lerp);
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, color => target.color = color, endValue, duration);
        }

        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            return Fade(target, () => target.color, color => target.color = color, endValue, duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, () => target.localScale, scale => target.localScale = scale, endValue, duration, (from, to, position) => from + (to - from) * position);
        }

        public static Tween DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration, DOTween.Lerp);
        }

        // Kills the tweens started on this target; complete first moves them to their end.
        public static int DOKill(this Component target, bool complete = false)
        {
            var killed = DOTween.tweens.FindAll(tween => tween.target == target);
            foreach (var tween in killed)
            {
                // Completion always moves the tween to position 1, even for a Yoyo with an even
                // loop count, which DOTween would finish at its start value.
                if (complete) tween.Goto(1);
                if (complete && tween.onComplete != null) tween.onComplete();
                DOTween.tweens.Remove(tween);
            }
            return killed.Count;
        }
    }
}
