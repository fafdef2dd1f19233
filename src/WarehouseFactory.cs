/*
 * Keeps the player's stock as one name-to-quantity map covering candies, raw materials and
 * additives alike. AddGoods and ReduceGoodsQuantity change counts and save at once through
 * GameManager's Save. SerializeData and DeserializeData move the map to and from a CSV table. The
 * list getters hold no category data of their own. They pass the map and a predicate to
 * CandyFactory, RawMaterialsFactory or AdditiveFactory, which decide which names belong to each
 * kind.
 */
using System.Collections.Generic;
using UnityEngine;
using GaltaZa;
using System;

/// <summary>
/// 仓库类，管理了玩家仓库中的货物和库存数量
/// </summary>
public class WarehouseFactory : CommonSingleton<WarehouseFactory>, IDeserialize, IDataUpdate, ISerializable
{
    public const string FACTORY_NAME = "WarehouseData";
    private const string NAME = "Name";
    private const string QUANTITY = "Quantity";

    /// <summary>
    /// Names are shared across every kind of goods, so a candy and a material with the same name
    /// would share one count.
    /// </summary>
    private Dictionary<string, int> _goodsDic;//购买的所有物品
    private Action<string> _save;
    private WarehouseFactory()
    {
        _goodsDic = new Dictionary<string, int>();
        _save = GameManager.GetInstance().Save;
    }

    /// <summary>
    /// Set from the loaded table's columns; until then SerializeData returns null.
    /// </summary>
    public string[] atrributeKeys { get; set; }

    public IFileData SerializeData()
    {
        if (atrributeKeys == null)
        {
            return null;
        }
        CSVTable table = new CSVTable(FACTORY_NAME, atrributeKeys);
        foreach (var item in _goodsDic)
        {
            Dictionary<string, string> attributeTable = new Dictionary<string, string>();
            attributeTable.Add(QUANTITY, item.Value.ToString());
            // Only the Quantity column is filled; the row ID carries the name.
            CSVDataObject dataObject = new CSVDataObject(item.Key, attributeTable, atrributeKeys);
            table[dataObject.ID] = dataObject;
        }
        Debug.Log(table.GetContent());
        return table;
    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    public void DeserializeData(DataStatus status, IFileData data = null)
    {
        if (status == DataStatus.Complete && data != null)
        {
            CSVTable table = null;
            if (data is CSVTable)
            {
                table = data as CSVTable;
            }
            foreach (CSVDataObject tableObject in table)
            {
                string name = tableObject.ID;
                int quantity = int.Parse(tableObject[QUANTITY]);
                // Add throws on a repeated name, so loading into a map that already holds entries
                // needs distinct names.
                _goodsDic.Add(name, quantity);
            }
            atrributeKeys = table.AtrributeKeys.ToArray();
        }
    }

    public int GetGoodsQuantity(string key)
    {
        int quantity = 0;
        if (_goodsDic.ContainsKey(key))
        {
            quantity = _goodsDic[key];
        }
        else
        {
            Debug.LogError(key + " not be found in Warehouse.");
        }
        return quantity;
    }

    /// <summary>
    /// Unknown keys are ignored and nothing is saved; known keys are decreased by value and saved.
    /// </summary>
    public void ReduceGoodsQuantity(string key, int value)
    {
        if (_goodsDic.ContainsKey(key))
        {
            _goodsDic[key] -= value;
            _save(FACTORY_NAME);
        }
    }

    public void AddGoods(string key, int value)
    {
        // A new name starts at value; an existing one is increased by it.
        if (_goodsDic.ContainsKey(key) == false)
        {
            _goodsDic.Add(key, value);
        }
        else
        {
            _goodsDic[key] += value;
        }
        _save(FACTORY_NAME);
        Debug.Log(key + " current number is " + _goodsDic[key]);
    }
    #region 获取以各种排序方式数据集
    public List<RawMaterialsData> GetRawMatList(CandyMaterialsType type, QuantityMatch match)
    {
        return RawMaterialsFactory.GetInstance().GetCandyRawMatsList(type, _goodsDic,  match);
    }

    public List<AdditiveData> GetAddiMatList(CandyMaterialsType type, QuantityMatch match)
    {
        return AdditiveFactory.GetInstance().GetCandyAddtivesList(type, _goodsDic, match);
    }

    /// <summary>
    /// Keeps candies with stock above zero whose GoodsFilterFactory status is Ownership, sorted by
    /// price from highest to lowest.
    /// </summary>
    public List<CandyData> GetSellCandyList()
    {
        var goodsList = GetCandyList();
        List<CandyData> tempList = new List<CandyData>();
        foreach (var item in goodsList)
        {
            if(GoodsFilterFactory.GetInstance().GetCandyStatus(item.Name) == CandyStatus.Ownership)
            {
                tempList.Add(item);
            }
        }
        // y minus x gives descending order, e.g. prices 10 and 40 sort as 40 then 10.
        tempList.Sort((x, y) => { return y.Price - x.Price; });
        return tempList;
    }

    public List<CandyData> GetCandyList()
    {
        // Only candies with a count above zero are returned.
        return CandyFactory.GetInstance().GetAllCandyList(_goodsDic, (number) => { return number > 0; });
    }
    #endregion

    /// <summary>
    /// Performs the same lookup as GetGoodsQuantity with a different message: a missing name is
    /// logged and gives 0.
    /// </summary>
    public int GetGoodsNumber(string name)
    {
        if (_goodsDic.ContainsKey(name))
        {
            return _goodsDic[name];
        }
        Debug.LogError(name + " goods not be found.");
        return 0;
    }

    /// <summary>
    /// Builds name-and-count pairs for one kind of goods with positive stock; GoodsType values
    /// other than the three cases log an error and return an empty list.
    /// </summary>
    public List<KeyValuePair<string, int>> GetGoodsDic(GoodsType type)
    {
        List<KeyValuePair<string, int>> tempList = new List<KeyValuePair<string, int>>();

        switch (type)
        {
            case GoodsType.Candy:
                foreach (CandyData data in CandyFactory.GetInstance().GetAllCandyList(_goodsDic, (num) => { return num > 0; }))
                {
                    tempList.Add(new KeyValuePair<string, int>(data.Name, _goodsDic[data.Name]));
                }
                break;
            case GoodsType.RawMaterials:
                foreach (RawMaterialsData data in RawMaterialsFactory.GetInstance().GetCandyAllRawMatsList(_goodsDic, (num) => { return num > 0; }))
                {
                    tempList.Add(new KeyValuePair<string, int>(data.Name, _goodsDic[data.Name]));
                }
                break;
            case GoodsType.Additive:
                foreach (AdditiveData data in AdditiveFactory.GetInstance().GetCandyAllAddtivesList(_goodsDic, (num) => { return num > 0; }))
                {
                    tempList.Add(new KeyValuePair<string, int>(data.Name, _goodsDic[data.Name]));
                }
                break;
            default:
                Debug.LogError(type.ToString() + " is not goods type");
                break;
        }

        return tempList;
    }

}
