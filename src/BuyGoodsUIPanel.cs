/*
 * Buy panel for one good. A slider picks the quantity, and two texts show it as "X<n>" and as
 * quantity times the unit price. InitPanel loads a new good and replaces the buy action, and the
 * slider listener added in Awake keeps the texts current.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BuyGoodsUIPanel : MonoBehaviour
{
    #region UI组件

    [Header("UI")]
    [SerializeField]
    private Image _icon_Img;

    [SerializeField]
    private Text _name_Text;

    [SerializeField]
    private Text _curNumber_Text;

    [SerializeField]
    private Text _totalPrice_Text;
    #endregion

    #region 逻辑组件
    [Header("Action")]
    [SerializeField]
    private Slider _changeNum_Slider;

    [SerializeField]
    private Button _buy_Btn;
    #endregion

    private int _price;

    private void Awake()
    {
        _price = 0;
        _changeNum_Slider.onValueChanged.AddListener(SetPanel);
    }

    public void InitPanel(string name, Sprite icon, int price, UnityAction action)
    {
        _price = price;
        _icon_Img.sprite = icon;
        _name_Text.text = name;
        _curNumber_Text.text = "X1";
        _totalPrice_Text.text = _price.ToString();

        // If this changes the value, SetPanel rewrites the texts for the minimum; if the value is
        // already there, no event fires and the texts above remain.
        _changeNum_Slider.value = _changeNum_Slider.minValue;
        _buy_Btn.onClick.RemoveAllListeners();
        _buy_Btn.onClick.AddListener(action);
    }

    private void SetPanel(float value)
    {
        _changeNum_Slider.value = value;
        // Fractions are truncated: a value of 2.7 with price 30 shows X2 and 60.
        var quantity = (int)value;
        _curNumber_Text.text = "X" + quantity;
        _totalPrice_Text.text = (quantity * _price).ToString();
    }

    public int GetGoodsQuantity()
    {
        return (int)_changeNum_Slider.value;
    }
}
