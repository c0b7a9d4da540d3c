// Stand-in for DOTween (DG.Tweening): tweens on a Transform's position and scale, and the position shake.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration,
                () => from = target.position,
                p => target.position = LerpVector3(from, endValue, p, snapping));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration,
                () => from = target.position.y,
                p =>
                {
                    Vector3 position = target.position;
                    target.position = new Vector3(position.x, Tweener.Lerp(from, endValue, p), position.z);
                });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration,
                () => from = target.localPosition,
                p => target.localPosition = LerpVector3(from, endValue, p, snapping));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration,
                () => from = target.localScale,
                p => target.localScale = LerpVector3(from, endValue, p, false));
        }

        /// <summary>
        /// Scales all three axes to endValue.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Shakes the world position in x and y through vibrato points (random directions, each
        /// turned about 180 degrees, give or take randomness, from the last) whose distance shrinks
        /// from strength to nothing, and ends exactly where it began.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            int count = System.Math.Max(1, vibrato);
            Vector3 from = Vector3.zero;
            Vector3[] offsets = new Vector3[count + 1];
            return new Tweener(target, duration,
                () =>
                {
                    from = target.position;
                    // The start angle and each turn come from the stub's own generator, seeded
                    // with 1 and reseeded when the engine clears, so shakes repeat the same path;
                    // DOTween draws them from UnityEngine.Random.
                    double angle = TweenManager.Random.NextDouble() * 360.0;
                    for (int i = 1; i < count; i++)
                    {
                        float distance = strength * (1f - (float)(i - 1) / count);
                        double radians = angle * System.Math.PI / 180.0;
                        offsets[i] = new Vector3((float)System.Math.Cos(radians) * distance, (float)System.Math.Sin(radians) * distance, 0f);
                        angle += 180.0 + (TweenManager.Random.NextDouble() * 2.0 - 1.0) * randomness;
                    }
                },
                p =>
                {
                    if (p >= 1f)
                    {
                        target.position = from;
                        return;
                    }
                    float segment = p * count;
                    int index = (int)segment;
                    float f = segment - index;
                    Vector3 a = offsets[index];
                    Vector3 b = offsets[index + 1];
                    target.position = new Vector3(
                        from.x + a.x + (b.x - a.x) * f,
                        from.y + a.y + (b.y - a.y) * f,
                        from.z);
                });
        }

        // With snapping each component is rounded to whole units.
        internal static Vector3 LerpVector3(Vector3 a, Vector3 b, float p, bool snapping)
        {
            return new Vector3(
                Tweener.Snap(Tweener.Lerp(a.x, b.x, p), snapping),
                Tweener.Snap(Tweener.Lerp(a.y, b.y, p), snapping),
                Tweener.Snap(Tweener.Lerp(a.z, b.z, p), snapping));
        }
    }
}
