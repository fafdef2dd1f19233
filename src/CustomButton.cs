/*
 * Switches a button between two looks: SetEnable(true) shows _enable and blocks clicks, and false
 * shows _idle and allows them. AddListener replaces every click handler and resets the sprite to
 * _idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomButton : MonoBehaviour
{
    [SerializeField]
    Button _btn;
    [SerializeField]
    Sprite _idle;
    [SerializeField]
    Sprite _enable;

    public void SetEnable(bool isEnable)
    {
        _btn.interactable = !isEnable;
        if (isEnable)
        {
            _btn.image.sprite = _enable;
            return;
        }
        _btn.image.sprite = _idle;
    }
    public void AddListener(UnityEngine.Events.UnityAction action)
    {
        _btn.onClick.RemoveAllListeners();
        _btn.onClick.AddListener(action);
        _btn.image.sprite = _idle;
    }
}
