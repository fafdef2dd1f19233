/*
 * Shelf slot that accepts dragged goods items. The GameObject's name holds its state: DEFAULT when
 * empty, otherwise the name of the goods it holds. A drop records the dragged item's name in
 * Target and shows a tip if the slot holds other goods, or if the slot is empty and those goods
 * are already shelved. Otherwise it sends GoodsSetting with itself as sender, and a click on a
 * filled slot does the same for its own goods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GaltaZa;

public class UIGoodsSellBox : MonoBehaviour , IDropHandler
{
    private const string DEFAULT = "default";
    public string Target
    {
        get;
        private set;
    }

    [SerializeField] private Image _goods_Icon;
    [SerializeField] private Button _goods_Btn;
    [SerializeField] private Panel_Tip _candyUsed_Panel;
    [SerializeField] private Panel_Tip _boxUsed_Panel;

    public void Awake()
    {
        _goods_Btn.onClick.AddListener(OnClick);
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (eventData.pointerDrag.GetComponent<UIGoodsSellItem>() == null)
        {
            Debug.Log("不是货物拖过来的");
            return;
        }

        Target = eventData.pointerDrag.name;

        // A filled slot accepts only its own goods again, which reopens the settings.
        if (name != DEFAULT && name != Target)
        {
            Debug.Log("Used!");
            _boxUsed_Panel.Open();
            return;
        }
        // An empty slot rejects goods that already have a positive shelved count.
        if (name == DEFAULT && CommonSingleton<SellManager>.GetInstance().IsOccupy(Target))
        {
            Debug.Log("摆放过了！");
            _candyUsed_Panel.Open();
            return;
        }
        NotificationCenter.Dispatcher().Send(SellStatus.GoodsSetting, this, null);
    }

    private Sprite GetSprite(PointerEventData eventData)
    {
        if (eventData.pointerDrag == null)
        {
            return null;
        }
        Image image = eventData.pointerDrag.GetComponent<Image>();
        if (image == null)
        {
            return null;
        }
        if (image.GetComponent<UIGoodsSellItem>() == null)
        {
            return null;
        }
        return image.sprite;
    }

    public void Init(Sprite icon , string name = null)
    {
        this.name = name;
        _goods_Icon.gameObject.SetActive(true);
        _goods_Icon.sprite = icon;
    }

    public void Clear()
    {
        this.name = DEFAULT;
        _goods_Icon.gameObject.SetActive(false);
    }

    public void OnClick()
    {
        // Empty slots ignore clicks.
        if(name == DEFAULT)
        {
            return;
        }
        Target = name;
        NotificationCenter.Dispatcher().Send(SellStatus.GoodsSetting, this, null);
    }
}
