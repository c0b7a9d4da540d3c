// Stand-in for DOTween (DG.Tweening): loop types for SetLoops (the game only uses Yoyo).
namespace DG.Tweening
{
    public enum LoopType
    {
        // Every other loop runs backwards, from the end value to the start value.
        Yoyo
    }
}
