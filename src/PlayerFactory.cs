/*
 * Holds the player's saved state: several currencies, levels and upgrade values, six girl sizes,
 * product grade, shelf, suit style and a FirstGame value. It maps that state to and from a one-row
 * CSV table. A completed load parses every column into private fields and then raises DataLoadOver
 * with the main values. After that, getters read the fields and the Add, Reduce, Set and GradeUp
 * methods change them. Each successful change immediately calls the GameManager save delegate with
 * FACTORY_NAME. Changes to money, YinMoney, MoneyCount, HongBaoCount and diamonds then raise their
 * Update event with the new total.
 */
using System;
using System.Collections.Generic;
using GaltaZa;
using UnityEngine;

/// <summary>
/// 玩家数据工厂
/// </summary>
public class PlayerFactory : CommonSingleton<PlayerFactory>,
    IDeserialize, IDataUpdate, ISerializable
{
    /// <summary>
    /// Raised once per completed load with money, diamond, level, YinMoney, MoneyCount,
    /// HongBaoCount and off-line time, in that order.
    /// </summary>
    public event Action<int,int,int,int, int, int,long> DataLoadOver = null;
    public event Action<int> UpdateMoney = null;
    public event Action<int> UpdateYinMoney = null;
    public event Action<int> UpdateHongBaoCount = null;
    public event Action<int> UpdateLevel = null;
    public event Action<int> UpdateDiamond = null;
    public event Action<int> UpdateMoneyCount = null;

    public const string FACTORY_NAME = "PlayerData";

    private const string ID = "ID";
    private const string MONEY = "Money";
    private const string HONGBAO = "HongBao";
    private const string LEVEL = "Level";
    private const string ProfitLEVEL = "ProfitLevel";
    private const string SPEEDLEVEL = "SpeedLevel";
    /// <summary>
    /// The header text is CustomeerLevel, and it must match the column name in saved tables
    /// exactly.
    /// </summary>
    private const string CustomerLEVEL = "CustomeerLevel";
    private const string YinMoney = "YinMoney";
    private const string MoneyCount = "MoneyCount";
    private const string HongBaoCount = "HongBaoCount";
    private const string Off_LineTime = "Off_LineTime";
    private const string girl_1 = "Girl_1_Size";
    private const string girl_2 = "Girl_2_Size";
    private const string girl_3 = "Girl_3_Size";
    private const string girl_4 = "Girl_4_Size";
    private const string girl_5 = "Girl_5_Size";
    private const string girl_6 = "Girl_6_Size";
    private const string DIAMOND = "Diamond";
    private const string PRODUCT_GRADE = "ProductGrade";
    private const string GOODS_SHELF = "GoodsShelf";
    //现在拥有的样式
    private const string SUIT_STYLE = "SuitStyle";
    private const string FIRST_GAME = "FirstGame";

    /// <summary>
    /// Column list from the last completed load; until it is set, SerializeData returns null and
    /// nothing can be written.
    /// </summary>
    public string[] atrributeKeys { get; set; }

    //物体数据
    private string _id;
    private int _money;
    private int _yinMoney;
    private long _off_lineTime;
    public int _moneyCount;
    private int _level;
    private float _profit_level;
    private float _speed_level;
    private float _customer_level;
    private int _hongBaoCount;
    private float _hongBao;
    private int _girl_1;
    private int _girl_2;
    private int _girl_3;
    private int _girl_4;
    private int _girl_5;
    private int _girl_6;
    private int _diamond;
    private int _productGrade;
    private int _goodsShelf;
    private string _suitStyle;
    private int _firstGame;
    
    //保存
    private Action<string> _save;

    private PlayerFactory()
    {
        // The save delegate is captured from GameManager when the singleton is first built.
        _save = GameManager.GetInstance().Save;
    }

    public IFileData SerializeData()
    {
        if (atrributeKeys == null)
        {
            return null;
        }

        // Always a single row with ID "ID", holding every field as text.
        CSVTable csv = new CSVTable(FACTORY_NAME, atrributeKeys);

        Dictionary<string, string> datas = new Dictionary<string, string>();
        datas.Add(MONEY, _money.ToString());
        // Float fields are written with ToString and read back with float.Parse; both follow the
        // current culture, so saving and loading must run under the same one.
        datas.Add(HONGBAO, _hongBao.ToString());
        datas.Add(LEVEL, _level.ToString());
        datas.Add(ProfitLEVEL, _profit_level.ToString());
        datas.Add(SPEEDLEVEL, _speed_level.ToString());
        datas.Add(CustomerLEVEL, _customer_level.ToString());
        datas.Add(YinMoney, _yinMoney.ToString());
        datas.Add(MoneyCount, _moneyCount.ToString());
        datas.Add(HongBaoCount, _hongBaoCount.ToString());
        datas.Add(Off_LineTime, _off_lineTime.ToString());
        datas.Add(girl_1, _girl_1.ToString());
        datas.Add(girl_2, _girl_2.ToString());
        datas.Add(girl_3, _girl_3.ToString());
        datas.Add(girl_4, _girl_4.ToString());
        datas.Add(girl_5, _girl_5.ToString());
        datas.Add(girl_6, _girl_6.ToString());
        datas.Add(DIAMOND, _diamond.ToString());
        datas.Add(PRODUCT_GRADE, _productGrade.ToString());
        datas.Add(GOODS_SHELF, _goodsShelf.ToString());
        datas.Add(SUIT_STYLE, _suitStyle.ToString());
        datas.Add(FIRST_GAME, _firstGame.ToString());
        CSVDataObject csvObject = new CSVDataObject(ID, datas, atrributeKeys);
        csv[csvObject.ID] = csvObject;
        Debug.Log(csv.GetContent());
        return csv;
    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    public void DeserializeData(DataStatus status, IFileData data = null)
    {
        if (status == DataStatus.Complete && data != null)
        {
            CSVTable csv = null;
            if (data is CSVTable)
            {
                csv = data as CSVTable;
            }

            if (csv == null)
            {
                Debug.LogError("PlayerData is null!");
                return;
            }

            // Each row overwrites every field, so with several rows the last one wins; a missing
            // or unparsable column makes Parse throw, leaving the fields assigned so far changed.
            foreach (CSVDataObject csvObject in csv)
            {
                _id = csvObject.ID;
                _money = int.Parse(csvObject[MONEY]);
                
                _hongBao = float.Parse(csvObject[HONGBAO]);
                _level = int.Parse(csvObject[LEVEL]);
                _profit_level = float.Parse(csvObject[ProfitLEVEL]);
                _speed_level = float.Parse(csvObject[SPEEDLEVEL]);
                _customer_level = float.Parse(csvObject[CustomerLEVEL]);
                _yinMoney = int.Parse(csvObject[YinMoney]);
                _moneyCount = int.Parse(csvObject[MoneyCount]);
                _hongBaoCount = int.Parse(csvObject[HongBaoCount]);
                _off_lineTime= long.Parse(csvObject[Off_LineTime]);
                _girl_1 = int.Parse(csvObject[girl_1]);
                _girl_2 = int.Parse(csvObject[girl_2]);
                _girl_3 = int.Parse(csvObject[girl_3]);
                _girl_4 = int.Parse(csvObject[girl_4]);
                _girl_5 = int.Parse(csvObject[girl_5]);
                _girl_6 = int.Parse(csvObject[girl_6]);
                _diamond = int.Parse(csvObject[DIAMOND]);
                _productGrade = int.Parse(csvObject[PRODUCT_GRADE]);
                _goodsShelf = int.Parse(csvObject[GOODS_SHELF]);
                _suitStyle = csvObject[SUIT_STYLE];                
                _firstGame = int.Parse(csvObject[FIRST_GAME]);
            }

            // Raised after the rows even when the table is empty, in which case it carries the
            // previous field values.
            if (DataLoadOver != null)
            {
                DataLoadOver(_money, _diamond, _level,_yinMoney,_moneyCount,  _hongBaoCount, _off_lineTime);
            }
            
            // Keys are stored last, so a load that throws while parsing leaves them as they were.
            atrributeKeys = csv.AtrributeKeys.ToArray();
        }
    }

    public int GetMoney()
    {
        return _money;
    }

    public long GetOff_LineTime()
    {
        return _off_lineTime;
    }

    public int GetYinMoney()
    {
        return _yinMoney;
    }

    public int GetHongBaoCount()
    {
        return _hongBaoCount;
    }

    public int GetLevel()
    {
        return _level;
    }

    public int GetMoneyCount()
    {
        return _moneyCount;
    }

    public float GetProfit()
    {
        return _profit_level;
    }

    public float GetSpeed()
    {
        return _speed_level;
    }

    public float GetCustomer()
    {
        return _customer_level;
    }

    public float GetHongBao()
    {
        return _hongBao;
    }

    public int GetDiamond()
    {
        return _diamond;
    }

    public int GetProductGrade()
    {
        return _productGrade;
    }

    public int GetGirl_1_Size()
    {
        return _girl_1;
    }

    public int GetGirl_2_Size()
    {
        return _girl_2;
    }

    public int GetGirl_3_Size()
    {
        return _girl_3;
    }

    public int GetGirl_4_Size()
    {
        return _girl_4;
    }

    public int GetGirl_5_Size()
    {
        return _girl_5;
    }

    public int GetGirl_6_Size()
    {
        return _girl_6;
    }
    public int GetProductLine()
    {
        // The line count comes from PlantFactory for the current product grade, which must be a
        // loaded plant key or the lookup throws.
        return CommonSingleton<PlantFactory>.GetInstance().GetLineCount(_productGrade);
    }

    public int GetGoodsShelf()
    {
        return _goodsShelf;
    }

    public string GetSuitStyle()
    {
        return _suitStyle;
    }

    /// <summary>
    /// 增加金钱
    /// </summary>
    public void AddMoney(int money)
    {
        // Saves first and then tells listeners the new total.
        _money += money;
        _save(FACTORY_NAME);
        if (UpdateMoney != null)
        {
            UpdateMoney(_money);
        }
    }

    public void AddOff_LineTime(long time)
    {
        // Overwrites the stored time rather than adding to it, and raises no event.
        _off_lineTime = time;
        _save(FACTORY_NAME);
    }

    /// <summary>
    /// 增加金币
    /// </summary>
    public void AddMoneyCount(int money)
    {
        _moneyCount += money;
        _save(FACTORY_NAME);
        if (this.UpdateMoneyCount != null) {
            this.UpdateMoneyCount(_moneyCount);
        }
    }

    /// <summary>
    /// 增加红包次数
    /// </summary>
    public void AddHongBaoCount(int count)
    {
        _hongBaoCount += count;
        _save(FACTORY_NAME);
        if (UpdateHongBaoCount != null)
        {
            UpdateHongBaoCount(_hongBaoCount);
        }
    }

    /// <summary>
    /// 增加钞票
    /// </summary>
    public void AddYinMoney(int money)
    {
        _yinMoney += money;
        _save(FACTORY_NAME);
        if (UpdateYinMoney != null)
        {
            UpdateYinMoney(_yinMoney);
        }
    }

    /// <summary>
    /// 增加红包
    /// </summary>
    public void AddHongBao(float size)
    {
        // Unlike the currency adders, this one raises no event.
        _hongBao += size;
        _save(FACTORY_NAME);
    }

    /// <summary>
    /// 增加等级
    /// </summary>
    public void AddLevel(int level)
    {
        _level += level;
        _save(FACTORY_NAME);
        if (UpdateLevel != null)
        {
            UpdateLevel(level);
        }
    }

    /// <summary>
    /// Each of the six girl-size adders adds to one field and saves, with no event.
    /// </summary>
    public void AddGirl_1_size(int s)
    {
        _girl_1 += s;
        _save(FACTORY_NAME);
    }

    public void AddGirl_2_size(int s)
    {
        _girl_2 += s;
        _save(FACTORY_NAME);
    }

    public void AddGirl_3_size(int s)
    {
        _girl_3 += s;
        _save(FACTORY_NAME);
    }

    public void AddGirl_4_size(int s)
    {
        _girl_4 += s;
        _save(FACTORY_NAME);
    }

    public void AddGirl_5_size(int s)
    {
        _girl_5 += s;
        _save(FACTORY_NAME);
    }

    public void AddGirl_6_size(int s)
    {
        _girl_6 += s;
        _save(FACTORY_NAME);
    }

    public void AddProfit(float size)
    {
        // Profit, speed and customer values are floats that are added to and saved, with no event.
        _profit_level += size;
        _save(FACTORY_NAME);
    }

    public void AddSpeed(float size)
    {
        _speed_level += size;
        _save(FACTORY_NAME);
    }

    public void AddCustomer(float size)
    {
        _customer_level += size;
        _save(FACTORY_NAME);
    }

    /// <summary>
    /// 增加钻石
    /// </summary>
    public void AddDiamond(int diamond)
    {
        _diamond += diamond;
        _save(FACTORY_NAME);
        if (UpdateDiamond != null)
        {
            UpdateDiamond(_diamond);
        }
    }

    /// <summary>
    /// 升阶
    /// </summary>
    public void GradeUp(int grade)
    {
        // Accepts only the next grade: with _productGrade at 2, grade 3 raises it to 3, while 2 or
        // 4 logs an error and changes nothing.
        if (grade == _productGrade+1)
        {
            _productGrade++;
            _save(FACTORY_NAME);
        }
        else
        {
            Debug.LogError("The grade is failure. new grade:" + grade);
        }
    }

    /// <summary>
    /// 减少金钱
    /// </summary>
    public bool ReduceMoney(int money)
    {
        // Uses the same test as CanReduceMoney; a refused reduction changes nothing, saves
        // nothing, fires no event and returns false.
        if (!CanReduceMoney(money))
        {
            return false;
        }

        _money -= money;
        //Save
        _save(FACTORY_NAME);
        if (UpdateMoney != null)
        {
            UpdateMoney(_money);
        }

        return true;
    }

    /// <summary>
    /// 减少钞票
    /// </summary>
    public bool ReduceYinMoney(int money)
    {
        if (!CanReduceYinMoney(money))
        {
            return false;
        }

        _yinMoney -= money;
        //Save
        _save(FACTORY_NAME);
        if (UpdateYinMoney != null)
        {
            UpdateYinMoney(_yinMoney);
        }

        return true;
    }

    /// <summary>
    /// 是否可以减少金钱
    /// 不减少金钱 用于检测
    /// </summary>
    public bool CanReduceMoney(int money)
    {
        // Spending exactly the balance is allowed: money 50 against _money 50 passes and leaves 0,
        // and only a larger amount is refused with a warning.
        if (money > _money)
        {
            Debug.LogWarning("Current money not be reduced " + money);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 是否可以减少钞票
    /// 不减少钞票 用于检测
    /// </summary>
    public bool CanReduceYinMoney(int money)
    {
        // Same rule as CanReduceMoney, but applied to _yinMoney.
        if (money > _yinMoney)
        {
            Debug.LogWarning("Current money not be reduced " + money);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 减少钻石
    /// </summary>
    public bool ReduceDiamond(int diamond)
    {
        // Same rule as CanReduceMoney, written inline and applied to _diamond; the warning text
        // still says money.
        if (diamond > _diamond)
        {
            Debug.LogWarning("Current money not be reduced " + diamond);
            return false;
        }

        _diamond -= diamond;
        _save(FACTORY_NAME);
        if (UpdateDiamond != null)
        {
            UpdateDiamond(_diamond);
        }

        return true;
    }

    /// <summary>
    /// 设置样式
    /// </summary>
    public void SetSuitStyle(string Style)
    {
        // Replaces the stored style text and saves; no event is raised.
        _suitStyle = Style;
        _save(FACTORY_NAME);
    }
}
