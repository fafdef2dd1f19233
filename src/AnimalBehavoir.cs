/*
 * Drives one buyer entry on screen. Init fills its icon, bubble sprites and text and shows the
 * content bubble, and tapping the bubble swaps it for the buy button. Tapping buy runs the
 * supplied action and slides the object to the left. When the slide ends it sets
 * SellManager.IsSell to true, which lets the selling coroutine issue its next request, and calls
 * Reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class AnimalBehavoir : MonoBehaviour
{
    [SerializeField] private Button _contentBtn;
    [SerializeField] private Text _contentText;
    [SerializeField] private Button _buy;
    [SerializeField] private Image _icon;

    private void Awake()
    {
        _contentBtn.onClick.AddListener(() => {
            _contentBtn.gameObject.SetActive(false);
            _buy.gameObject.SetActive(true);
        });
    }

    public void Init(UnityAction action , string content , Sprite icon , Sprite bubble)
    {
        Debug.Log("动物被初始化好啦~");
        _contentBtn.image.sprite = bubble;
        _buy.image.sprite = bubble;
        _icon.sprite = icon;
        _contentBtn.gameObject.SetActive(true);
        _contentText.text = content;
        // A listener is added on every Init and only Reset removes them, so each Init should
        // follow a Reset or one press runs several actions.
        _buy.onClick.AddListener(() => {
            _buy.gameObject.SetActive(false);
            action.Invoke();
            transform.DOLocalMove(new Vector3(-1100f, -110f), 0.5f ,false ).SetEase(Ease.Linear).OnComplete(()=> {
                GaltaZa.CommonSingleton<SellManager>.GetInstance().IsSell = true;
                Debug.Log("动物要被销毁咯~");
                Reset();
            });
        });
    }
    public void Reset()
    {
        _contentBtn.gameObject.SetActive(false);
        _buy.gameObject.SetActive(false);
        // Returns to the start position (350, -800) so the next Init begins from the same place.
        gameObject.transform.localPosition = new Vector2(350f, -800f);
        _buy.onClick.RemoveAllListeners();
        gameObject.SetActive(false);
    }
}
