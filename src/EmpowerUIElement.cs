/*
 * Shows one empower entry that the view can reuse. InitElement fills in the icon, name and price
 * and wires the button, and Reset clears the button's listeners and hides the entry.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EmpowerUIElement : MonoBehaviour
{
    [SerializeField]
    private Image _icon_Img;
    [SerializeField]
    private Text _name_Text;
    [SerializeField]
    private Text _price_Text;
    [SerializeField]
    private Button _empower_Btn;

    public void InitElement(Sprite icon, string name, int price, UnityAction empower)
    {
        _icon_Img.sprite = icon;
        _name_Text.text = name;
        // A price of 50 shows as "X50".
        _price_Text.text = "X" + price;
        // This only adds a listener. Reset must run before the next InitElement, or one click
        // would fire both actions.
        _empower_Btn.onClick.AddListener(empower);
        gameObject.SetActive(true);
    }

    public void Reset()
    {
        _empower_Btn.onClick.RemoveAllListeners();
        gameObject.SetActive(false);
    }
}
