/*
 * Awake initialises AdsManager, attaches a CSVManager and an AudioController to this object, fills
 * a map from table names to factory singletons and opens two views. Start then picks a load path,
 * and each registered table name goes to CSVManager.LoadCSV with a callback that routes the loaded
 * CSVTable back to the factory stored under that name. Preset loads go to DeserializeData, while
 * version-update loads go to UpdateData and are then written back through Save. The map must be
 * filled before any load, and Awake running before Start ensures that.
 */
using System;
using System.Collections.Generic;
using GaltaZa;
using UnityEngine;

public class GameManager : ModuleSingleton<GameManager>
{
    #region private data--------------------------------------------------------------------------------------------------------

    private const string CSV_EXTENSION = ".csv";
    private const string PERSONDATA_NAME = "PersonData";

    private CSVManager _CSVManager;
    private AudioController _audioManager;
    /// <summary>
    /// Table name to factory. It stays null until RegisterDeserializeTable runs, so any load or
    /// save before then throws on access.
    /// </summary>
    private Dictionary<string, IDeserialize> _factoryDic = null;

    #endregion

    #region register------------------------------------------------------------------------------------------------------------------

    /// <summary>
    /// Uses Dictionary.Add, so a second call throws ArgumentException on the first duplicate name.
    /// The keys also serve as the table names passed to LoadCSV and as the lookup keys in the load
    /// callbacks.
    /// </summary>
    public void RegisterDeserializeTable()
    {
        if (_factoryDic == null)
        {
            _factoryDic = new Dictionary<string, IDeserialize>();
        }
        #region return
        _factoryDic.Add("PlayerData", CommonSingleton<PlayerFactory>.GetInstance());
        _factoryDic.Add("WarehouseData", CommonSingleton<WarehouseFactory>.GetInstance());
        _factoryDic.Add("RawMaterialsData", CommonSingleton<RawMaterialsFactory>.GetInstance());
        _factoryDic.Add("AdditiveData", CommonSingleton<AdditiveFactory>.GetInstance());
        _factoryDic.Add("MagmaData", CommonSingleton<MagmaFactory>.GetInstance());
        _factoryDic.Add("FormulaData", CommonSingleton<FormulaFactory>.GetInstance());
        _factoryDic.Add("CandyData", CommonSingleton<CandyFactory>.GetInstance());
        _factoryDic.Add("WorkLineData", CommonSingleton<WrokLineFactory>.GetInstance());
        _factoryDic.Add("GoodsFilterData", CommonSingleton<GoodsFilterFactory>.GetInstance());
        _factoryDic.Add("PlantData", CommonSingleton<PlantFactory>.GetInstance());
        _factoryDic.Add("SuitData", CommonSingleton<SuitFactory>.GetInstance());
        _factoryDic.Add("SellData", CommonSingleton<SellFactory>.GetInstance());
        #endregion
    }
    #endregion

    #region loop-----------------------------------------------------------------------------------------------------------------

    private void Awake()
    {
        AdsManager.Instance.Init();
        _CSVManager = gameObject.AddComponent<CSVManager>();
        _audioManager = gameObject.AddComponent<AudioController>();
        this.RegisterDeserializeTable();
        ViewController.OpenView(ViewType.View_Attribute, null);
        ViewController.OpenView(ViewType.View_MainMap, null);
    }

    void Start()
    {
        InitAllDatas();
    }

    #endregion

    #region operate--------------------------------------------------------------------------------------------------------------

    private void Save()
    {
        // Walks every factory and saves only those implementing ISerializable; Save(string)
        // repeats that check for each name.
        foreach (var item in _factoryDic)
        {
            if (item.Value is ISerializable)
            {
                this.Save(item.Key);
            }
        }
    }
    #endregion

    #region load data-------------------------------------------------------------------------------------

    /// <summary>
    /// 加载数据
    /// </summary>
    private void InitAllDatas()
    {
        // The first-game check wins over the version check, so a first launch never takes the
        // update path, and only that branch opens the guide view.
        if (CheckCodeManager.IsFirstGame())
        {
            FirstGameLoadData();
            ViewController.OpenView(ViewType.View_Main_Guide, null);
        }
        else if (CheckCodeManager.IsVersionUpdata())
        {
            UpdateGameLoadData();
        }
        else
        {
            NormalGameLoadData();
        }
    }

    /// <summary>
    /// 是第一次游玩
    /// </summary>
    private void FirstGameLoadData()
    {
        Debug.Log("Is First Game!");
        this.LoadAllTable(GamePlayMode.FirstGame);
    }

