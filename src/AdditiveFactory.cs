/*
 * Loads additive materials from a CSV table into three lookup dictionaries, one per material kind
 * (fruits, nut and chemical), and answers queries over them. UpdateData merges an update table
 * with a persistent one and hands the result to DeserializeData. DeserializeData maps each row's
 * Chinese category labels to enums, loads the row's icon sprite from an asset bundle and files the
 * record under its kind, keyed by row ID. The getters read those dictionaries either by kind and
 * ID or by filtering against an inventory dictionary with a predicate the caller supplies, so they
 * return data only after a Complete load has run.
 */
using System.Collections.Generic;
using GaltaZa;
using UnityEngine;

public class AdditiveFactory : CommonSingleton<AdditiveFactory>, IDeserialize, IDataUpdate
{
    public const string FACTORY_NAME = "AdditiveData";

    /// <summary>
    /// Bundle prefix; the row ID is appended to it to form the sprite's asset path, so ID X loads
    /// "addimaterials.moea/X".
    /// </summary>
    private const string ASSESTBUNDLE_PATH = "addimaterials.moea/";
    private const string RESOURCES_PATH = "Sprite/Additive/";

    private const string NAME = "Name";
    private const string CANDYTYPE = "CandyType";
    private const string MATERIALTYPE = "MaterialType";
    private const string PRICE = "Price";

    /// <summary>
    /// Labels expected in the CandyType column; DeserializeData matches each one exactly to a
    /// CandyType value, and any other text skips the row.
    /// </summary>
    private const string CANDY_INFLATABLE = "充气糖";
    private const string CANDY_HARD = "硬糖";
    private const string CANDY_TOFFEE = "奶糖";
    private const string CANDY_FUDGE = "软糖";
    private const string CANDY_SANDWICH = "夹心糖";

    /// <summary>
    /// Labels expected in the MaterialType column, mapped to the three CandyMaterialsType keys that
    /// the constructor creates.
    /// </summary>
    private const string ADDITIVE_TYPE_FRUIT = "水果";
    private const string ADDITIVE_TYPE_NUT = "坚果";
    private const string ADDITIVE_TYPE_CHEMICAL = "化工原料";

    /// <summary>
    /// The outer key is the material kind and the inner key is the row ID, so an ID need only be
    /// unique within one kind.
    /// </summary>
    private Dictionary<CandyMaterialsType, Dictionary<string, AdditiveData>> _allMatsDic;

    private AdditiveFactory()
    {
        // Only the Fruits, Nut and Chemical buckets exist. GetAdditvie treats any other kind, such
        // as None, as "search all buckets", while the list and icon getters index directly and so
        // need one of these three.
        _allMatsDic = new Dictionary<CandyMaterialsType, Dictionary<string, AdditiveData>>();

        _allMatsDic.Add(CandyMaterialsType.Fruits, new Dictionary<string, AdditiveData>());
        _allMatsDic.Add(CandyMaterialsType.Nut, new Dictionary<string, AdditiveData>());
        _allMatsDic.Add(CandyMaterialsType.Chemical, new Dictionary<string, AdditiveData>());
    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        // Both arguments are cast with "as", so anything that is not a CSVTable arrives as null,
        // and the merged table goes through the same checks as a direct load.
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    public void DeserializeData(DataStatus status, IFileData data = null)
    {
        // Rows are processed only when the status is Complete and data is present. Otherwise the
        // call just logs the status and whether data was null, leaving existing entries unchanged.
        if (status == DataStatus.Complete && data != null)
        {
            CSVTable _addMatsTable = null;
            if (data is CSVTable)
            {
                _addMatsTable = data as CSVTable;
            }

            if (_addMatsTable == null)
            {
                Debug.LogError("AdditiveData is null!");
                return;
            }

            // Entries build up across calls. Dictionary.Add throws ArgumentException if an ID is
            // already in its kind's bucket, which stops the remaining rows.
            foreach (var info in _addMatsTable)
            {
                string id = info.ID;

                CandyMaterialsType mats;
                // An unrecognized material label logs an error and moves on to the next row, so
                // the bad row is dropped without ending the load.
                switch (info[MATERIALTYPE])
                {
                    case ADDITIVE_TYPE_FRUIT:
                        mats = CandyMaterialsType.Fruits;
                        break;
                    case ADDITIVE_TYPE_NUT:
                        mats = CandyMaterialsType.Nut;
                        break;
                    case ADDITIVE_TYPE_CHEMICAL:
                        mats = CandyMaterialsType.Chemical;
                        break;
                    default:
                        Debug.LogError(info[MATERIALTYPE] + " not additive materials.");
                        continue;
                }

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

                // Price must be an integer string; otherwise int.Parse throws FormatException and
                // ends the whole loop.
                int price = int.Parse(info[PRICE]);

                var sprite = AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSESTBUNDLE_PATH + id);

                AdditiveData addmats = new AdditiveData(id, type, mats, price, sprite);
                _allMatsDic[mats].Add(id, addmats);
            }
        }
        else
        {
            Debug.LogError("AddtiveFactory: status is "+status.ToString()+ " data equals null "+(data==null).ToString());
        }
    }

