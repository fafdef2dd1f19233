using UnityEngine;

/// <summary>
/// Plain tip panel: shown and hidden by SetActive. Subclasses wire the background button.
/// </summary>
public class Panel_Tip : MonoBehaviour
{
    /// <summary>
    /// 背景按钮
    /// </summary>
    [SerializeField]
    protected SimpleButton _bg_Btn;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
