/*
 * Confirm/cancel tip. InitTipPanel swaps the background sprite unless it is null, shows the panel
 * and replaces the confirm listener with one that runs the action and then hides. Back and cancel
 * only hide, so that listener stays until the next InitTipPanel replaces it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GaltaZa;

public class Panel_ControlTip : MonoBehaviour
{
    #region XXX组件组件

    [SerializeField]
    private SimpleButton back_Btn;

    [SerializeField]
    private Image _bg_Img;

    [SerializeField]
    private Button _confirm_Btn;
    [SerializeField]
    private Button _cancel_Btn;
    
    #endregion

    private void Awake()
    {
        back_Btn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
        _cancel_Btn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void InitTipPanel(UnityAction confirm, Sprite bg = null)
    {
        if (bg != null)
        {
            _bg_Img.sprite = bg;
        }
        gameObject.SetActive(true);
        _confirm_Btn.onClick.RemoveAllListeners();
        _confirm_Btn.onClick.AddListener(() =>
        {
            confirm.Invoke();
            gameObject.SetActive(false);
        });
    }
}
