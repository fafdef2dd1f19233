// Stand-in for DOTween (DG.Tweening): the callback a tween fires when it completes.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
