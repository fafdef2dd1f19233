/*
 * Dialog for choosing how many of one candy to put in a sell box. A GoodsSetting notification from
 * a UIGoodsSellBox opens it and reads how many of that candy are already shelved and how many the
 * warehouse holds. It caps the count at their sum or 99, whichever is smaller. The plus and minus
 * buttons change the count through a clamping property that also enables or disables them, and
 * every change recomputes the total sell time and money. Confirm passes the count to SellManager,
 * fills or clears the box and opens the sell view.
 */
using System.Collections.Generic;
using UnityEngine;
using GaltaZa;
using UnityEngine.UI;

public class SellGoodsSetting : Base_View,INotify
{
    [SerializeField] private SimpleButton _bg_Btn;
    [Header("Action")]
    [SerializeField] private Button _add_Btn;
    [SerializeField] private Button _sub_Btn;
    [SerializeField] private Button _confirm_Btn;
    [SerializeField] private Button _cancel_Btn;

    [Header("UI")]
    [SerializeField] private Text _number_Text;
    [SerializeField] private Text _time_Text;
    [SerializeField] private Text _money_Text;

    private string _candyName;
    /// <summary>
    /// Upper limit for any single box.
    /// </summary>
    private int _box_Max = 99;
    /// <summary>
    /// Limit for the current candy, set on each opening before the count is assigned.
    /// </summary>
    private int _cur_Max = 99;

    private int _unitTime;
    private int _unitMoney;
    private int curNumber;
    /// <summary>
    /// The setter clamps to [0, _cur_Max] and disables the button at each limit. Example: with
    /// _cur_Max at 5, setting 7 stores 5 and disables plus.
    /// </summary>
    private int _cur_Number
    {
        get
        {
            return curNumber;
        }

        set
        {
            if (value <= 0)
            {
                curNumber = 0;
                _sub_Btn.interactable = false;
            }
            else
            {
                curNumber = value;
                _sub_Btn.interactable = true;
            }

            if (value >= _cur_Max)
            {
                curNumber = _cur_Max;
                _add_Btn.interactable = false;
            }
            else
            {
                _add_Btn.interactable = true;
            }
            _number_Text.text = curNumber.ToString();
        }
    }

    private void Awake()
    {
        _bg_Btn.onClick.AddListener(Close);  
        _add_Btn.onClick.AddListener(OnAddNumber);
        _sub_Btn.onClick.AddListener(OnSubNumber);
        _cancel_Btn.onClick.AddListener(OnCancel);
    }

    /// <summary>
    /// Subscribes to GoodsSetting; RemoveAllNotify must pass the same handler to unsubscribe.
    /// </summary>
    public void RegisterAllNotify()
    {
        NotificationCenter.Dispatcher().Register(SellStatus.GoodsSetting , ResponsGoodsSetting);
    }

    public void RemoveAllNotify(object sender, object parameter)
    {
        NotificationCenter.Dispatcher().Remove(SellStatus.GoodsSetting, ResponsGoodsSetting);
    }

    private void ResponsGoodsSetting(object sender , object parmater)
    { 
        Open();
        UIGoodsSellBox box = (UIGoodsSellBox)sender;
        _candyName = box.Target;
        Debug.Log(_candyName);

        int candyNumber = CommonSingleton<SellManager>.GetInstance().GetGoodsNumber(_candyName);

        Debug.Log(_candyName+"AAAAAAAAA candyNumber: "+candyNumber);

        CandyData candy = CommonSingleton<CandyFactory>.GetInstance().GetCandyData(_candyName);
        int warehouseTotal = CommonSingleton<WarehouseFactory>.GetInstance().GetGoodsNumber(_candyName);
        // Shelved stock returns to the warehouse when the count changes, so both sources count.
        // Example: 3 shelved and 120 stored gives 99; 2 shelved and 4 stored gives 6.
        _cur_Max = warehouseTotal + candyNumber < _box_Max ? warehouseTotal + candyNumber : _box_Max;
        // This must follow the _cur_Max assignment, because the setter clamps against it.
        _cur_Number = candyNumber;
        _unitTime = candy.SellSpeed;
        _unitMoney = candy.Price;

        Caculate();

        // The listener is replaced on every opening, so confirm acts only on the box that sent
        // this notification.
        _confirm_Btn.onClick.RemoveAllListeners();
        _confirm_Btn.onClick.AddListener(() => {
            OnConfirm(box, candy.Icon);
        });

    }

    private void OnAddNumber()
    {
        _cur_Number++;
        Caculate();
    }

    private void OnSubNumber()
    {
        _cur_Number--;
        Caculate();
    }

    private void Caculate()
    {
        // Total seconds is the per-unit sell time times the count.
        int totalSConds = _unitTime * _cur_Number;
        _time_Text.text = MOEUtility.Time.GetTimeDifferFormat(totalSConds, "#h##m##s#");

        int sumMoney = _unitMoney * _cur_Number;
        // Sums above 10000 show in units of 10000 by integer division, e.g. 25000 shows "2W";
        // exactly 10000 shows "10000".
        if (sumMoney > 10000)
        {
            _money_Text.text = (sumMoney / 10000)+"W";
        }
        else
        {
            _money_Text.text = sumMoney.ToString();
        }
    }

    private void OnConfirm(UIGoodsSellBox box ,Sprite icon)
    {
        string key;
        // At zero, box.name is either the default marker of a fresh drop, which SetGoods ignores
        // because it is absent with a count of 0, or the candy already shelved, whose stock
        // SetGoods returns to the warehouse.
        if (_cur_Number == 0)
        {
            key = box.name;
            box.Clear();
        }
        else
        {
            key = box.Target;
            box.Init(icon, box.Target);
        }
        CommonSingleton<SellManager>.GetInstance().SetGoods(key, _cur_Number);
        GaltaZa.ViewController.OpenView(ViewType.View_SellGoods_Sell, null);
        gameObject.SetActive(false);
    }

    private void OnCancel()
    {
        gameObject.SetActive(false);
    }
}
