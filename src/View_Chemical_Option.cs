/*
 * Entry view for the chemical shop: the background button closes it, and the buy button switches
 * to the chemical goods view through TranserView.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class View_Chemical_Option : Base_View
{
    #region Event Method

    void Awake()
    {
        _bg_Btn.onClick.AddListener(() => { Close(); });
        _buy_Btn.onClick.AddListener(() => { TranserView(ViewType.View_ChemicalShop_Goods); });
    }

    #endregion


    #region Inner Method

    [SerializeField] private SimpleButton _bg_Btn;
    [SerializeField] private Button       _buy_Btn;

    #endregion
}
