// Stand-in for DOTween (DG.Tweening.Core): the easing formulas behind each Ease value.
using System;

namespace DG.Tweening.Core
{
    internal static class EaseCurve
    {
        /// <summary>
        /// Maps the time fraction t (0..1) to the value fraction; exactly 0 at 0 and exactly 1 at 1.
        /// </summary>
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.InBounce:
                    return InBounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? InBounce(t * 2f) * 0.5f : OutBounce(t * 2f - 1f) * 0.5f + 0.5f;
                case Ease.InElastic:
                    return InElastic(t);
                default:
                    return t;
            }
        }

        // Four falling parabolas, each bounce lower than the one before.
        static float OutBounce(float t)
        {
            const float k = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d)
                return k * t * t;
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return k * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return k * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return k * t * t + 0.984375f;
        }

        static float InBounce(float t)
        {
            return 1f - OutBounce(1f - t);
        }

        // A sine wave of period 0.3 whose amplitude grows exponentially towards the end.
        static float InElastic(float t)
        {
            const float period = 0.3f;
            const float shift = period / 4f;
            float u = t - 1f;
            return -(float)(Math.Pow(2, 10 * u) * Math.Sin((u - shift) * (2 * Math.PI) / period));
        }
    }
}
