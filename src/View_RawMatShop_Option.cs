/*
 * Option screen: clicking the background closes it, and the buy button moves on to the raw
 * material goods view through TranserView.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class View_RawMatShop_Option : Base_View
{
    [SerializeField]
    private SimpleButton _bg_Btn;
    [SerializeField]
    private Button _buy_Btn;

    private void Awake()
    {
        _bg_Btn.onClick.AddListener(delegate ()
        {
            Close();
        });

        _buy_Btn.onClick.AddListener(delegate ()
        {
            TranserView(ViewType.View_RawMatShop_Goods);
        });
    }

}
