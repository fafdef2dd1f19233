using System.IO;
using System.Text;
using UnityEngine;

namespace GaltaZa
{
    /// <summary>
    /// Loads and saves the game's CSV tables. A table comes in two copies: the preset one shipped
    /// in Resources/Data, and the saved one in the save folder that SaveCSV writes. Loading is
    /// immediate: the callback runs before LoadCSV returns.
    /// </summary>
    public class CSVManager : ModuleSingleton<CSVManager>
    {
        private const string PRESET_PATH = "Data/";
        private const string CSV_EXTENSION = ".csv";

        /// <summary>
        /// Hands over one table: the saved one when it exists and can be read, else the preset one.
        /// A first game always takes the preset. Error, with no table, when neither can be read.
        /// </summary>
        public void LoadCSV(string table, GamePlayMode mode, CSVLoadCallBack callBack)
        {
            CSVTable csvTable = null;
            if (mode != GamePlayMode.FirstGame)
            {
                csvTable = LoadPersistentTable(table);
            }
            if (csvTable == null)
            {
                csvTable = LoadPresetTable(table);
            }
            DataStatus status = csvTable != null ? DataStatus.Complete : DataStatus.Error;
            if (callBack != null)
            {
                callBack(status, table, csvTable);
            }
        }

        /// <summary>
        /// Hands over both copies so the caller can merge them: the preset table, and the saved
        /// table or null when there is none (always null on a first game). Error when neither can
        /// be read.
        /// </summary>
        public void LoadCSV(string table, GamePlayMode mode, CSVLoadAllCallBack callBack)
        {
            CSVTable presetTable = LoadPresetTable(table);
            CSVTable persistentTable = null;
            if (mode != GamePlayMode.FirstGame)
            {
                persistentTable = LoadPersistentTable(table);
            }
            DataStatus status = (presetTable != null || persistentTable != null) ? DataStatus.Complete : DataStatus.Error;
            if (callBack != null)
            {
                callBack(status, table, presetTable, persistentTable);
            }
        }

        /// <summary>
        /// Writes the table as the saved copy, UTF-8, replacing the previous one.
        /// </summary>
        public void SaveCSV(CSVTable table)
        {
            if (table == null)
            {
                return;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(GetPersistentPath(table.Name), table.GetContent(), new UTF8Encoding(false));
        }

        private CSVTable LoadPresetTable(string table)
        {
            TextAsset asset = Resources.Load<TextAsset>(PRESET_PATH + table);
            if (asset == null)
            {
                Debug.LogError(PRESET_PATH + table + " not be found in Resources.");
                return null;
            }
            return CSVTable.Parse(table, asset.text);
        }

        private CSVTable LoadPersistentTable(string table)
        {
            string path = GetPersistentPath(table);
            if (!File.Exists(path))
            {
                return null;
            }
            return CSVTable.Parse(table, File.ReadAllText(path, Encoding.UTF8));
        }

        private string GetPersistentPath(string table)
        {
            return Path.Combine(Application.persistentDataPath, table + CSV_EXTENSION);
        }
    }
}
