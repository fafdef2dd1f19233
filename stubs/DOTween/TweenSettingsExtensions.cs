// Stand-in for DOTween (DG.Tweening): the chained settings the game calls on tweens and
// sequences. Each returns the tween it was called on.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // The end value becomes an offset from the start value (no effect on a sequence).
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        // loops: how many times to play; -1 = for ever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
