/*
 * Extends the purchase list item with a count label, written as "X" plus the number before the
 * base initialization runs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WareShowUIItem : BuyGoodsUIItem
{
    [SerializeField]private Text _count_Text;
    public void InitElement(Sprite icon ,int number, UnityEngine.Events.UnityAction action)
    {
        _count_Text.text = "X" + number;
        base.InitElement(icon, action);
    }
}
