// Stand-in for DOTween (DG.Tweening): the Transform shortcuts the game calls. Each makes a tween
// of the transform's position, local position, rotation or scale that starts from the value the
// transform has when the tween starts.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(() => target.position, v => target.position = v,
                endValue, duration, Tweener.AllAxes, false, target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => target.position, v => target.position = v,
                new Vector3(endValue, 0f, 0f), duration, Tweener.AxisX, false, target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => target.position, v => target.position = v,
                new Vector3(0f, endValue, 0f), duration, Tweener.AxisY, false, target);
        }

        // snapping: values are rounded to whole numbers.
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            return new Tweener(() => target.localPosition, v => target.localPosition = v,
                endValue, duration, Tweener.AllAxes, snapping, target);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => target.localScale, v => target.localScale = v,
                new Vector3(0f, endValue, 0f), duration, Tweener.AxisY, false, target);
        }

        // endValue is in euler angles (degrees). The rotation is not read back into angles: a
        // rotation tween starts from the angles the last one left on that transform, else from zero.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(() => EulerOf(target), v => SetEuler(target, v),
                endValue, duration, Tweener.AllAxes, false, target);
        }

        private sealed class EulerBox
        {
            public Vector3 value;
        }

        private static readonly ConditionalWeakTable<Transform, EulerBox> eulers =
            new ConditionalWeakTable<Transform, EulerBox>();

        private static Vector3 EulerOf(Transform target)
        {
            EulerBox box;
            return eulers.TryGetValue(target, out box) ? box.value : new Vector3(0f, 0f, 0f);
        }

        private static void SetEuler(Transform target, Vector3 euler)
        {
            eulers.GetValue(target, _ => new EulerBox()).value = euler;
            target.rotation = Quaternion.Euler(euler);
        }
    }
}
