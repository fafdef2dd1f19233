// Stand-in for DOTween (DG.Tweening): a sequence, a timeline of tweens played as one tween.
// Append puts a tween at the current end, Join beside the one placed last by Append or Join,
// Insert at a given time. A tween in a sequence reads its start values when the sequence first
// reaches it.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private sealed class Entry
        {
            public float start;
            public Tween tween;
        }

        // Kept in order of start time (equal starts in the order added).
        private readonly List<Entry> entries = new List<Entry>();
        private float lastStart;

        internal Sequence() : base(0f, null)
        {
        }

        public Sequence Append(Tween t)
        {
            lastStart = duration;
            Add(duration, t);
            return this;
        }

        public Sequence Join(Tween t)
        {
            Add(lastStart, t);
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            Add(atPosition < 0f ? 0f : atPosition, t);
            return this;
        }

        private void Add(float start, Tween t)
        {
            if (t == null || t == this)
            {
                return;
            }
            TweenRunner.Remove(t);
            t.isNested = true;
            int index = entries.Count;
            while (index > 0 && entries[index - 1].start > start)
            {
                index--;
            }
            entries.Insert(index, new Entry { start = start, tween = t });
            float end = start + t.Duration();
            if (end > duration)
            {
                duration = end;
            }
        }

        internal override void Startup()
        {
        }

        internal override void Render(float position, bool forward)
        {
            // Backwards, the later tweens are put back first so the earlier ones have the last word.
            int count = entries.Count;
            for (int n = 0; n < count; n++)
            {
                Entry entry = entries[forward ? n : count - 1 - n];
                Tween t = entry.tween;
                float local = position - entry.start;
                if (local < 0f)
                {
                    if (t.started)
                    {
                        t.Goto(0f);
                        t.atEnd = false;
                    }
                    continue;
                }
                bool done = t.Goto(local);
                if (done && !t.atEnd && forward)
                {
                    t.atEnd = true;
                    t.FireComplete();
                }
                else if (!done)
                {
                    t.atEnd = false;
                }
            }
        }
    }
}
