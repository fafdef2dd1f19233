/*
 * Lists every formula in the Known state so the player can empower it. Open resets all pooled
 * elements, grows the pool to the list's size and binds each element. Pressing an element sets
 * that candy to Ownership and hides the element.
 */
using GaltaZa;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class View_Research_EmpowerCandy : Base_View_PanelCover
{
    [SerializeField]
    private SimpleButton _bg_Btn;
    [SerializeField]
    private RectTransform _uiElemlist_Root;
    [SerializeField]
    private EmpowerUIElement _empowerPre;

    private List<EmpowerUIElement> _uiElemList;

    protected override void Awake()
    {
        base.Awake();

        _bg_Btn.onClick.AddListener(Close);

        _uiElemList = new List<EmpowerUIElement>();
    }

    public override void Open()
    {
        base.Open();

        // Reset clears each element's listener before InitElement adds a new one, so a reopened
        // view does not fire old actions. Elements beyond the list stay hidden.
        foreach (var r in _uiElemList)
        {
            r.Reset();
        }

        var batchList = CommonSingleton<FormulaFactory>.GetInstance().GetFormulas(CandyStatus.Known);
        if (batchList.Count > _uiElemList.Count)
        {
            int count = batchList.Count - _uiElemList.Count;
            for (int i = 0; i < count; i++)
            {
                var uiElem = Instantiate(_empowerPre, _uiElemlist_Root);
                _uiElemList.Add(uiElem);
            }
        }

        for (int i = 0; i < batchList.Count; i++)
        {
            // uiElement and data are loop locals, so each closure acts on its own row.
            EmpowerUIElement uiElement = _uiElemList[i];
            FormulaData data = batchList[i];

            uiElement.InitElement(data.Icon, data.Candy, data.EmpowerPrice, delegate
            {
                CommonSingleton<GoodsFilterFactory>.GetInstance().SetCandyStatus(data.Candy, CandyStatus.Ownership);

                uiElement.Reset();
            });
        }

        // Puts the list root's edges back on its anchors after the rows are rebuilt.
        _uiElemlist_Root.offsetMax = Vector2.zero;
        _uiElemlist_Root.offsetMin = Vector2.zero;
    }
}
