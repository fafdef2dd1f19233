/*
 * Loads plant levels from a CSV table into a dictionary keyed by the integer Result column. It
 * serves lookups by that number, including the next level up and each level's line count. Data
 * only comes in through UpdateData or DeserializeData; nothing is written back.
 */
using System.Collections.Generic;
using UnityEngine;
using GaltaZa;
using GarleVex;

public class PlantFactory : CommonSingleton<PlantFactory>
                            , IDeserialize, IDataUpdate
{
    //磁盘存放的工厂名称
    public const string FACTORY_NAME = "PlantData";
    private const string ASSESTBUNDLE_PATH = "plant.moea/";

    //CSV的名称
    private const string NAME = "Name";
    private const string RESULT = "Result";
    private const string MONEY = "Money";
    private const string TIME = "Time";
    private const string EXPLAIN = "Explain";
    private const string LINECOUNT = "LineCount";

    private Dictionary<int, PlantData> _plantDic;

    private PlantFactory()
    {
        _plantDic = new Dictionary<int, PlantData>();
    }

    public void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null)
    {
        DeserializeData(status, CSVTable.Merge(updataData as CSVTable, persistentData as CSVTable));
    }

    /// <summary>
    ///     反序列化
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

            // Every numeric column goes through int.Parse, so a missing or non-numeric value
            // throws and stops the rest of the load; the icon passed to PlantData is null.
            foreach (CSVDataObject csvObject in csv)
            {
            	Sprite icon = null;
                string name = csvObject[NAME];
                int result = int.Parse(csvObject[RESULT]);
                int money = int.Parse(csvObject[MONEY]);
                int time = int.Parse(csvObject[TIME]);
                string explain = csvObject[EXPLAIN];
                int lineCount = int.Parse(csvObject[LINECOUNT]);
                PlantData plantData = new PlantData(name,result,money,icon,time,explain,lineCount);
                // Plants are keyed by Result, not by Name; a repeated Result makes Dictionary.Add
                // throw.
                _plantDic.Add(result, plantData);
            }
        }
    }

    /// <summary>
    /// 获取该种植物图标U
    /// </summary>
    public Sprite GetIconU(int result)
    {
        // Works only when GetPlant finds the plant; for an unknown result GetPlant logs a message
        // and returns null.
        return GetPlant(result).Icon;
    }

    /// <summary>
    /// 获取植物
    /// </summary>
    public PlantData GetPlant(int result)
    {
        PlantData data = null;
        if (_plantDic.ContainsKey(result))
        {
            data = _plantDic[result];
        }
        else
        {
            Debug.Log("Not found this plant"+result);
        }

        return data;
    }

    /// <summary>
    /// 获取下一个等级的植物
    /// </summary>
    public bool TryGetPlant(int currLevel,out PlantData plant)
    {
        plant = null;
        // Looks one key above currLevel, so currLevel 3 reads plant 4; it returns false, with
        // plant left null, when that key is absent.
        if (_plantDic.ContainsKey(currLevel+1))
        {
            plant = _plantDic[currLevel+1];
        }
        else
        {
            return false;
        }

        return true;
    }

    public int GetGradeMax(int result)
    {
        // Returns result itself when a plant with that key exists and 0 otherwise; for example,
        // with keys 1 to 5, result 3 gives 3 and result 9 gives 0.
        int gradeMax = 0;
        foreach (KeyValuePair<int,PlantData> plant in _plantDic)
        {
            if (plant.Key == result)
            {
                gradeMax = plant.Key;
                break;
            }
        }

        return gradeMax;
    }

    /// <summary>
    /// 获取行数
    /// </summary>
    public int GetLineCount(int grade)
    {
        // Indexes the dictionary directly, so an unloaded grade throws KeyNotFoundException
        // instead of logging.
        return _plantDic[grade].LineCount;
    }
}
