/*
 * Keeps the player's work in progress: a list of production lines plus at most one
 * formula-research line and one upgrade line. These are saved to and loaded from a CSV table named
 * by FACTORY_NAME. New production lines arrive through the CompleteStep3_Product notification,
 * research lines through SetReseFormula and SetReseUpgrade, and each change calls the save
 * delegate with FACTORY_NAME. SerializeData needs atrributeKeys, which only DeserializeData sets
 * from a loaded table. The public readers refresh line status with UpdateStatus before they hand
 * data out.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
/// <summary>
/// 在制品生成器：加工，研发，升级
/// </summary>
public class WrokLineFactory : GaltaZa.CommonSingleton<WrokLineFactory>, GaltaZa.IDeserialize, GaltaZa.IDataUpdate, GaltaZa.ISerializable
{
    #region fields and const order
    /// <summary>
    /// Names both the CSV table and the key passed to the save delegate.
    /// </summary>
    public const string FACTORY_NAME = "WorkLineData";
    /// <summary>
    /// Bundle path prefix: icons load as this prefix plus the result name, and the shared research
    /// icon as this prefix plus "Research".
    /// </summary>
    private const string ASSESTBUNDLE_PATH = "candys.moea/";
    private const string ID = "ID";
    private const string RESULT = "Result";
    private const string QUANTITY = "Quantity";
    private const string TYPE = "ProductType";
    private const string TIME = "Time";
    private const string OVERTIME = "OverTime";
    private const string WORK_STATUS = "WorkStatus";
    private const string WORK_TYPE = "WorkType";
    /// <summary>
    /// These are the exact strings written to the CSV and matched on load. A value with no string
    /// here is written as "", and its row is then logged and skipped by DeserializeData.
    /// </summary>
    private const string PRODUCTYPE_NONE = "None", PRODUCTYPE_RESEARCH = "Research", PRODUCTYPE_PRODUCT = "Product";
    /// <summary>
    /// Idle has no string, so a line saved while Idle is dropped on the next load.
    /// </summary>
    private const string WORKSTATUS_RUNNING = "Running", WORKSTATUS_COMPLETE = "Complete";
    private const string WORKTYPE_PRODUCT = "ProductLine", WORKTYPE_PRODUCT_RESEARCH = "ResearchLine", WORKTYPE_PRODUCT_UPGRADE = "UpgradeLine";
    /// <summary>
    /// The shared icon for production lines whose candy is not owned yet, both when created and
    /// when loaded.
    /// </summary>
    private Sprite _researchIcon;

    private List<ProductLineData> _produLineList;
    /// <summary>
    /// Null means no formula research is stored; TryGetReseFormula then offers a new, unstored one.
    /// </summary>
    private ResearchLineData _reseFormulaLine;
    /// <summary>
    /// Null means no upgrade is stored; TryGetPlantLine then offers one for the player's grade.
    /// </summary>
    private ResearchLineData _reseUpgradeLine;

    /// <summary>
    /// Bound to GameManager's Save in the constructor and called after every change to the lines.
    /// </summary>
    private System.Action<string> _save;
    #endregion

    #region constructor
    /// <summary>
    /// Registers ResponseProduct with the notification dispatcher and captures GameManager's Save.
    /// GameManager is therefore fetched when this singleton is first created.
    /// </summary>
    private WrokLineFactory()
    {
        _produLineList = new List<ProductLineData>();
        _researchIcon = GaltaZa.AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSESTBUNDLE_PATH + PRODUCTYPE_RESEARCH);
        GaltaZa.NotificationCenter.Dispatcher().Register(MachineStatus.CompleteStep3_Product, ResponseProduct);
        _save = GaltaZa.ModuleSingleton<GameManager>.GetInstance().Save;
    }
    #endregion

    #region public variables
    /// <summary>
    /// 获取属性名
    /// </summary>
    public string[] atrributeKeys { get; set; }
    #endregion

    #region methods order
    /// <summary>
    /// 序列化对象
    /// </summary>
    /// <returns></returns>
    public GaltaZa.IFileData SerializeData()
    {
        // Keys exist only after DeserializeData has loaded a table. Until then a save yields null
        // instead of a table.
        if (atrributeKeys == null)
        {
            return null;
        }
        Debug.Log("produe save");
        GaltaZa.CSVTable tableData = new GaltaZa.CSVTable(FACTORY_NAME, atrributeKeys);
        // Each production line becomes one row keyed by its ID, with every column filled.
        foreach (ProductLineData line in _produLineList)
        {
            Dictionary<string, string> content = new Dictionary<string, string>();
            content.Add(RESULT, line.Result);
            content.Add(QUANTITY, line.Quantity.ToString());
            content.Add(TYPE, GetProduType(line.ProduType));
            content.Add(TIME, line.TotalTime.ToString());
            // DateTime.ToString() writes a culture-dependent format, which is read back through
            // MOEUtility.Time.GetDateTime on load.
            content.Add(OVERTIME, line.OverTime.ToString());
            content.Add(WORK_STATUS, GetWorkStatus(line.WorkStatus));
            content.Add(WORK_TYPE, GetWorkType(line.WorkType));

            CSVDataObject csvPLine = new CSVDataObject(line.ID, content, atrributeKeys);
            tableData[csvPLine.ID] = csvPLine;
        }
        // Research rows fill the shared columns with fixed values: Quantity "1", type "None" and
        // Time "0". The loader does not read these columns for research rows.
        if (this._reseFormulaLine != null)
        {
            Dictionary<string, string> content = new Dictionary<string, string>();
            content.Add(RESULT, this._reseFormulaLine.Result);
            content.Add(QUANTITY, "1");
            content.Add(TYPE, PRODUCTYPE_NONE);
            content.Add(TIME, "0");
            content.Add(OVERTIME, this._reseFormulaLine.OverTime.ToString());
            content.Add(WORK_STATUS, this.GetWorkStatus(this._reseFormulaLine.WorkStatus));
            content.Add(WORK_TYPE, this.GetWorkType(this._reseFormulaLine.WorkType));

            CSVDataObject csvFLine = new CSVDataObject(this._reseFormulaLine.ID, content, atrributeKeys);
            tableData[csvFLine.ID] = csvFLine;
        }
        if (this._reseUpgradeLine != null)
        {
            Dictionary<string, string> content = new Dictionary<string, string>();
            content.Add(RESULT, this._reseUpgradeLine.Result);
            content.Add(QUANTITY, "1");
            content.Add(TYPE, PRODUCTYPE_NONE);
            content.Add(TIME, "0");
            content.Add(OVERTIME, this._reseUpgradeLine.OverTime.ToString());
            content.Add(WORK_STATUS, this.GetWorkStatus(this._reseUpgradeLine.WorkStatus));
            content.Add(WORK_TYPE, this.GetWorkType(this._reseUpgradeLine.WorkType));

            CSVDataObject csvFLine = new CSVDataObject(this._reseUpgradeLine.ID, content, atrributeKeys);
            tableData[csvFLine.ID] = csvFLine;
        }
        Debug.Log(tableData.GetContent());
        return tableData;
    }
    /// <summary>
    /// Unmapped values give "", which the loader rejects, skipping that row.
    /// </summary>
    private string GetProduType(ProductType type)
    {
        switch (type)
        {
            case ProductType.Research: return PRODUCTYPE_RESEARCH;
            case ProductType.Product: return PRODUCTYPE_PRODUCT;
        }
        return "";
    }
    private string GetWorkStatus(WorkLineStatus status)
    {
        switch (status)
        {
            case WorkLineStatus.Running: return WORKSTATUS_RUNNING;
            case WorkLineStatus.Complete: return WORKSTATUS_COMPLETE;
        }
        return "";
    }
    private string GetWorkType(WorkLineType type)
    {
        switch (type)
        {
            case WorkLineType.ProductLine: return WORKTYPE_PRODUCT;
            case WorkLineType.ResearchLine: return WORKTYPE_PRODUCT_RESEARCH;
            case WorkLineType.UpgradeLine: return WORKTYPE_PRODUCT_UPGRADE;
        }
        return "";
    }
    /// <summary>
    /// Merges the update table and the persistent table through CSVTable.Merge, then loads the
    /// result as a single table.
    /// </summary>
    public void UpdateData(GaltaZa.DataStatus status, GaltaZa.IFileData updataData = null, GaltaZa.IFileData persistentData = null)
    {
        DeserializeData(status, GaltaZa.CSVTable.Merge(updataData as GaltaZa.CSVTable, persistentData as GaltaZa.CSVTable));
    }

    /// <summary>
    /// 反序列化对象
    /// </summary>
    /// <param name="status"></param>
    /// <param name="data"></param>
    public void DeserializeData(GaltaZa.DataStatus status, GaltaZa.IFileData data = null)
    {
        // Any other status, or null data, leaves the current lines untouched.
        if (status == GaltaZa.DataStatus.Complete && data != null)
        {
            GaltaZa.CSVTable tableData = null;
            if (data is GaltaZa.CSVTable)
            {
                tableData = (GaltaZa.CSVTable)data;
            }
            if (tableData == null)
            {
                Debug.LogError("WorkLineData is null!");
                return;
            }
            // Rows are appended to _produLineList, which is not cleared first. Research and
            // upgrade rows replace the single stored line.
            foreach (CSVDataObject dataObject in tableData)
            {
                string id = dataObject.ID;
                string result = dataObject[RESULT];
                DateTime overTime = GaltaZa.MOEUtility.Time.GetDateTime(dataObject[OVERTIME]);
                // The icon is looked up by result name; Research-type production rows switch to
                // _researchIcon below.
                Sprite icon = GaltaZa.AssetManager.LoadAssetFromAssetBundle<Sprite>(ASSESTBUNDLE_PATH + result);
                WorkLineStatus workStatus;
                WorkLineType workType;

                switch (dataObject[WORK_STATUS])
                {
                    case WORKSTATUS_RUNNING: workStatus = WorkLineStatus.Running; break;
                    case WORKSTATUS_COMPLETE: workStatus = WorkLineStatus.Complete; break;
                    // continue inside this switch skips to the next row of the foreach.
                    default: Debug.LogError(dataObject[WORK_STATUS] + " is not product status."); continue;
                }
                switch (dataObject[WORK_TYPE])
                {
                    case WORKTYPE_PRODUCT:
                        {
                            workType = WorkLineType.ProductLine;
                            // int.Parse throws on text that is not a number, which stops the whole
                            // load.
                            int quantity = int.Parse(dataObject[QUANTITY]);
                            int totaltime = int.Parse(dataObject[TIME]);
                            ProductType type;
                            switch (dataObject[TYPE])
                            {
                                case PRODUCTYPE_PRODUCT: type = ProductType.Product; break;
                                case PRODUCTYPE_RESEARCH:
                                    type = ProductType.Research;
                                    icon = _researchIcon;
                                    break;
                                default:
                                    Debug.LogError(dataObject[TYPE] + " is not product type.");
                                    continue;
                            }
                            ProductLineData pLine = new ProductLineData(id, result, icon, quantity, type, totaltime, overTime, workStatus, workType);
                            _produLineList.Add(pLine);
                        }
                        break;
                    case WORKTYPE_PRODUCT_RESEARCH:
                        {
                            workType = WorkLineType.ResearchLine;
                            _reseFormulaLine = new ResearchLineData(id, result, icon, overTime, workStatus, workType);
                        }
                        break;
                    case WORKTYPE_PRODUCT_UPGRADE:
                        {
                            workType = WorkLineType.UpgradeLine;
                            this._reseUpgradeLine = new ResearchLineData(id, result, icon, overTime, workStatus, workType);
                        }
                        break;
                    default: Debug.LogError(dataObject[WORK_TYPE] + " is not work type."); continue;
                }
            }
            // Taking the keys from the loaded table is what lets SerializeData write a table
            // afterwards.
            atrributeKeys = tableData.AtrributeKeys.ToArray();
        }
    }
    /// <summary>
    /// 响应流水线
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="parameter">生产数据包</param>
    public void ResponseProduct(object sender, object parameter)
    {
        Debug.Log("Add a product line.");
        // The cast throws if the notification carries anything other than a CandyProduct.
        CandyProduct product = (CandyProduct)parameter;
        string id = GenerateID();
        string result = product.Candy;
        int quantity = product.Count;
        int time = product.TotalTime;
        DateTime overTime = GaltaZa.MOEUtility.Time.TimeAfterNow(time);
        Sprite icon;
        ProductType type;
        // A candy the player owns is produced with its own icon; any other gets Research type and
        // the shared icon. No line limit is checked here; CanProduct is a separate call.
        if (GaltaZa.CommonSingleton<GoodsFilterFactory>.GetInstance().GetCandyStatus(result) == CandyStatus.Ownership)
        {
            type = ProductType.Product;
            icon = GaltaZa.CommonSingleton<CandyFactory>.GetInstance().GetIcon(result);
        }
        else
        {
            type = ProductType.Research;
            icon = _researchIcon;
        }
        WorkLineType worklineType = WorkLineType.ProductLine;
        WorkLineStatus workStatus = WorkLineStatus.Running;

        ProductLineData pLineData = new ProductLineData(id, result, icon, quantity, type, time, overTime, workStatus, worklineType);
        _produLineList.Add(pLineData);
        _save(FACTORY_NAME);
    }
    /// <summary>
    /// 获取所有流水线制品
    /// </summary>
    /// <returns></returns>
    public List<ProductLineData> GetProductLines()
    {
        // Complete lines are moved to the front in reverse order. Example: A running, B complete,
        // C complete gives [A], then [B, A], then [C, B, A]. The list is new, but the line objects
        // are shared.
        List<ProductLineData> list = new List<ProductLineData>();
        foreach (var line in _produLineList)
        {
            line.UpdateStatus();
            if (line.WorkStatus == WorkLineStatus.Complete)
            {
                list.Insert(0, line);
            }
            else
            {
                list.Add(line);
            }
        }
        return list;
    }
    /// <summary>
    /// 删除任务
    /// </summary>
    /// <param name="id">任务ID</param>
    public void RemoveProductLine(string id)
    {
        // The break right after Remove stops the foreach from going on over the changed list. An
        // unknown id changes nothing and does not save.
        foreach (var line in _produLineList)
        {
            if (line.ID == id)
            {
                _produLineList.Remove(line);
                _save(FACTORY_NAME);
                Debug.Log(line.Result + " have been removed. ID:" + line.ID);
                break;
            }
        }
    }
    /// <summary>
    /// 设置配方研发线
    /// </summary>
    /// <param name="reseLine"></param>
    public void SetReseFormula(ResearchLineData reseLine)
    {
        // Null is accepted and clears the line. The change is saved at once.
        this._reseFormulaLine = reseLine;
        this._save(FACTORY_NAME);
    }
    public void SetReseUpgrade(ResearchLineData resLine)
    {
        this._reseUpgradeLine = resLine;
        this._save(FACTORY_NAME);
    }
    /// <summary>
    /// 获取研发线数据包，如果有正在研发的配方 则返回，
    /// 如果没有正在研发的返回研发“性价比最高”的糖果的研发数据包
    /// </summary>
    /// <param name="resePackage"></param>
    public bool TryGetReseFormula(out ResearchPackage resePackage)
    {
        resePackage = null;
        // 如果已经在研发了
        if (_reseFormulaLine != null)
        {
            // A stored line has its status refreshed. Time, price and description are looked up
            // from FormulaFactory by the line's result name.
            _reseFormulaLine.UpdateStatus();
            int researchTime = GaltaZa.CommonSingleton<FormulaFactory>.GetInstance().GetFormula(_reseFormulaLine.Result).ResearchTime;
            int money = GaltaZa.CommonSingleton<FormulaFactory>.GetInstance().GetFormula(_reseFormulaLine.Result).ResearchPrice;
            string overView = GaltaZa.CommonSingleton<FormulaFactory>.GetInstance().GetFormula(_reseFormulaLine.Result).Overview;
            resePackage = new ResearchPackage(_reseFormulaLine, researchTime, overView, money);
            return true;
        }
        //否则 获取性价比最高的糖果进行研发
        else
        {
            FormulaData formula;
            if (GaltaZa.CommonSingleton<FormulaFactory>.GetInstance().TryGetFormulaLowstPrice(out formula))
            {
                string id = GenerateID();
                string candy = formula.Candy;
                Sprite icon = formula.Icon;
                // The new line is Idle with no due time and is not stored here. It only becomes
                // current if passed to SetReseFormula, and it runs once UpdateStatus gets a due
                // time.
                DateTime overTime = default(DateTime);
                WorkLineStatus workStatus = WorkLineStatus.Idle;
                WorkLineType workType = WorkLineType.ResearchLine;
                ResearchLineData reseData = new ResearchLineData(id, candy, icon, overTime, workStatus, workType);
                int researchTime = formula.ResearchTime;
                string overView = formula.Overview;
                int money = formula.ResearchPrice;
                resePackage = new ResearchPackage(reseData, researchTime, overView, money);
                return true;
            }
        }
        // Reached only when no research line is stored and FormulaFactory offers no formula.
        return false;
    }
    /// <summary>
    /// 尝试获取升级研发线
    /// 如果有正在研发的升级 则返回 如果没有返回等级最高的一个开始研发
    /// </summary>
    /// <param name="resPackage"></param>
    /// <returns></returns>
    public bool TryGetPlantLine(out ResearchPackage resPackage)
    {
        resPackage = null;
        if (_reseUpgradeLine != null)
        {
            _reseUpgradeLine.UpdateStatus();
            // Result holds a plant level as number text; int.Parse throws if it is not a number.
            int res_time = GaltaZa.CommonSingleton<PlantFactory>.GetInstance().GetPlant(int.Parse(_reseUpgradeLine.Result)).Time;
            int money = GaltaZa.CommonSingleton<PlantFactory>.GetInstance().GetPlant(int.Parse(_reseUpgradeLine.Result)).Money;
            string desc = GaltaZa.CommonSingleton<PlantFactory>.GetInstance().GetPlant(int.Parse(_reseUpgradeLine.Result)).Explain;
            resPackage = new ResearchPackage(_reseUpgradeLine, res_time, desc, money);
            return true;
        }
        else
        {
            // A new upgrade is chosen by the player's current product grade, and its ID is the
            // plant's name instead of a generated one.
            int grade = GaltaZa.CommonSingleton<PlayerFactory>.GetInstance().GetProductGrade();
            GarleVex.PlantData plant;
            if (GaltaZa.CommonSingleton<PlantFactory>.GetInstance().TryGetPlant(grade, out plant))
            {
                string id = plant.Name;
                string result = plant.Result.ToString();
                Sprite icon = plant.Icon;
                DateTime overTime = default(DateTime);
                WorkLineStatus workStatus = WorkLineStatus.Idle;
                WorkLineType workType = WorkLineType.UpgradeLine;
                ResearchLineData plantResData = new ResearchLineData(id, result, icon, overTime, workStatus, workType);
                int time = plant.Time;
                string overView = plant.Explain;
                int money = plant.Money;
                resPackage = new ResearchPackage(plantResData, time, overView, money);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 是否可以生产
    /// </summary>
    /// <returns></returns>
    public bool CanProduct()
    {
        Debug.Log("Current product line number:" + _produLineList.Count);
        int supportNum = GaltaZa.CommonSingleton<PlayerFactory>.GetInstance().GetProductLine();
        bool can = false;
        // Example: with 3 supported lines, 2 in the list gives true and 3 gives false. Completed
        // lines count until RemoveProductLine deletes them.
        if (_produLineList.Count < supportNum)
        {
            can = true;
        }
        return can;
    }

    #region private methods
    //生成ID
    private string GenerateID()
    {
        // The ID is the timestamp followed by 3 to 5 random printable ASCII characters (codes
        // 33–126). Commas are dropped because the comma separates CSV fields, so the suffix can
        // end up shorter.
        StringBuilder s = new StringBuilder(GaltaZa.MOEUtility.Time.TimeStamp);
        int length = UnityEngine.Random.Range(3, 6);
        for (int i = 0; i < length; i++)
        {
            char c = Convert.ToChar(UnityEngine.Random.Range(33, 127));
            if (c != ',') s.Append(c);
        }
        return s.ToString();
    }
    #endregion
    #endregion

}
