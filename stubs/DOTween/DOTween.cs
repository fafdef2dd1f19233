// Stand-in for DOTween (DG.Tweening): the static entry points the game calls (Init, To, Sequence).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Nothing to set up: the object that drives tweens is made when the first tween is.
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        // A tween of any Vector3 value reached through a getter and a setter. It has no target,
        // so it runs until it completes.
        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return new Tweener(getter, setter, endValue, duration, Tweener.AllAxes, false, null);
        }

        // An empty sequence; tweens are placed on its timeline with Append, Join and Insert.
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }
}
