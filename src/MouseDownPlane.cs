/*
 * Plane that raises onClick on both pointer down and pointer click. Start adds a listener that
 * deactivates the plane, so a press hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using GaltaZa;

public class MouseDownPlane : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
{
    public Button.ButtonClickedEvent onClick;
    public void OnPointerClick(PointerEventData eventData)
    {
        onClick.Invoke();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        onClick.Invoke();
    }
    public void Start()
    {
        onClick.AddListener(() => { Noshow(); });
    }
    public void Noshow()
    {
        this.gameObject.SetActive(false);
    }
}
