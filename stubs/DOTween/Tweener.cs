// Stand-in for DOTween (DG.Tweening): one tween, advanced each frame on scaled time, with its settings.
using System;
using System.Collections;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public class Tweener
    {
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        Ease ease = Ease.Linear;
        int loops = 1;
        float delay;
        Action onComplete;
        bool started;
        bool active = true;
        float elapsed;

        /// <summary>
        /// begin reads the start value when the tween starts (after its delay); apply sets the value
        /// for a fraction of the way from start (0) to end (1).
        /// </summary>
        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            TweenManager.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>
        /// Runs the tween loops times in all, yoyo: every other loop runs back from end to start.
        /// </summary>
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = Math.Max(1, loops);
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        // Recycling only reuses tween objects inside the library; nothing to do here.
        public Tweener SetRecyclable(bool recyclable)
        {
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// A coroutine that yields null each frame until the tween completes or is dropped.
        /// </summary>
        public IEnumerator WaitForCompletion()
        {
            while (active)
                yield return null;
        }

        internal void Kill()
        {
            active = false;
        }

        /// <summary>
        /// Advances the tween by deltaTime; false once it is done (completed, or its target destroyed).
        /// </summary>
        internal bool Step(float deltaTime)
        {
            if (!active)
                return false;
            if (target == null)
            {
                active = false;
                return false;
            }
            if (delay > 0f)
            {
                delay -= deltaTime;
                if (delay > 0f)
                    return true;
                deltaTime = -delay;
                delay = 0f;
            }
            if (!started)
            {
                started = true;
                begin();
            }

            elapsed += deltaTime;
            if (duration <= 0f || elapsed >= duration * loops)
            {
                // An even number of yoyo loops ends back at the start value.
                apply(loops % 2 == 0 ? 0f : 1f);
                active = false;
                if (onComplete != null)
                    onComplete();
                return false;
            }

            int loop = (int)(elapsed / duration);
            float t = (elapsed - loop * duration) / duration;
            apply(loop % 2 == 0 ? EaseCurve.Evaluate(ease, t) : EaseCurve.Evaluate(ease, 1f - t));
            return true;
        }

        // Exactly a at 0 and exactly b at 1, so every tween ends on its end value.
        internal static float Lerp(float a, float b, float p)
        {
            if (p == 1f)
                return b;
            return a + (b - a) * p;
        }

        internal static float Snap(float value, bool snapping)
        {
            return snapping ? MathF.Round(value) : value;
        }
    }
}
