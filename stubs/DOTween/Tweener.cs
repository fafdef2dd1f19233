// Stand-in for DOTween (DG.Tweening): a single tween of a Vector3 value reached through a getter
// and a setter. An axis tween (DOMoveX, DOScaleY) changes only its own axes of the value, so
// tweens of other axes of the same value can run beside it.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Tweener : Tween
    {
        internal const int AxisX = 1;
        internal const int AxisY = 2;
        internal const int AxisZ = 4;
        internal const int AllAxes = AxisX | AxisY | AxisZ;

        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Vector3 endValue;
        private readonly int axes;
        private readonly bool snapping;
        private Vector3 from;
        private Vector3 to;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration,
            int axes, bool snapping, UnityEngine.Object target) : base(duration, target)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.axes = axes;
            this.snapping = snapping;
        }

        internal override void Startup()
        {
            from = getter();
            // Relative: the end value is an offset from the start.
            to = new Vector3(
                EndComponent(AxisX, from.x, endValue.x),
                EndComponent(AxisY, from.y, endValue.y),
                EndComponent(AxisZ, from.z, endValue.z));
        }

        private float EndComponent(int axis, float start, float end)
        {
            if ((axes & axis) == 0)
            {
                return start;
            }
            return isRelative ? start + end : end;
        }

        internal override void Render(float position, bool forward)
        {
            // Ease.Linear: the value moves in proportion to the time.
            float t = duration > 0f ? position / duration : 1f;
            if (t < 0f) t = 0f;
            if (t > 1f) t = 1f;
            Vector3 current = axes == AllAxes ? from : getter();
            setter(new Vector3(
                Component(AxisX, current.x, from.x, to.x, t),
                Component(AxisY, current.y, from.y, to.y, t),
                Component(AxisZ, current.z, from.z, to.z, t)));
        }

        private float Component(int axis, float current, float start, float end, float t)
        {
            if ((axes & axis) == 0)
            {
                return current;
            }
            float value = start + (end - start) * t;
            return snapping ? (float)Math.Round(value) : value;
        }
    }
}
