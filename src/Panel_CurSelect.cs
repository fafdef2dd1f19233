/*
 * Shows whether the suit currently centred in View_SellGoods_Rehandling can be bought or is
 * already owned, and wires its confirm and preview buttons. The carousel calls UIDisabled and then
 * Init for each new selection. Init stores the SuitData that every handler reads and rebuilds the
 * confirm listeners for that status. Buying checks the balance, asks for confirmation, then
 * unlocks the suit and switches to the owned layout, whose confirm applies the suit and returns to
 * the base view.
 */
using System;
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class Panel_CurSelect : MonoBehaviour {
    [Header("UI")]
    [SerializeField]
    private Sprite _ownerBtn_Sprite;   // 绿色确认按钮
    [SerializeField]
    private Sprite _buyBtn_Sprite;     // 蓝色购买按钮
    [SerializeField]
    private Image _ownerTip_Img;       // 已拥有图片
    [SerializeField]
    private Image _gold_Img;           // 金币图标
    [SerializeField]
    private Text _money_Text;          // 价格
    [Header("Action")]
    [SerializeField]
    private Button _confirm_Btn; 
    [SerializeField]
    private Button _preview_Btn;
    [Header("Tip")]
    [SerializeField]
    private Sprite _ControlTip_Sprite;     // tip弹出里的 图标
    [SerializeField]
    private Panel_ControlTip _controlTip_Panel;
    [SerializeField]
    private Panel_Tip _noMoney_Panel;

    // ###########################################################
    private Image _confirmBtn_Img;
    private SuitData _data;

    public void Awake() {
        // Cached once so Ownership, Commodity and the purchase callback can swap the confirm
        // button's sprite.
        _confirmBtn_Img = _confirm_Btn.GetComponent<Image>();
        // Added once here rather than in Init; it reads _data when clicked, so it previews the
        // suit from the latest Init.
        _preview_Btn.onClick.AddListener(OnPreview);
    }

    public void Init(SuitStatus status, SuitData data) {
        _data = data;
        // Clears the previous selection's handler so OnBuySuit and OnRehandling never stack. Init
        // only turns elements on; hiding those left from the previous status is up to UIDisabled,
        // which callers run first.
        _confirm_Btn.onClick.RemoveAllListeners();
        _confirm_Btn.gameObject.SetActive(true);
        _preview_Btn.gameObject.SetActive(true);
        // Only Commodity and Unlock attach a confirm handler; the Ownership case leaves the button
        // without one.
        switch (status) {
            case SuitStatus.Commodity:
                Commodity();
                break;
            case SuitStatus.Ownership:
                break;
            case SuitStatus.Unlock:
                Ownership();
                break;
        }
    }

    public void UIDisabled() {
        _confirm_Btn.gameObject.SetActive(false);
        _preview_Btn.gameObject.SetActive(false);
        _ownerTip_Img.gameObject.SetActive(false);
        _gold_Img.gameObject.SetActive(false);
        _money_Text.gameObject.SetActive(false);
    }

    // 拥有回收
    private void Ownership() {
        _confirmBtn_Img.sprite = _ownerBtn_Sprite;
        _ownerTip_Img.gameObject.SetActive(true);
        _confirm_Btn.onClick.AddListener(OnRehandling);
    }

    // 商品购买
    private void Commodity() {
        _confirmBtn_Img.sprite = _buyBtn_Sprite;
        _gold_Img.gameObject.SetActive(true);
        _money_Text.gameObject.SetActive(true);
        _money_Text.text = _data.Price.ToString();
        _confirm_Btn.onClick.AddListener(OnBuySuit);
    }

    // 跳转 回收页面
    private void OnRehandling() {
        // The style is stored before the view switch because View_SellGoods_BaseView.InitSuit
        // reads it from PlayerFactory when that view opens.
        PlayerFactory.GetInstance().SetSuitStyle(_data.Style);
        ViewController.TranserView(ViewType.View_SellGoods_Rehandling, ViewType.View_SellGoods_BaseView);
    }

    private void OnBuySuit() {
        // This check only decides whether the confirmation is shown; the money is taken inside the
        // callback once the player confirms.
        if (!PlayerFactory.GetInstance().CanReduceMoney(_data.Price)) {
            Debug.Log("no money baby.");
            _noMoney_Panel.Open();
            return;
        }
        _controlTip_Panel.InitTipPanel(() => {
            // After the purchase, the panel is switched to the same owned state that Ownership()
            // sets up. A balance that fell short since the check buys nothing.
            if (!PlayerFactory.GetInstance().ReduceMoney(_data.Price)) {
                _noMoney_Panel.Open();
                return;
            }
            GoodsFilterFactory.GetInstance().SetSuitStatus(_data.Style, SuitStatus.Unlock);
            _gold_Img.gameObject.SetActive(false);
            _money_Text.gameObject.SetActive(false);
            _confirmBtn_Img.sprite = _ownerBtn_Sprite;
            _ownerTip_Img.gameObject.SetActive(true);
            _confirm_Btn.onClick.RemoveAllListeners();
            _confirm_Btn.onClick.AddListener(OnRehandling);
        }, _ControlTip_Sprite);
    }
    
    private void OnPreview() {
        // Sent before the view opens; View_SellGoods_Preview.InitView casts the parameter back to
        // SuitData to fill its sprites.
        NotificationCenter.Dispatcher().Send(ViewType.View_SellGoods_Preview, null, _data);
        ViewController.OpenView(ViewType.View_SellGoods_Preview, null);
    }
}
