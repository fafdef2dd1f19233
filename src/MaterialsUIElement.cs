/*
 * Shows or hides one button's icon and adds click handlers to it; Reset hides it, clears the icon
 * and removes every handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
 
[RequireComponent(typeof(Button))]
[RequireComponent(typeof(Image))]
public class MaterialsUIElement : MonoBehaviour
{
    [SerializeField] private Button _eventBtn;
    [SerializeField] private Image _iconImage;
 
    public void SetActive(bool active) => gameObject.SetActive(active);
 
    public void SetIcon(Sprite icon) => _iconImage.sprite = icon;
 
    /// <summary>
    /// Listeners pile up across calls, and only Reset removes them, so an element reused without
    /// Reset also fires its earlier actions.
    /// </summary>
    public void SetClickEvent(UnityAction action) => _eventBtn.onClick.AddListener(action);
 
    public void Reset()
    {
        SetActive(false);
        SetIcon(null);
        _eventBtn.onClick.RemoveAllListeners();
    }
}
