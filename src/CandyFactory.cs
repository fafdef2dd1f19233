/*
 * Builds a name-keyed catalogue of candies from a CSV table and answers lookups and filtered lists
 * over it. UpdateData merges an update table with a persistent one and passes the result to
 * DeserializeData. DeserializeData turns each row's Chinese candy-type label into a CandyType,
 * parses the row's numeric columns, loads its sprite from an asset bundle and stores the record
 * under the row ID. Queries then filter that catalogue by candy type and, where asked, by an
 * inventory count tested with the caller's predicate.
 */
using GaltaZa;
using System.Collections.Generic;
using UnityEngine;

public class CandyFactory : CommonSingleton<CandyFactory>,IDeserialize, IDataUpdate
{
    public const string FACTORY_NAME = "CandyData";

    /// <summary>
    /// The row ID is appended to this prefix to find the candy sprite; FormulaFactory uses the same
    /// prefix with its Candy column.
    /// </summary>
    private const string ASSESTBUNDLE_PATH = "candys.moea/";
    private const string RESOURCES_PATH = "Sprite/Candy/";

    private const string NAME = "Name";
    private const string CANDYTYPE = "CandyType";
    private const string PRICE = "Price";
    private const string EXPERIENCE = "Experience";
    private const string SELLSPEED = "SellSpeed";
    private const string OVERVIEW = "Overview";

    private const string CANDY_INFLATABLE = "充气糖";
    private const string CANDY_HARD = "硬糖";
    private const string CANDY_TOFFEE = "奶糖";
    private const string CANDY_FUDGE = "软糖";
    private const string CANDY_SANDWICH = "夹心糖";

    private Dictionary<string, CandyData> _candyDic;

    private CandyFactory()
    {
        _candyDic = new Dictionary<string, CandyData>();
    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    public void DeserializeData(DataStatus status, IFileData data = null)
    {

        // A status other than Complete, or null data, is ignored here without any log, unlike in
        // AdditiveFactory.
        if (status == DataStatus.Complete && data != null)
        {
            CSVTable candyTable = null;
            if (data is CSVTable)
            {
                candyTable = data as CSVTable;
            }

            if (candyTable == null)
            {
                Debug.LogError("CandyData is null!");
                return;
            }

            foreach (var info in candyTable)
            {

                CandyType type;
                switch (info[CANDYTYPE])
                {
                    case CANDY_INFLATABLE:
                        type = CandyType.Inflatable;
                        break;
                    case CANDY_HARD:
                        type = CandyType.Hard;
                        break;
                    case CANDY_TOFFEE:
                        type = CandyType.Toffee;
                        break;
                    case CANDY_FUDGE:
                        type = CandyType.Fudge;
                        break;
                    case CANDY_SANDWICH:
                        type = CandyType.Sandwich;
                        break;
                    default:
                        Debug.LogError(info[CANDYTYPE] + " is not candy type.");
                        continue;
                }

                // The row ID serves as both the candy name and the dictionary key, so lookups
                // elsewhere must use IDs; a repeated ID makes Dictionary.Add throw.
                string name= info.ID;
                Sprite sprite = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSESTBUNDLE_PATH + name);
                // Price, Experience and SellSpeed must parse as integers, or int.Parse throws and
                // the remaining rows are not loaded.
                int price = int.Parse(info[PRICE]);
                int experience = int.Parse(info[EXPERIENCE]);
                int sellSpeed = int.Parse(info[SELLSPEED]);
                string overview = info[OVERVIEW];

                CandyData candy = new CandyData(name, type, sprite, price, sellSpeed, experience, overview);
                _candyDic.Add(name, candy);
            }
        }
    }

    /// <summary>
    /// Logs an error and returns null when the name is unknown.
    /// </summary>
    public CandyData GetCandyData(string name)
    {
        CandyData info = null;
        if (_candyDic.ContainsKey(name))
        {
            info = _candyDic[name];
        }
        else
        {
            Debug.LogError(name + " candy not be found in factory.");
        }
        return info;
    }

    public Sprite GetIcon(string name)
    {
        // Expects a name that has been loaded, since a null from GetCandyData has no Icon to read.
        return GetCandyData(name).Icon;
    }

    /// <summary>
    /// Keeps candies of the given type that appear in goods and whose count passes match. With a
    /// match of count &gt; 0, a hard candy held 2 times is kept and one held 0 times is dropped.
    /// </summary>
    public List<CandyData> GetCandyList(CandyType type, Dictionary<string, int> goods, QuantityMatch match)
    {

        List<CandyData> ret = new List<CandyData>();

        foreach (var item in _candyDic)
        {
            string name = item.Key;
            if (goods.ContainsKey(name) && item.Value.Type == type)
            {
                int count = goods[name];
                if (match(count))
                {
                    ret.Add(_candyDic[name]);
                }
            }
        }

        return ret;
    }

    public List<CandyData> GetCandyList(CandyType type)
    {

        List<CandyData> ret = new List<CandyData>();

        foreach (var item in _candyDic.Values)
        {
            if (item.Type == type)
            {
                ret.Add(item);
            }
        }

        return ret;
    }

    /// <summary>
    /// Applies the same count test across all types, looking each candy up in goodsDic by its Name.
    /// </summary>
    public List<CandyData> GetAllCandyList(Dictionary<string, int> goodsDic, QuantityMatch match)
    {
        List<CandyData> ret = new List<CandyData>();

        foreach(var item in _candyDic.Values)
        {
            if (goodsDic.ContainsKey(item.Name))
            {
                int count = goodsDic[item.Name];
                if (match(count))
                {
                    ret.Add(item);
                }
            }
        }

        return ret;
    }
}
