/*
 * Loads a read-only table of syrup recipes, each made of an ID, a sweet, dairy and colloid
 * ingredient, and a candy kind. It answers lookups in both directions: from an ID to its
 * ingredient triple, and from a triple back to its ID. DeserializeData fills one dictionary keyed
 * by the row ID. GetMagmaID scans that dictionary and compares concatenated ingredient names.
 * Nothing is ever written back.
 */
using System.Collections.Generic;
using System.Text;
using GaltaZa;
using UnityEngine;

/// <summary>
/// 糖浆组合
/// </summary>
public struct MagmaCombin
{
    public string Sweet { get; private set; }
    public string Dairy { get; private set; }
    public string Colloid { get; private set; }
    
    public MagmaCombin(string sweet, string dairy, string colloid)
    {
        Sweet = sweet;
        Dairy = dairy;
        Colloid = colloid;
    }

    public override string ToString()
    {
        // Joins the three names with plus signs; for example Sugar, Milk and Gel give
        // Sugar+Milk+Gel.
        return Sweet + "+" + Dairy + "+" + Colloid;
    }
}

/// <summary>
/// 糖浆工厂
/// </summary>
public class MagmaFactory : CommonSingleton<MagmaFactory>
                          , IDeserialize, IDataUpdate
{
    public const string FACTORY_NAME = "MagmaData";

    //CSV的名称
    private const string NAME = "ID";
    private const string SWEET = "Sweet";
    private const string DAIRY = "Dairy";
    private const string COLLOID = "Colloid";
    private const string CANDYTYPE = "CandyType";
    
    //糖果种类
    private const string VARIETY_TOFFEE = "奶糖";
    /// <summary>
    /// Values expected in the CandyType column, compared as exact strings in DeserializeData.
    /// </summary>
    private const string VARIETY_HARD = "硬糖";
    private const string VARIETY_FUDGE = "软糖";
    private const string VARIETY_INFLATABLE = "充气糖";
    private const string VARIETY_SANDWICH = "夹心糖";



    private Dictionary<string, MagmaData> _allMagmaDic;
    
    private MagmaFactory()
    {
        _allMagmaDic = new Dictionary<string, MagmaData>();
    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="status"></param>
    /// <param name="data"></param>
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
                Debug.LogError($"{FACTORY_NAME} is null!");
                return;
            }
            
            // The candy kind is checked before any other field; a row with an unknown kind is
            // logged and skipped with continue, so no entry is made for it.
            foreach (CSVDataObject csvObject in csv)
            {
                CandyType candyType;
                switch (csvObject[CANDYTYPE])
                {
                    case VARIETY_INFLATABLE:
                        candyType = CandyType.Inflatable;
                        break;
                    case VARIETY_HARD:
                        candyType = CandyType.Hard;
                        break;
                    case VARIETY_TOFFEE:
                        candyType = CandyType.Toffee;
                        break;
                    case VARIETY_FUDGE:
                        candyType = CandyType.Fudge;
                        break;
                    case VARIETY_SANDWICH:
                        candyType = CandyType.Sandwich;
                        break;
                    default:
                        Debug.LogError(csvObject[CANDYTYPE] + " is not candy type.");
                        continue;
                }
                
                string name = csvObject.ID;
                string sweet = csvObject[SWEET];
                string dairy = csvObject[DAIRY];
                string colloid = csvObject[COLLOID];
                
                MagmaCombin combin = new MagmaCombin(sweet, dairy, colloid);
                
                MagmaData magmaData = new MagmaData(name, combin, 
                                            candyType);
                // Dictionary.Add throws when an ID repeats, which stops the load at that row.
                _allMagmaDic.Add(name, magmaData);
            }
        }
    }
    
    /// <summary>
    /// 获取糖浆的ID
    /// </summary>
    /// <param name="magmaMats"></param>
    /// <returns></returns>
    public string GetMagmaID(MagmaCombin magmaMats)
    {
        // Linear scan that joins the three names with no separator, for example Sugar, Milk and
        // Gel give SugarMilkGel, and compares the result with the same string built from each
        // stored recipe. The first match in dictionary order wins, and an empty string means no
        // recipe matched.
        string fakeID = GenerateFakeID(magmaMats);
        string magmaID = string.Empty;
        foreach (KeyValuePair<string,MagmaData> kv in _allMagmaDic)
        {
            if (GenerateFakeID(kv.Value.RawMats) == fakeID)
            {
                magmaID = kv.Key;
                break;
            }
        }
        return magmaID;
    }
    
    /// <summary>
    /// 获取糖浆的原材料组合
    /// </summary>
    /// <returns></returns>
    public MagmaCombin GetMagmaCombin(string magmaID)
    {
        // On a miss, the default struct is returned after an error is logged; all three of its
        // names are null.
        MagmaCombin combin = new MagmaCombin();
        if (_allMagmaDic.ContainsKey(magmaID))
        {
            combin = _allMagmaDic[magmaID].RawMats;
        }
        else
        {
            Debug.LogError(magmaID + " is not Magma!");
        }

        return combin;
    }
    
    /// <summary>
    /// 生成假ID
    /// </summary>
    /// <param name="magmaMats"></param>
    /// <returns></returns>
    private string GenerateFakeID(MagmaCombin magmaMats)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(magmaMats.Sweet);
        builder.Append(magmaMats.Dairy);
        builder.Append(magmaMats.Colloid);
        return builder.ToString();
    }
}