    /// <summary>
    /// When type names an existing bucket, only that bucket is checked. For any other value,
    /// including the default None, every bucket is scanned, and because the loop does not stop, a
    /// later match overwrites an earlier one.
    /// </summary>
    public AdditiveData GetAdditvie(string name, CandyMaterialsType type = CandyMaterialsType.None)
    {
        AdditiveData ret = null;
        if (_allMatsDic.ContainsKey(type))
        {
            if (_allMatsDic[type].ContainsKey(name))
            {
                ret = _allMatsDic[type][name];
            }
            else
            {
                Debug.LogError(name + " is not additive in " + type);
            }
        }
        else
        {
            foreach (var item in _allMatsDic)
            {
                if (item.Value.ContainsKey(name))
                {
                    ret = item.Value[name];
                }
            }
            if (ret == null)
            {
                Debug.LogError(name + " is not addtive.");
            }
        }

        return ret;
    }

    /// <summary>
    /// Returns null for an unknown key without logging.
    /// </summary>
    public Sprite GetIcon(CandyMaterialsType type,string key)
    {
        Dictionary<string,AdditiveData> dic = _allMatsDic[type];
        Sprite icon = null;
        if (dic.ContainsKey(key))
        {
            icon = dic[key].Icon;
        }

        return icon;
    }

    /// <summary>
    /// Walks the kind's bucket rather than the inventory, so inventory names with no additive are
    /// ignored. The match predicate decides on the stored count; for example, a predicate of count
    /// &gt; 0 keeps an item held 3 times and drops one held 0 times.
    /// </summary>
    public List<AdditiveData> GetCandyAddtivesList(CandyMaterialsType type,Dictionary<string,int> goods,QuantityMatch match)
    {
        Dictionary<string, AdditiveData> dic = _allMatsDic[type];

        List<AdditiveData> list = new List<AdditiveData>();
        foreach(var item in dic)
        {
            string name = item.Key;
            if (goods.ContainsKey(name))
            {
                int count = goods[name];
                if (match(count))
                {
                    list.Add(dic[name]);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Same walk as the count overload, but match receives the whole MaterialsStatus entry.
    /// </summary>
    public List<AdditiveData> GetCandyAddtivesList(CandyMaterialsType type, Dictionary<string, MaterialsStatus> goods, MatsFilterMatch match)
    {
        Dictionary<string, AdditiveData> dic = _allMatsDic[type];

        List<AdditiveData> list = new List<AdditiveData>();
        foreach (var item in dic)
        {
            string name = item.Key;
            if (goods.ContainsKey(name))
            {
                var info = goods[name];
                if (match(info))
                {
                    list.Add(dic[name]);
                }
            }
        }
        return list;
    }

    public List<AdditiveData> GetCandyAddtivesList(CandyMaterialsType type)
    {

        // Copies every additive of the kind into a new list, so callers can change the list
        // without touching the bucket.
        Dictionary<string, AdditiveData> dic = _allMatsDic[type];

        List<AdditiveData> list = new List<AdditiveData>();
        foreach (var item in dic.Values)
        {

            list.Add(item);

        }
        return list;
    }

    /// <summary>
    /// Applies the same count filter as the per-kind overload, but across all three buckets in
    /// turn.
    /// </summary>
    public List<AdditiveData> GetCandyAllAddtivesList(Dictionary<string, int> goodsDic, QuantityMatch match)
    {
        List<AdditiveData> ret = new List<AdditiveData>();
        foreach(var dic in _allMatsDic)
        {
            foreach(var item in dic.Value)
            {
                if (goodsDic.ContainsKey(item.Key))
                {
                    string name = item.Key;
                    int count = goodsDic[name];
                    if (match(count))
                    {
                        ret.Add(item.Value);
                    }
                }
            }
        }

        return ret;
    }
}
