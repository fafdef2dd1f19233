/*
 * Pointer target whose onClick fires only on a completed click, not on down or up. After invoking
 * it, if PlayAddHongBao.instance exists, its ani is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using GaltaZa;

public class SimpleButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
{
    public Button.ButtonClickedEvent onClick;
    public void OnPointerClick(PointerEventData eventData)
    {
        onClick.Invoke();
        if (PlayAddHongBao.instance != null)
        {
      
            PlayAddHongBao.instance.ani.enabled = true;
        }
       

    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

}
