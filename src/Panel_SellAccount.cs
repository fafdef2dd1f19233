/*
 * Tip panel that shows a money amount when opened and closes on a background tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_SellAccount : Panel_Tip
{
    [SerializeField] private Text _money_Text;

    private void Awake()
    {
        _bg_Btn.onClick.AddListener(Close);
    }

    public void Open(int money)
    {
        Open();
        _money_Text.text = money.ToString();
    }
}
