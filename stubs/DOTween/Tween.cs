// Stand-in for DOTween (DG.Tweening): the base of tweens and sequences. A tween plays from the
// frame after it is made, moves its value over its duration (linearly), repeats as its loops say
// (-1 = for ever; Yoyo runs every other loop backwards) and then fires OnComplete. A tween placed
// in a sequence is played by that sequence instead.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isRelative;
        internal TweenCallback onComplete;

        // The object the tween moves; when it is destroyed the tween is dropped. Null for none.
        internal UnityEngine.Object target;
        internal bool hasTarget;

        internal bool isNested;
        internal float elapsed;
        internal bool started;
        // Set while a nested tween stands at its end, so its OnComplete fires once per pass.
        internal bool atEnd;

        internal Tween(float duration, UnityEngine.Object target)
        {
            this.duration = duration > 0f ? duration : 0f;
            this.target = target;
            hasTarget = target != null;
            TweenRunner.Add(this);
        }

        // The whole length of the tween, loops included (infinite for endless loops).
        public float Duration()
        {
            if (loops < 0)
            {
                return float.PositiveInfinity;
            }
            return duration * loops;
        }

        // Reads the start values: called once, when the tween is first reached.
        internal abstract void Startup();

        // Shows the tween at a position within one loop (0..duration); forward is false while a
        // Yoyo loop runs backwards.
        internal abstract void Render(float position, bool forward);

        // Puts the tween at a time measured from its start, loops included. Returns true when that
        // time is at or past its end.
        internal bool Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            if (duration <= 0f || time >= Duration())
            {
                bool endsBackwards = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
                Render(endsBackwards ? 0f : duration, !endsBackwards);
                return true;
            }
            if (time < 0f)
            {
                time = 0f;
            }
            int loop = (int)(time / duration);
            float within = time - loop * duration;
            if (within > duration)
            {
                within = duration;
            }
            bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
            Render(backwards ? duration - within : within, !backwards);
            return false;
        }

        internal void FireComplete()
        {
            if (onComplete == null)
            {
                return;
            }
            try
            {
                onComplete();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
