/*
 * Previews a suit's sprites on a copy of the selling screen, using the SuitData that
 * Panel_CurSelect sends under ViewType.View_SellGoods_Preview. RegisterAllNotify subscribes a fill
 * handler and a removal handler. The ViewStatus.View_SellGoods_Remove message removes both
 * registrations, including its own.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class View_SellGoods_Preview : Base_View_PanelCover,INotify
{
    [Header("UI")]
    [SerializeField]
    private Image _bg_Img;
    [SerializeField]
    private Image _panda_Img;
    [SerializeField]
    private Image _table_Img;
    [SerializeField]
    private Image _sell_Img;
    [SerializeField]
    private Image _achieve_Img;
    [SerializeField]
    private Image _collec_Img;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
    }

    public void RegisterAllNotify() {
        NotificationCenter.Dispatcher().Register(ViewType.View_SellGoods_Preview, InitView);
        NotificationCenter.Dispatcher().Register(ViewStatus.View_SellGoods_Remove, RemoveAllNotify);
    }

    public void RemoveAllNotify(object sender, object parameter) {
        NotificationCenter.Dispatcher().Remove(ViewType.View_SellGoods_Preview, InitView);
        NotificationCenter.Dispatcher().Remove(ViewStatus.View_SellGoods_Remove, RemoveAllNotify);
    }

    private void InitView(object sender, object parameter) {
        // The explicit cast throws if another type is sent; a null parameter passes the cast, and
        // the log line shows whether it was null.
        var data = (SuitData)parameter;
        Debug.Log(data==null);
        _bg_Img.sprite =data.BG;
        _panda_Img.sprite = data.Panda;
        _table_Img.sprite = data.Table;
        _sell_Img.sprite = data.Sell;
        _achieve_Img.sprite = data.Achievement;
        _collec_Img.sprite = data.Collection;
    }
}
