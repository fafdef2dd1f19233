/*
 * Research menu: clicking the background closes it, and each of the three buttons uses TranserView
 * to open the research-formula, empower-candy or upgrade-plant view.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class View_Research_Select : Base_View
{
    [SerializeField]
    private SimpleButton _bg_Btn;
    [Header("Action")]
    [SerializeField]
    private Button _reseForm_Btn;
    [SerializeField]
    private Button _empoCandy_Btn;
    [SerializeField]
    private Button _woshopLevup_Btn;

    // Use this for initialization
    void Awake()
    {
        _bg_Btn.onClick.AddListener(Close);

        // The listeners are added once in Awake, so each button keeps a single handler.
        _reseForm_Btn.onClick.AddListener(() =>
        {
            TranserView(ViewType.View_Research_ResearchFormula);
        });
        _empoCandy_Btn.onClick.AddListener(() =>
        {
            TranserView(ViewType.View_Research_EmpowerCandy);
        });
        _woshopLevup_Btn.onClick.AddListener(() =>
        {
            TranserView(ViewType.View_Research_UpgradePlant);
        });
    }
}
