/*
 * Loads outfit rows from a CSV table into a name-keyed dictionary and serves single outfits or
 * lists of them. Each row's price is parsed, and each of seven sprite columns is loaded from the
 * suit asset bundle by the file name written in that column. GetSuitList with a status map orders
 * outfits for display. The outfit the player currently wears comes first, then the other unlocked
 * ones, then the locked ones, each group by ascending price.
 */
using System.Collections.Generic;
using GaltaZa;
using UnityEngine;

//服装系统配置加载类
public class SuitFactory : CommonSingleton<SuitFactory>, IDeserialize, IDataUpdate
{
    public const string FACTORY_NAME = "SuitData";
    private const string ASSETBUNDLE_PATH = "suit.moea/";
    private const string RESOURCES_PATH = "Sprite/Suit/";
    
    private const string ICON = "Icon";
    private const string PRICE = "Price";
    private const string ACHIEVEMENT = "Achievement";

    private const string BG = "BG";
    private const string COLLECTION = "Collection";
    private const string PANDA = "Panda";
    private const string SELL = "Sell";
    private const string TABLE = "Table";

    //服装风格,包含服装数据
    private Dictionary<string, SuitData> _suitDic;

    private SuitFactory()
    {
        _suitDic = new Dictionary<string, SuitData>();
    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        // Arguments that are not CSVTables become null through the as casts before the merge.
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    public void DeserializeData(DataStatus status, IFileData data = null)
    {
        // Nothing is loaded, and nothing is logged, unless loading completed with data.
        if (status == DataStatus.Complete && data!=null)
        {
            CSVTable table = null;
            if (data is CSVTable)
            {
                table = data as CSVTable;
            }
            if (table == null)
            {
                Debug.LogError("SuitData is null!");
                return;
            }
            foreach (CSVDataObject tableObject in table)
            {
                string name = tableObject.ID;
                int price = int.Parse(tableObject[PRICE]);
                // Unlike raw materials, sprite names come from each column's cell, e.g. an Icon
                // cell of Y loads suit.moea/Y.
                Sprite icon = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSETBUNDLE_PATH + tableObject[ICON]);
                Sprite achievement = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSETBUNDLE_PATH + tableObject[ACHIEVEMENT]);
                Sprite bg = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSETBUNDLE_PATH + tableObject[BG]);
                Sprite collection = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSETBUNDLE_PATH + tableObject[COLLECTION]);
                Sprite panda = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSETBUNDLE_PATH + tableObject[PANDA]);
                Sprite sell = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSETBUNDLE_PATH + tableObject[SELL]);
                Sprite table_spr = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSETBUNDLE_PATH + tableObject[TABLE]);
                SuitData temp_data = new SuitData(
                    name,
                    price,
                    icon,
                    achievement,
                    bg,
                    collection,
                    panda,
                    sell,
                    table_spr
                    );
                // A repeated ID makes Dictionary.Add throw ArgumentException.
                _suitDic.Add(name, temp_data);
            }
        }
    }

    /// <summary>
    /// Returns null and logs when the style is not a loaded ID.
    /// </summary>
    public SuitData GetSuit(string style)
    {
        SuitData data = null;
        if (_suitDic.ContainsKey(style))
        {
            data = _suitDic[style];
        }
        else
        {
            Debug.LogError(style + " not be found in SuitFactory.");
        }
        return data;
    }

    public List<SuitData> GetSuitList()
    {
        List<SuitData> tempList = new List<SuitData>();
        foreach (var item in _suitDic)
        {
            tempList.Add(item.Value);
        }
        return tempList;
    }

    /// <summary>
    /// Each loaded outfit's Style must be a key in statusDic, or the indexer throws
    /// KeyNotFoundException. Statuses other than Lock and Unlock leave the outfit out.
    /// </summary>
    public List<SuitData> GetSuitList(Dictionary<string, SuitStatus> statusDic)
    {
        List<SuitData> lockList = new List<SuitData>();
        List<SuitData> unlockList = new List<SuitData>();
        List<SuitData> resultList = new List<SuitData>();
        SuitData currentSuit = null;
        foreach (var item in _suitDic.Values)
        {
            if (statusDic[item.Style] == SuitStatus.Lock)//上锁
            {
                lockList.Add(item);
            }
            else if (statusDic[item.Style] == SuitStatus.Unlock)//解锁
            {
                // The worn outfit is held apart so it leads the result even when cheaper unlocked
                // outfits exist.
                if (item.Style == PlayerFactory.GetInstance().GetSuitStyle())
                {
                    currentSuit = item;
                }
                else
                {
                    unlockList.Add(item);
                }
            }
        }
        if (currentSuit != null)
        {
            resultList.Add(currentSuit);
        }
        // Subtraction gives ascending price order, e.g. prices 300 and 100 sort as 100 then 300.
        lockList.Sort((a, b) => { return a.Price - b.Price; });
        unlockList.Sort((a, b) => { return a.Price - b.Price; });
        resultList.AddRange(unlockList);
        resultList.AddRange(lockList);
        return resultList;
    }
}
