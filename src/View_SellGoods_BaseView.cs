/*
 * Main selling screen. It applies the player's chosen suit sprites, shows earnings, and runs a
 * loop in which animal customers walk in and each buys one unit of a listed good. Open sends
 * SellStatus.RealTimeSell when the sell list has entries; the handler registered in Awake restarts
 * the loop, and Update then spawns a customer whenever SellManager.IsSell is true and a random
 * delay has passed. Opening the sell view stops the loop and that view's Close restarts it;
 * closing this view stops it and commits any remaining goods.
 */
using DG.Tweening;
using GaltaZa;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class View_SellGoods_BaseView : Base_View
{
    [Header("Action")]
    [SerializeField]
    private Button _rehanli_Btn;
    [SerializeField]
    private Button _sell_Btn;
    [SerializeField]
    private Button _collec_Btn;
    [SerializeField]
    private Button _achiev_Btn;
    [Header("Action")]
    [SerializeField]
    private Panel_Tip _collect_Panel;
    [SerializeField]
    private Panel_Tip _achiev_Panel;
    [Header("Suit")]
    [SerializeField]
    private Image _bg_Img;
    [SerializeField]
    private Image _panda_Img;
    [SerializeField]
    private Image _table_Img;
    [SerializeField]
    private Image _sell_Img;
    [SerializeField]
    private Image _collection_Img;
    [SerializeField]
    private Image _achievement_Img;
    [Header("Animal Prefab")]
    [SerializeField]
    private RectTransform _aniRoot;
    [SerializeField]
    private AnimalBehavoir[] _aniList;
    [Header("Other")]
    [SerializeField]
    private Panel_SellAccount _account_Panel;
    [SerializeField]
    private Sprite[] _bubbles;

    // ############################################
    private bool isCreate;
    private float _createDelay;      // 风控，一定要大于上一个获得时间！
    private float _lastTime;

    void Awake()
    {
        // The panel opens first, then a rewarded ad is shown with an empty completion callback.
        _collec_Btn.onClick.AddListener(() => {
            _collect_Panel.Open();
            AdsManager.Instance.ShowAD(AdsType.RewardedAd, () => {
            });   // 广告
        });
        _achiev_Btn.onClick.AddListener(() => {
            _achiev_Panel.Open();
            AdsManager.Instance.ShowAD(AdsType.RewardedAd, () => {
            }); // 广告
        });
        _rehanli_Btn.onClick.AddListener(() =>
        {
            OpenView(ViewType.View_SellGoods_Rehandling);
        });
        _sell_Btn.onClick.AddListener(() =>
        {
            // Customers are reset while the sell list is being edited; View_SellGoods_Sell.Close
            // sends RealTimeSell to restart them if goods remain.
            OpenView(ViewType.View_SellGoods_Sell);
            StopRealTimeSell();
        });
        NotificationCenter.Dispatcher().Register(SellStatus.RealTimeSell, ResponseRealTimeSell);
    }

    // ###############################################

    private void ResponseRealTimeSell(object sender, object parmater) {
        Debug.Log("响应实时销售的消息");
        // Stopping before starting resets the customers already on screen, so isCreate, the delay
        // and IsSell all start fresh.
        StopRealTimeSell();
        StartRealTimeSell();
    }

    public override void Open()
    {
        // 加载 皮肤
        InitSuit();

        base.Open();
        // The account panel opens only for positive earnings; zero or less shows nothing.
        int earning = SellFactory.GetInstance().GetEarning();
        if (earning > 0)
        {
            _account_Panel.Open(earning);
        }

        // 根据 出售的货物列表 开始出售
        var candyDic = SellManager.GetInstance().GetSellGoodsDic();
        if (candyDic.Count > 0)
        {
            Debug.Log("sellDic Count: " + candyDic.Count);
            NotificationCenter.Dispatcher().Send(SellStatus.RealTimeSell, null, null);
        }
    }

    public override void Close()
    {
        StopRealTimeSell();

        // The sell list is committed only when it still holds goods.
        if (SellManager.GetInstance().GetTotal() != 0) {
            SellManager.GetInstance().CommitData();
        }
        base.Close();
    }

    private void InitSuit() {
        var suitStyle = PlayerFactory.GetInstance().GetSuitStyle();
        var data = SuitFactory.GetInstance().GetSuit(suitStyle);
        _bg_Img.sprite = data.BG;
        _panda_Img.sprite = data.Panda;
        _table_Img.sprite = data.Table;
        _sell_Img.sprite = data.Sell;
        _collection_Img.sprite = data.Collection;
        _achievement_Img.sprite = data.Achievement;
        Debug.Log("Load suit over.");
    }

    private void Update() {
        //重新出现人客
        if (isCreate) {
            // IsSell works as a gate: true allows a new customer to spawn, and it is set to false
            // right after spawning. While it is false, _lastTime follows the clock, so the delay
            // is measured from the last frame in which it was false.
            if (SellManager.GetInstance().IsSell) {
                if (Time.time - _lastTime > _createDelay) {
                    Debug.Log("等完了 看看还有没有货物。 货物总数：" + SellManager.GetInstance().GetTotal());
                    if (SellManager.GetInstance().GetTotal() > 0) {
                        CreateAniaml();
                        SellManager.GetInstance().IsSell = false;
                        // The float Random.Range includes both ends, so the next wait is between 1
                        // and 2.5 seconds.
                        _createDelay = Random.Range(1f, 2.5f);
                        Debug.Log("需要创建新的顾客啦，等待秒：" + _createDelay);
                    } else {
                        Debug.Log("没货物啦~ 不卖啦~");
                        // With no goods left the loop ends instead of waiting for another
                        // customer.
                        StopRealTimeSell();
                    }
                }
            } else {
                _lastTime = Time.time;
            }
        }
    }

    // 开始实时出售货物 
    private void StartRealTimeSell() {
        isCreate = true;
        // The int 1 is promoted, so this is also the float overload, with a range of 1 to 2.5
        // seconds.
        _createDelay = Random.Range(1,2.5f);
        SellManager.GetInstance().IsSell = true;
    }

    // 停止实时出售货物
    private void StopRealTimeSell() {
        isCreate = false;
        if (_aniRoot.childCount > 0) {
           // Each child of _aniRoot is expected to carry an AnimalBehavoir, and Reset is called on
           // every one of them.
           for(int i=0; i< _aniRoot.childCount; i++) {
                _aniRoot.GetChild(i).GetComponent<AnimalBehavoir>().Reset();
            }
        }
    }

    // 创建动物
    private void CreateAniaml() {
        Debug.Log("is CreateAniaml()!");
        string goodsName = SellManager.GetInstance().GetGoodsSellName();
        Debug.Log("这个动物带着的货物: " + goodsName);
        // The int Random.Range excludes the maximum, so with three prefabs the index is 0, 1 or 2.
        int random = Random.Range(0, _aniList.Length);
        AnimalBehavoir ani = _aniList[random];
        Debug.Log("动物name: " + ani.name);
        ani.gameObject.SetActive(true);
        Debug.Log("显示完动物");

        Sprite icon = CandyFactory.GetInstance().GetIcon(goodsName);
        // The goods name is captured now, so the purchase removes one unit of the good chosen at
        // spawn time, whatever the list holds later.
        UnityAction action = () => {
            SellManager.GetInstance().ReduceGoods(goodsName, 1);
        };
        string content = AnimalContentFactory.GetInstance().GetRandomContent();
        // 让动物走路
        ani.transform.DOLocalMove(new Vector3(-65f, -98f), 1.5f, false).SetEase(Ease.Linear).OnComplete(() =>
        {
            Debug.Log("动物运动完了");
            int bubbleIndex = Random.Range(0, _bubbles.Length);
            ani.Init(action, content, icon, _bubbles[bubbleIndex]);
        });

    }
}
