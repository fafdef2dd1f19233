/*
 * Option dialog where the background button closes this view and the buy button transfers to the
 * nut shop goods view.
 */
using UnityEngine;
using GaltaZa;
using UnityEngine.UI;
using UnityEngine.Events;
public class View_NutShop_Option : Base_View
{
    #region UI组件
    [SerializeField]
    private SimpleButton _bg_Btn;

    [SerializeField]
    private Button _buy_Btn;

    #endregion
    private void Awake()
    {
        _bg_Btn.onClick.AddListener(() =>
        {
            Close();
        });
        _buy_Btn.onClick.AddListener(() =>
        {
            TranserView(ViewType.View_NutShop_Goods);
        });
    }
}
