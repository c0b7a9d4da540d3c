// Stand-in for DOTween (DG.Tweening): the UI tweens, on a RectTransform's anchoredPosition and a Graphic's color.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        /// <summary>
        /// With snapping each component is rounded to whole units.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping)
        {
            Vector2 from = Vector2.zero;
            return new Tweener(target, duration,
                () => from = target.anchoredPosition,
                p => target.anchoredPosition = new Vector2(
                    Tweener.Snap(Tweener.Lerp(from.x, endValue.x, p), snapping),
                    Tweener.Snap(Tweener.Lerp(from.y, endValue.y, p), snapping)));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration,
                () => from = target.anchoredPosition.x,
                p => target.anchoredPosition = new Vector2(Tweener.Lerp(from, endValue, p), target.anchoredPosition.y));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration,
                () => from = target.anchoredPosition.y,
                p => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Tweener.Lerp(from, endValue, p)));
        }

        /// <summary>
        /// Tweens all four channels, alpha included (Text and Image are Graphics).
        /// </summary>
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = Color.white;
            return new Tweener(target, duration,
                () => from = target.color,
                p => target.color = new Color(
                    Tweener.Lerp(from.r, endValue.r, p),
                    Tweener.Lerp(from.g, endValue.g, p),
                    Tweener.Lerp(from.b, endValue.b, p),
                    Tweener.Lerp(from.a, endValue.a, p)));
        }
    }
}
