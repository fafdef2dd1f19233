// Stand-in for DOTween (DG.Tweening): the enums the game names. Every tween here moves linearly,
// so Linear is the only ease; the log setting is accepted and has no effect.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public enum LoopType
    {
        // The default: each loop starts again from the start value.
        Restart,
        // Every other loop runs backwards.
        Yoyo
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }
}
