/*
 * One selectable entry in a goods list. InitElement sets the icon and adds two click listeners,
 * the caller's action first and then the selection step. The selection step disables the button,
 * hands the item to ShopGoodsController, which resets the previous selection, and shows the
 * border. ResetElement must run before the entry is reused, because it is what clears those
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;
using UnityEngine.Events;

public class BuyGoodsUIItem : MonoBehaviour
{
    #region UI组件
    [SerializeField]
    protected Image _icon_Img;

    [SerializeField]
    protected Image _border_Img;
    #endregion

    #region 逻辑组件
    [SerializeField]
    protected Button _click_Btn;
    #endregion

    public void ResetElement()
    {
        _click_Btn.onClick.RemoveAllListeners();
        gameObject.SetActive(false);
    }

    public virtual void ResetStatus()
    {
        _click_Btn.interactable = true;
        _border_Img.gameObject.SetActive(false);
    }

    public virtual void InitElement(Sprite icon, UnityAction action)
    {
        _icon_Img.sprite = icon;
        _click_Btn.onClick.AddListener(action);
        _click_Btn.onClick.AddListener(() =>
        {
            _click_Btn.interactable = false;
            CommonSingleton<ShopGoodsController>.GetInstance().SetCurItem(this);
            _border_Img.gameObject.SetActive(true);
            Debug.Log("element clicked.");
        });
        gameObject.SetActive(true);
    }

    public void InvokeClick()
    {
        _click_Btn.onClick.Invoke();
    }
}
