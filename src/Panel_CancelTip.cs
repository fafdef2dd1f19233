/*
 * Confirmation tip opened by InvokeCancelTip, which clears old confirm listeners, shows the panel
 * and adds the given action followed by Reset. Confirming runs the action once and then hides the
 * panel and clears the listeners. The background and cancel buttons hide and clear without running
 * the action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GaltaZa;

public class Panel_CancelTip : MonoBehaviour
{
    #region UI组件
    [SerializeField]
    private SimpleButton _bg_Btn;
    #endregion

    #region 逻辑组件
    [SerializeField]
    private Button _comfirm_Btn;
    [SerializeField]
    private Button _cancel_Btn;
    #endregion

    private void Awake()
    {
        _bg_Btn.onClick.AddListener(() =>
        {
            Reset();
        });
        _cancel_Btn.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            Reset();
        });
    }

    public void InvokeCancelTip(UnityAction action)
    {
        Reset();
        gameObject.SetActive(true);
        _comfirm_Btn.onClick.AddListener(action);
        _comfirm_Btn.onClick.AddListener(Reset);
    }
    private void Reset()
    {
        gameObject.SetActive(false);
        _comfirm_Btn.onClick.RemoveAllListeners();
    }
}
