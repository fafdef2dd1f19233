/*
 * Base for full-screen views whose back button, wired in Awake, closes the view of this instance's
 * own _viewType.
 */
using UnityEngine;
using GaltaZa;
using UnityEngine.UI;

public class Base_View_PanelCover : Base_View
{
    [SerializeField]
    protected Button back_Btn;
    protected virtual void Awake()
    {
        back_Btn.onClick.AddListener(() =>
        {
            CloseView(_viewType);
        });
    }
}
