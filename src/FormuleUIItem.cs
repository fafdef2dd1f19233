/*
 * Shop element that, when clicked, turns non-interactable, shows the enabled border and registers
 * itself as ShopGoodsController's current item; ResetStatus restores it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FormuleUIItem : BuyGoodsUIItem
{
    [SerializeField] private Sprite _idle;
    [SerializeField] private Sprite _enable;

    public override void ResetStatus()
    {
        _click_Btn.interactable = true;
        _border_Img.sprite = _idle;
    }

    public override void InitElement(Sprite icon, UnityAction action)
    {
        _border_Img.sprite = _idle;
        _icon_Img.sprite = icon;
        // The caller's action is added first, so it runs before the selection handler below.
        _click_Btn.onClick.AddListener(action);
        _click_Btn.onClick.AddListener(() =>
        {
           
            _click_Btn.interactable = false;
            GaltaZa.CommonSingleton<ShopGoodsController>.GetInstance().SetCurItem(this);
            _border_Img.sprite = _enable;
            Debug.Log("element clicked.");
        });
        gameObject.SetActive(true);
    }
}