    /// <summary>
    /// 加载大部分的数据
    /// </summary>
    private void NormalGameLoadData()
    {
        Debug.Log("Is Normal Game!");
        this.LoadAllTable(GamePlayMode.NormalGame);
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    private void UpdateGameLoadData()
    {
        Debug.Log("Is Update Game!");
        this.LoadAllTableAllMode();
    }
    #endregion

    #region data operate------------------------------------------------------------------------------

    #region load

    /// <summary>
    /// 加载工厂表集合
    /// </summary>
    public void LoadAllTable(GamePlayMode mode)
    {
        // An empty map only logs a warning; the loop then does nothing and no callback fires.
        if (_factoryDic.Keys.Count == 0)
        {
            Debug.LogWarning("Table Collections not exist keys!");
        }
        foreach (var item in _factoryDic.Keys)
        {
            // Each table gets its own LoadCSV call. The callback receives the name, so the name
            // must be a key here or the indexer throws KeyNotFoundException.
            this._CSVManager.LoadCSV(item, mode, InitPresetFileData);
        }
    }

    /// <summary>
    /// 加载工厂表集合
    /// </summary>
    public void LoadAllTableAllMode()
    {
        if (_factoryDic.Keys.Count == 0)
        {
            Debug.LogWarning("Table Collections not exist keys!");
        }
        foreach (var item in _factoryDic.Keys)
        {
            // Unlike LoadAllTable, the mode is fixed to UpdateGame and the callback receives both
            // the update table and the persistent table.
            this._CSVManager.LoadCSV(item, GamePlayMode.UpdateGame, InitVersionUpdateData);
        }
    }

    /// <summary>
    /// 初始化预设数据，读取原始csv配置文件，反序列化这个数据，然后存进对应工厂
    /// </summary>
    /// <param name="status"></param>
    /// <param name="tableName"></param>
    /// <param name="csvTable"></param>
    public void InitPresetFileData(DataStatus status, string tableName, CSVTable csvTable)
    {
        Debug.Log(tableName + " load status: " + status);
        // The status is passed through unchanged; this method does not check it before
        // deserializing.
        this._factoryDic[tableName].DeserializeData(status, csvTable);
    }

    /// <summary>
    /// 版本更新初始化数据，读取配置文件并且反序列化出来之后，对比本地持久化表和该版本预设表的字段数据
    /// </summary>
    /// <param name="status"></param>
    /// <param name="tableName"></param>
    /// <param name="updateTable"></param>
    /// <param name="persistentTable"></param>
    public void InitVersionUpdateData(DataStatus status, string tableName, CSVTable updateTable, CSVTable persistentTable)
    {
        Debug.Log(tableName + " load status: " + status);

        // Each registered factory merges the two tables (CSVTable.Merge); the merged table is saved
        // so the next normal launch loads it.
        IDataUpdate dataFactory = this._factoryDic[tableName] as IDataUpdate;
        // Factories that do not implement IDataUpdate give null from the as-cast and are neither
        // updated nor saved here.
        if (dataFactory != null)
        {
            dataFactory.UpdateData(status, updateTable, persistentTable);
            // Saving by name runs the ISerializable check again, so an IDataUpdate factory that is
            // not ISerializable is updated but not written.
            this.Save(tableName);
        }
    }

    #endregion

    #region save

    public void Save(string name)
    {
        // For an unregistered name, the indexer in this is-check throws KeyNotFoundException.
        if (this._factoryDic[name] is ISerializable)
        {
            var serializableFactory = this._factoryDic[name] as ISerializable;
            this.Save(serializableFactory);
        }
    }

    public void Save(ISerializable collection)
    {
        // If SerializeData returns null or something other than a CSVTable, the method returns
        // without saving.
        CSVTable csvTable = collection.SerializeData() as CSVTable;
        if (csvTable == null)
        {
            return;
        }
        CSVManager.GetInstance().SaveCSV(csvTable);
    }
    #endregion


    #endregion

    /// <summary>
    /// Defaults to TimeSpan.Zero, which makes RealCurTime equal to DateTime.Now.
    /// </summary>
    public TimeSpan curTimeCorrectValue;

    public DateTime LastExitTime;

    public DateTime RealCurTime
    {
        get
        {
            // With a 90-second offset, RealCurTime reads 90 seconds behind DateTime.Now; a
            // negative offset moves it ahead.
            return DateTime.Now.Subtract(curTimeCorrectValue);
        }
    }
}
