/*
 * Keeps the unlock state of candies, materials and suits for each item key. It loads that state
 * from one CSV table and saves it back to the same table, where a GoodsType column says which of
 * the three groups each row belongs to. A load goes through UpdateData or DeserializeData, which
 * turns each row's Status text into an enum value and files it in the matching dictionary.
 * SerializeData turns the three dictionaries back into rows using the same texts. Each setter
 * changes one existing entry and then asks the game manager to save this table by FACTORY_NAME.
 * The list getters pass a dictionary and a status predicate to other factories, which build the
 * data objects.
 */
using System.Collections.Generic;
using GaltaZa;
using UnityEngine;

/// <summary>
/// 物品的解锁筛选工厂
/// </summary>
public class GoodsFilterFactory : CommonSingleton<GoodsFilterFactory>
                                , IDeserialize, IDataUpdate, ISerializable
{
    /// <summary>
    /// Table name used both for the CSV built in SerializeData and for every save request passed to
    /// _save.
    /// </summary>
    public const string FACTORY_NAME = "GoodsFilterData";
                                    
    //CSV的名称
    private const string NAME = "Name";
    private const string STATUS = "Status";
    /// <summary>
    /// Column whose value, one of the TYPE_ strings, sends a row to the candy, material or suit
    /// dictionary.
    /// </summary>
    private const string GOODSTYPE = "GoodsType";

    private const string TYPE_CANDY = "Candy";
    private const string TYPE_MATERIALS = "Materials";
    private const string TYPE_SUIT = "Suit";
    
    private const string CANDY_OWNERSHIP = "Ownership";
    private const string CANDY_KNOWN = "Known";
    private const string CANDY_UNKNOWN = "Unknown";
    
    /// <summary>
    /// Material and suit statuses use the same words, so only the GoodsType column tells a material
    /// row from a suit row.
    /// </summary>
    private const string MAT_UNLOCK = "Unlock";
    private const string MAT_LOCK = "Lock";
    
    private const string SUIT_UNLOCK = "Unlock";
    private const string SUIT_LOCK = "Lock";
    
    /// <summary>
    /// Candy entries are CandyFiterData objects whose Status is changed in place, while material
    /// and suit entries hold the enum value itself and are replaced on each set.
    /// </summary>
    private Dictionary<string, CandyFiterData> _candyFilterDic;
    private Dictionary<string, MaterialsStatus> _matFilterDic;
    private Dictionary<string, SuitStatus> _suitFilterDic;

    //保存
    private System.Action<string> _save;
    
    /// <summary>
    /// Column list kept from the last completed load; SerializeData uses it to build the new table
    /// and returns null while it is still null.
    /// </summary>
    public string[] atrributeKeys { get; set; }
    
    private GoodsFilterFactory()
    {
        _candyFilterDic = new Dictionary<string, CandyFiterData>();
        _matFilterDic = new Dictionary<string, MaterialsStatus>();
        _suitFilterDic = new Dictionary<string, SuitStatus>();

        // The save delegate is taken from GameManager when the singleton is first built, so
        // GameManager must be reachable by then.
        _save = GameManager.GetInstance().Save;
    }
    
    public IFileData SerializeData()
    {
        // Without column keys no table can be built, so nothing is saved until a completed load,
        // or an outside setter, supplies them.
        if (atrributeKeys == null)
        {
            return null;
        }
        CSVTable csv = new CSVTable(FACTORY_NAME, atrributeKeys);
        //序列化Candy
        foreach (KeyValuePair<string, CandyFiterData> kv in _candyFilterDic)
        {
            Dictionary<string, string> datas = new Dictionary<string, string>();
            //写入Status
            string status = string.Empty;
            // Any CandyStatus outside these three cases leaves the Status column as an empty
            // string.
            switch (kv.Value.Status)
            {
                case CandyStatus.Known:
                    status = CANDY_KNOWN;
                    break;
                case CandyStatus.Ownership:
                    status = CANDY_OWNERSHIP;
                    break;
                case CandyStatus.Unknown:
                    status = CANDY_UNKNOWN;
                    break;
            }
            datas.Add(STATUS, status);
            
            //写入类型
            datas.Add(GOODSTYPE, TYPE_CANDY);
            
            // Each entry becomes one row whose ID is the item key; for example a Known candy keyed
            // Mint gives ID Mint, Status Known, GoodsType Candy.
            CSVDataObject csvObject = new CSVDataObject(kv.Key, datas, atrributeKeys);
            csv[csvObject.ID] = csvObject;
        }
        
        
        //序列化Material
        foreach (KeyValuePair<string, MaterialsStatus> kv in _matFilterDic)
        {
            Dictionary<string, string> datas = new Dictionary<string, string>();
            //写入Status
            string status = string.Empty;
            switch (kv.Value)
            {
                case MaterialsStatus.Lock:
                    status = MAT_LOCK;
                    break;
                case MaterialsStatus.Unlock:
                    status = MAT_UNLOCK;
                    break;
            }
            datas.Add(STATUS, status);
            
            //写入类型
            datas.Add(GOODSTYPE, TYPE_MATERIALS);
            CSVDataObject csvObject = new CSVDataObject(kv.Key, datas, atrributeKeys);
            csv[csvObject.ID] = csvObject;
        }
        
        
        //序列化Suit
        foreach (KeyValuePair<string, SuitStatus> kv in _suitFilterDic)
        {
            Dictionary<string, string> datas = new Dictionary<string, string>();
            //写入Status
            string status = string.Empty;
            switch (kv.Value)
            {
                case SuitStatus.Lock:
                    status = SUIT_LOCK;
                    break;
                case SuitStatus.Unlock:
                    status = SUIT_UNLOCK;
                    break;
            }
            datas.Add(STATUS, status);
            
            //写入类型
            datas.Add(GOODSTYPE, TYPE_SUIT);
            CSVDataObject csvObject = new CSVDataObject(kv.Key, datas, atrributeKeys);
            csv[csvObject.ID] = csvObject;
        }
        
        // Logs the whole CSV text before handing the table back to the caller.
        Debug.Log(csv.GetContent());
        return csv;
    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        // Combines the update and persistent tables with CSVTable.Merge and then loads the result
        // as a single table.
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    public void DeserializeData(DataStatus status, IFileData data = null)
    {
        // Any status other than Complete, or null data, is ignored without a log and leaves the
        // dictionaries as they were.
        if (status == DataStatus.Complete && data != null)
        {
            CSVTable csv = null;
            if (data is CSVTable)
            {
                csv = data as CSVTable;
            }

            // Data that is not a CSVTable ends the load with an error before any row is read, and
            // the column keys are left unchanged.
            if (csv == null)
            {
                Debug.LogError($"{FACTORY_NAME} is null!");
                return;
            }
            
            // Rows are only added, never replaced: a key already in its dictionary is rejected by
            // the Init method, so loading the same keys twice keeps the first values.
            foreach (CSVDataObject csvObject in csv)
            {
                string key = csvObject.ID;
                string stateStr = csvObject[STATUS];
                switch (csvObject[GOODSTYPE])
                {
                    case TYPE_CANDY:
                        InitCandyFilterData(key, stateStr);
                        break;
                    case TYPE_MATERIALS:
                        InitMatsFilterData(key, stateStr);
                        break;
                    case TYPE_SUIT:
                        InitSuitFilterData(key, stateStr);
                        break;
                    default:
                        // A row with an unknown GoodsType is logged and skipped, and the remaining
                        // rows still load.
                        Debug.LogError(csvObject[GOODSTYPE] + " is not good type");
                        break;
                }
            }
            // Column keys are stored only after all rows, and only on a completed load; this is
            // what makes SerializeData work.
            atrributeKeys = csv.AtrributeKeys.ToArray();
        }
    }
    
    /// <summary>
    /// 初始化糖果筛选数据信息
    /// </summary>
    /// <param name="key"></param>
    /// <param name="state"></param>
    private void InitCandyFilterData(string key, string state)
    {
        CandyStatus status;
        // Maps stored text back to CandyStatus, the reverse of the switch in SerializeData;
        // unrecognised text is logged and the row is dropped before the duplicate check.
        switch (state)
        {
            case CANDY_UNKNOWN:
                status = CandyStatus.Unknown;
                break;
            case CANDY_KNOWN:
                status = CandyStatus.Known;
                break;
            case CANDY_OWNERSHIP:
                status = CandyStatus.Ownership;
                break;
            default:
                Debug.LogError(state + " is not candy status.");
                return;
        }

        // A key that is already loaded keeps its first value; the repeated row is logged and
        // ignored.
        if (_candyFilterDic.ContainsKey(key))
        {
            Debug.LogError(key + " have existed in this dic");
            return;
        }
        CandyFiterData data = new CandyFiterData(key, status);
        _candyFilterDic.Add(key, data);
    }
    
    /// <summary>
    /// 初始化材料筛选数据信息
    /// </summary>
    /// <param name="key"></param>
    /// <param name="state"></param>
    private void InitMatsFilterData(string key, string state)
    {
        MaterialsStatus status;
        // Only Lock and Unlock are accepted; any other text logs an error and drops the row.
        switch (state)
        {
            case MAT_LOCK:
                status = MaterialsStatus.Lock;
                break;
            case MAT_UNLOCK:
                status = MaterialsStatus.Unlock;
                break;
            default:
                Debug.LogError(state + " is not materials status.");
                return;
        }

        if (_matFilterDic.ContainsKey(key))
        {
            Debug.LogError(key + " have existed in this dic");
            return;
        }
        _matFilterDic.Add(key, status);
    }
    
    /// <summary>
    /// 初始化衣服筛选数据信息
    /// </summary>
    /// <param name="key"></param>
    /// <param name="state"></param>
    private void InitSuitFilterData(string key, string state)
    {
        SuitStatus status;
        // Same mapping as for materials, but into SuitStatus and the suit dictionary.
        switch (state)
        {
            case SUIT_LOCK:
                status = SuitStatus.Lock;
                break;
            case SUIT_UNLOCK:
                status = SuitStatus.Unlock;
                break;
            default:
                Debug.LogError(state + " is not suit status.");
                return;
        }

        if (_suitFilterDic.ContainsKey(key))
        {
            Debug.LogError(key + " have existed in this dic");
            return;
        }
        _suitFilterDic.Add(key, status);
    }

    /// <summary>
    /// 获取当前糖果解锁情况
    /// </summary>
    public CandyStatus GetCandyStatus(string candyName)
    {
        // A missing candy is reported as Unknown after an error is logged, so the return value
        // alone does not tell a miss from a stored Unknown.
        CandyStatus status = CandyStatus.Unknown;
        if (_candyFilterDic.ContainsKey(candyName))
        {
            status = _candyFilterDic[candyName].Status;
        }
        else
        {
            Debug.LogError(candyName + " is not be found.");
        }

        return status;
    }     
    
    /// <summary>
    /// 获取当前材料解锁情况
    /// </summary>
    public MaterialsStatus GetMatStatus(string matName)
    {
        // A missing material is reported as Lock, with an error logged.
        MaterialsStatus status = MaterialsStatus.Lock;
        if (_matFilterDic.ContainsKey(matName))
        {
            status = _matFilterDic[matName];
        }
        else
        {
            Debug.LogError(matName + " is not be found.");
        }

        return status;
    }

    /// <summary>
    /// 获取当前衣服解锁情况
    /// </summary>
    public SuitStatus GetSuitStatus(string suitName)
    {
        // A missing suit is reported as Lock, with an error logged.
        SuitStatus status = SuitStatus.Lock;
        if (_suitFilterDic.ContainsKey(suitName))
        {
            status = _suitFilterDic[suitName];
        }
        else
        {
            Debug.LogError(suitName + " is not be found.");
        }

        return status;
    }

    public Dictionary<string, SuitStatus> GetSuitStatusDic()
    {
        // Builds a new dictionary with the same entries, so changes the caller makes to it do not
        // reach this factory's table.
        Dictionary<string, SuitStatus> dictionary = new Dictionary<string, SuitStatus>();
        foreach (KeyValuePair<string,SuitStatus> kv in _suitFilterDic)
        {
            dictionary.Add(kv.Key,kv.Value);
            _save(FACTORY_NAME);
        }

        return dictionary;
    }
    
    /// <summary>
    /// 设置当前糖果解锁情况
    /// </summary>
    public void SetCandyStatus(string candyName, CandyStatus status)
    {
        // Only existing keys can change; an unknown name logs an error and triggers no save, so
        // setters never add entries.
        if (_candyFilterDic.ContainsKey(candyName))
        {
            // Changes Status on the stored CandyFiterData object, so any code holding that same
            // object sees the new value.
            _candyFilterDic[candyName].Status = status;
            //保存
            _save(FACTORY_NAME);
        }
        else
        {
            Debug.LogError(candyName + " is not be found.");
        }
    }

    /// <summary>
    /// 设置当前材料解锁情况
    /// </summary>
    public void SetMatStatus(string matName, MaterialsStatus status)
    {
        if (_matFilterDic.ContainsKey(matName))
        {
            // Overwrites the enum value and then saves the whole table by name.
            _matFilterDic[matName] = status;
            //保存
            _save(FACTORY_NAME);
        }
        else
        {
            Debug.LogError(matName + " is not be found.");
        }
    }

    /// <summary>
    /// 设置当前衣服解锁情况
    /// </summary>
    public void SetSuitStatus(string suitName, SuitStatus status)
    {
        if (_suitFilterDic.ContainsKey(suitName))
        {
            _suitFilterDic[suitName] = status;
            //保存
            _save(FACTORY_NAME);
        }
        else
        {
            Debug.LogError(suitName + " is not be found.");
        }
    }

    /// <summary>
    /// 获取目标状态的原材料数据
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public List<RawMaterialsData> GetMatsList(CandyMaterialsType type, MaterialsStatus target)
    {
        // Passes the material status dictionary and a predicate that matches target to
        // RawMaterialsFactory, whose GetCandyRawMatsList returns the list for the given type.
        return CommonSingleton<RawMaterialsFactory>
               .GetInstance().GetCandyRawMatsList(type, _matFilterDic, 
                    status => status == target);
    }
    
    /// <summary>
    /// 获取目标状态的添加剂数据
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public List<AdditiveData> GetAddiList(CandyMaterialsType type, MaterialsStatus target)
    {
        // Same pattern as GetMatsList but against AdditiveFactory; raw materials and additives
        // read their states from the one shared _matFilterDic.
        return CommonSingleton<AdditiveFactory>
               .GetInstance().GetCandyAddtivesList(type, _matFilterDic, 
                                                   status => status == target);
    }
    
    /// <summary>
    /// 获取目标状态的配方数据
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public List<FormulaData> GetFormulaList(CandyStatus target, 
        CandyType type = CandyType.None)
    {
        // Hands over the candy dictionary and a CandyStatus predicate; type defaults to
        // CandyType.None and is passed on to FormulaFactory unchanged.
        return CommonSingleton<FormulaFactory>
               .GetInstance().GetFormulaList(_candyFilterDic,
                                             status => status == target, 
                                             type);
    }
    
    /// <summary>
    /// 获取所有衣服的解锁情况数据
    /// </summary>
    public List<SuitData> GetSuitList()
    {
        // Goes through GetSuitStatusDic, so SuitFactory receives a copy of the suit table rather
        // than the live dictionary.
        return CommonSingleton<SuitFactory>.GetInstance().GetSuitList(
            GetSuitStatusDic());
    }
}
