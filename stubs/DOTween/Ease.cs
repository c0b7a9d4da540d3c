// Stand-in for DOTween (DG.Tweening): the Ease values the game uses; each shapes its tween's curve.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InBounce,
        InOutBounce,
        InElastic
    }
}
