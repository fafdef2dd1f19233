// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent) and UnityEngine.EventSystems
// (the pointer and drag handler interfaces, PointerEventData).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>Listeners run in the order added; what one throws is logged and the rest still run.</summary>
    public abstract class UnityEventBase
    {
        internal static void Run(Delegate[] listeners, params object[] args)
        {
            foreach (Delegate listener in listeners)
            {
                try { listener.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke() { Run(_listeners.ToArray()); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }

        public void Invoke(T0 arg0) { Run(_listeners.ToArray(), arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    /// <summary>
    /// Only pointerDrag is carried here. Unity's PointerEventData also holds position, button and
    /// raycast data.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public GameObject pointerDrag { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}
