/*
 * Tracks candies put up for sale and turns elapsed time into money. SetGoodsDic replaces the sale
 * list, giving each candy a start time of now and an end time of now plus quantity times its
 * SellSpeed seconds. GetEarning later settles each entry: finished ones pay for everything left,
 * and unfinished ones pay for the whole units sold since StartTime and then restart their clock.
 * Emptied entries are then dropped and the money goes to the player. SerializeData and
 * DeserializeData move the list to and from a CSV table, and each change is saved through
 * GameManager's Save, which is captured at construction.
 */
using System.Collections.Generic;
using UnityEngine;
using GaltaZa;
using System;

//出售物资类，管理所有出售物资数据
public class SellData
{
    public string Name { get; private set; }
    public int Number { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime OverTime { get; set; }

    public SellData(string name, int number, DateTime startTime, DateTime overTime)
    {
        Name = name;
        Number = number;
        StartTime = startTime;
        OverTime = overTime;
    }

    /// <summary>
    /// Two entries count as equal when their names match; number and times are ignored.
    /// </summary>
    public override bool Equals(object obj)
    {
        SellData data = (SellData)obj;
        if (data == null)
        {
            return false;
        }
        if (data.Name != Name)
        {
            return false;
        }
        return true;
    }
}

public class SellFactory : CommonSingleton<SellFactory>, IDeserialize, IDataUpdate, ISerializable
{
    public const string FACTORY_NAME = "SellData";
    private const string NUMBER = "Number";
    private const string STARTTIME = "StartTime";
    private const string OVERTIME = "OverTime";
    
    private List<SellData> _sellList;
    /// <summary>
    /// Bound to GameManager's Save when the singleton is built, so GameManager must already exist
    /// then; it is called with FACTORY_NAME after each change to the list.
    /// </summary>
    private Action<string> _save;

    private SellFactory()
    {
        _sellList = new List<SellData>();

        _save = GameManager.GetInstance().Save;
    }

    /// <summary>
    /// Holds the column keys of the last loaded table; SerializeData returns null until a load has
    /// set them.
    /// </summary>
    public string[] atrributeKeys { get; set; }

    public IFileData SerializeData()
    {
        if (atrributeKeys == null)
        {
            return null;
        }
        Debug.Log("Save sellList");
        CSVTable table = new CSVTable(FACTORY_NAME, atrributeKeys);
        foreach (SellData sell in _sellList)
        {
            Dictionary<string, string> attributeTable = new Dictionary<string, string>();
            attributeTable.Add(NUMBER, sell.Number.ToString());
            // Times are written with DateTime.ToString and read back through
            // MOEUtility.Time.GetDateTime, so the two formats must agree.
            attributeTable.Add(STARTTIME, sell.StartTime.ToString());
            attributeTable.Add(OVERTIME, sell.OverTime.ToString());
            CSVDataObject dataObject = new CSVDataObject(sell.Name, attributeTable, atrributeKeys);
            // Indexing by ID means a later entry with the same name replaces the earlier row.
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
            if (table == null)
            {
                Debug.LogError("SellData is null!");
                return;
            }
            foreach (CSVDataObject tableObject in table)
            {
                string name = tableObject.ID;
                int number = int.Parse(tableObject[NUMBER]);
                DateTime startTime = MOEUtility.Time.GetDateTime(tableObject[STARTTIME]);
                DateTime overTime = MOEUtility.Time.GetDateTime(tableObject[OVERTIME]);
                SellData sellData = new SellData(name, number, startTime, overTime);
                // Rows are appended to the list, so loading twice keeps both copies.
                _sellList.Add(sellData);
            }
            atrributeKeys = table.AtrributeKeys.ToArray();
        }
    }

    public int GetEarning()
    {
        int totalEarning = 0;
        foreach (SellData data in _sellList)
        {
            CandyData candyData = CandyFactory.GetInstance().GetCandyData(data.Name);
            Debug.Log(data.Name + " over time :" + data.OverTime);
            // Once past the end time, every remaining unit is paid at the candy's price and the
            // count drops to zero.
            if (MOEUtility.Time.NowTime >= data.OverTime)
            {
                int earning = data.Number * candyData.Price;
                totalEarning += earning;
                data.Number = 0;
            }
            else
            {
                 Debug.Log("goods number ago:"+data.Number);
                // Integer division drops partial units, e.g. 100 seconds elapsed at SellSpeed 30
                // sells 3 units.
                int soldNumber = MOEUtility.Time.GetTimeDifferSeconds(data.StartTime, MOEUtility.Time.NowTime) / candyData.SellSpeed;
                data.Number = data.Number - soldNumber;
                Debug.Log("goods number new:" + data.Number);
                int earning = soldNumber * candyData.Price;
                totalEarning += earning;
                // Resetting StartTime makes the next call count only the time after this
                // settlement.
                data.StartTime = MOEUtility.Time.NowTime;
            }
        }
        // Sold-out entries are removed before saving, so only unfinished sales are persisted.
        _sellList.RemoveAll(sell => sell.Number == 0);
        _save(FACTORY_NAME);
        PlayerFactory.GetInstance().AddMoney(totalEarning);
        return totalEarning;
    }

    /// <summary>
    /// Lists the unsold count of each candy by name, skipping entries that have reached zero.
    /// </summary>
    public Dictionary<string, int> GetGoodsDic()
    {
        Dictionary<string, int> sellDic = new Dictionary<string, int>();
        foreach (SellData sell in _sellList)
        {
            if(sell.Number != 0)
            {
                sellDic.Add(sell.Name, sell.Number);
                Debug.Log(sell.Name + ":" + sell.Number);
            }
        }
        return sellDic;
    }

    /// <summary>
    /// Replaces the whole sale list rather than merging into it; each name's SellSpeed comes from
    /// CandyFactory, e.g. 5 units at SellSpeed 20 end 100 seconds from now.
    /// </summary>
    public void SetGoodsDic(Dictionary<string, int> dic)
    {
        List<SellData> sellList = new List<SellData>();
        foreach (var item in dic)
        {
            string strName = item.Key;
            int number = item.Value;
            CandyData data = CandyFactory.GetInstance().GetCandyData(strName);
            int sellSeconds = number * data.SellSpeed;
            DateTime now = MOEUtility.Time.NowTime;
            DateTime end = MOEUtility.Time.TimeAfterNow(sellSeconds);
            Debug.Log(strName + ":" + now);
            Debug.Log(strName + " end:" + end);
            SellData temp = new SellData(strName, number, now, end);
            sellList.Add(temp);
        }
        _sellList = sellList;
        _save(FACTORY_NAME);
    }
}
