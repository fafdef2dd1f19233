using UnityEngine;

/// <summary>
/// Plain tip panel: shown and hidden by SetActive; tapping the background closes it.
/// </summary>
public class Panel_Tip : MonoBehaviour
{
    /// <summary>
    /// 背景按钮
    /// </summary>
    [SerializeField]
    protected SimpleButton _bg_Btn;

    private void Awake()
    {
        _bg_Btn.onClick.AddListener(Close);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
