/*
 * Loads raw-material rows from a CSV table into three per-category dictionaries and answers
 * lookups and filtered lists over them. UpdateData merges an update table with a persistent table
 * and passes the result to DeserializeData. DeserializeData maps each row's variety text to a
 * category, parses the price, loads an icon from the asset bundle and stores the entry under its
 * name. The getters only read that nested dictionary. Callers such as the warehouse pass in their
 * own name-to-quantity or name-to-status map plus a predicate that picks which materials come
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using GaltaZa;

//原料配置类，所有原料数据的管理者，添加了反序列化管理
public class RawMaterialsFactory : CommonSingleton<RawMaterialsFactory>, IDeserialize, IDataUpdate
{
    public const string FACTORY_NAME = "RawMaterialsData";
    private const string ASSESTBUNDLE_PATH = "rawmaterials.moea/";
    private const string RESOURCES_PATH = "Sprite/RawMaterials/";
    private const string NAME = "Name";
    private const string VARIETY = "Variety";
    private const string PRICE = "Price";
    
    private const string VARIETY_SWEET = "甜味品";
    private const string VARIETY_DAIRY = "乳品";
    private const string VARIETY_COLLOID = "胶体";
    
    /// <summary>
    /// The outer key is the category and the inner key is the material name. Only Sweet, Dairy and
    /// Colloid are ever added, so indexing with any other category throws KeyNotFoundException.
    /// </summary>
    private Dictionary<CandyMaterialsType, Dictionary<string, RawMaterialsData>> _allMatsDic;

    private RawMaterialsFactory()
    {
        // All three categories are created up front so DeserializeData can index _allMatsDic[type]
        // without checking first.
        _allMatsDic = new Dictionary<CandyMaterialsType, Dictionary<string, RawMaterialsData>>();
        _allMatsDic.Add(CandyMaterialsType.Sweet, new Dictionary<string, RawMaterialsData>());
        _allMatsDic.Add(CandyMaterialsType.Dairy, new Dictionary<string, RawMaterialsData>());
        _allMatsDic.Add(CandyMaterialsType.Colloid, new Dictionary<string, RawMaterialsData>());
    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        // The as casts turn any argument that is not a CSVTable into null before the merge.
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    public void DeserializeData(DataStatus status, IFileData data = null)
    {
        // Rows are read only once loading has completed with data; any other status, or a null
        // table, is just logged.
        if (status == DataStatus.Complete && data!=null)
        {
            CSVTable table = null;
            if (data is CSVTable)
            {
                table = data as CSVTable;
            }
            if (table == null)
            {
                Debug.LogError("RawMaterialsData is null!");
                return;
            }
            foreach (CSVDataObject tableObject in table)
            {
                // The row ID is both the material name and the asset name of its icon, e.g. an ID
                // of X loads rawmaterials.moea/X.
                string rawMaterialsName = tableObject.ID;
                string variety = tableObject[VARIETY];
                CandyMaterialsType type;
                // The variety text must equal one of the three constants exactly; anything else is
                // logged and the row is skipped by continue, before the price is parsed.
                switch (variety)
                {
                    case VARIETY_SWEET:
                        type = CandyMaterialsType.Sweet;
                        break;
                    case VARIETY_DAIRY:
                        type = CandyMaterialsType.Dairy;
                        break;
                    case VARIETY_COLLOID:
                        type = CandyMaterialsType.Colloid;
                        break;
                    default:
                        type = CandyMaterialsType.None;
                        Debug.LogError(variety + " not raw materials.");
                        continue;
                }
                // int.Parse throws FormatException on an empty or non-numeric Price cell, which
                // ends the whole loop.
                int price = int.Parse(tableObject[PRICE]);
                Sprite icon = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSESTBUNDLE_PATH + rawMaterialsName);
                RawMaterialsData matsData = new RawMaterialsData(rawMaterialsName, type, price,icon);
                // Dictionary.Add throws ArgumentException when a name repeats within a category,
                // and that includes a repeated load, so names must be unique per category.
                _allMatsDic[type].Add(matsData.Name, matsData);
            }
        }
        else
        {
            Debug.LogError("RawMaterialsFactory: status is " + status.ToString() + " data equals null " + (data == null).ToString());
        }
    }
    
    /// <summary>
    /// With the default None, or any category without its own dictionary, the name is searched for
    /// in every category.
    /// </summary>
    public RawMaterialsData GetRawMaterials(string name, CandyMaterialsType type = CandyMaterialsType.None)
    {
        RawMaterialsData data = null;
        // ContainsKey is false for None, which sends the lookup to the all-category search below.
        if (_allMatsDic.ContainsKey(type))
        {
            if (_allMatsDic[type].ContainsKey(name))
            {
                data = _allMatsDic[type][name];
            }
            else
            {
                Debug.LogError(name + " is not additive in "+type);
            }
        }
        else
        {
            // When a name is present in several categories, the match found last wins, because
            // each later hit overwrites data.
            foreach (var typeMat in _allMatsDic)
            {
                if (typeMat.Value.ContainsKey(name))
                {
                    data = typeMat.Value[name];
                }
            }
            // Null is logged and returned when no category holds the name.
            if(data == null)
            {
                Debug.LogError(name + " is not addtive.");
            }
        }
        return data;
        
    }

    /// <summary>
    /// Returns null when the key is absent from the category; the category itself must exist in
    /// _allMatsDic.
    /// </summary>
    public Sprite GetIcon(CandyMaterialsType type, string key)
    {
        Dictionary<string, RawMaterialsData> tempDic = _allMatsDic[type];
        Sprite img = null;
        if (tempDic.ContainsKey(key))
        {
            img = tempDic[key].Icon;
        }
        
        return img;
    }

    /// <summary>
    /// Lists the materials of one category that appear in goods and whose quantity passes match;
    /// names missing from goods are left out silently. The order follows the inner dictionary's
    /// enumeration.
    /// </summary>
    public List<RawMaterialsData> GetCandyRawMatsList(CandyMaterialsType type, Dictionary<string,int> goods, QuantityMatch match)
    {
        Dictionary<string, RawMaterialsData> matsDic = _allMatsDic[type];
        List<RawMaterialsData> matList = new List<RawMaterialsData>();
        foreach (var mats in matsDic)
        {
            string matsName = mats.Key;
            if (goods.ContainsKey(matsName))
            {
                int quantity = goods[matsName];
                if (match(quantity))
                {
                    matList.Add(matsDic[matsName]);
                }
            }
        }
        return matList;
    }
    
    /// <summary>
    /// Uses the same filter as the quantity overload, but the predicate judges each material's
    /// MaterialsStatus instead of a count.
    /// </summary>
    public List<RawMaterialsData> GetCandyRawMatsList(CandyMaterialsType type, Dictionary<string,MaterialsStatus> goods, MatsFilterMatch match)
    {
        Dictionary<string, RawMaterialsData> matsDic = _allMatsDic[type];
        List<RawMaterialsData> matList = new List<RawMaterialsData>();
        foreach(var mats in matsDic)
        {
            string matsName = mats.Key;
            if (goods.ContainsKey(matsName))
            {
                MaterialsStatus matsStatus = goods[matsName];
                if (match(matsStatus))
                {
                    matList.Add(matsDic[matsName]);
                }
            }
        }
        return matList;
    }
    
    /// <summary>
    /// Copies every material of the category, unfiltered, into a fresh list the caller may change.
    /// </summary>
    public List<RawMaterialsData> GetCandyRawMatsList(CandyMaterialsType type)
    {
        Dictionary<string, RawMaterialsData> tempDic = _allMatsDic[type];
        List<RawMaterialsData> tempList = new List<RawMaterialsData>();
        foreach(var item in tempDic.Values)
        {
            tempList.Add(item);
        }
        return tempList;
    }

    /// <summary>
    /// Applies the quantity filter across all three categories, e.g. goodsDic {A:2, B:0} with match
    /// n &gt; 0 returns only A's data, provided A is a known material.
    /// </summary>
    public List<RawMaterialsData> GetCandyAllRawMatsList(Dictionary<string, int> goodsDic, QuantityMatch match)
    {
        List<RawMaterialsData> tempList = new List<RawMaterialsData>();
        foreach (var type in _allMatsDic)
        {
            foreach (var item in type.Value)
            {
                if (goodsDic.ContainsKey(item.Key))
                {
                    string name = item.Key;
                    int quantity = goodsDic[name];
                    if(match(quantity))
                    {
                        tempList.Add(item.Value);
                    }
                }
            }
        }
        return tempList;
    }
}
