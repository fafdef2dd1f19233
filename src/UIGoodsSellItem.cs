/*
 * Drag source for a sellable goods icon. Dragging shows a shared marker object, copies this icon's
 * sprite onto it and makes it follow the pointer until the drag ends. Init and Clear show and hide
 * the item itself.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIGoodsSellItem : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    [SerializeField] private Image _icon_Img;
    private GameObject go;

    private void Awake()
    {
        _icon_Img = GetComponent<Image>();
        // The marker is a node named GoodsMove, found under the ancestor four levels up, so the
        // item must sit at exactly that depth in the hierarchy.
        go = transform.parent.parent.parent.parent.Find("GoodsMove").gameObject;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Without a sprite the marker is never shown, though OnDrag still moves it.
        if (_icon_Img.sprite == null)
        {
            Debug.LogError("Current component of 'Image' have none 'Sprite'.");
            return;
        }

        //移动标记
        go.SetActive(true);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        Image img = go.GetComponent<Image>();
        if (img == null)
        {
            img = go.AddComponent<Image>();
        }
        img.sprite = _icon_Img.sprite;
        // Turning raycasts off keeps the marker from catching the pointer events under it.
        img.raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (go == null)
        {
            return;
        }
        go.transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        go.SetActive(false);
    }

    public void Init(string name, Sprite icon)
    {
        this.name = name;
        _icon_Img.sprite = icon;
        this.gameObject.SetActive(true);
    }

    public void Clear()
    {
        this.gameObject.SetActive(false);
    }
}
