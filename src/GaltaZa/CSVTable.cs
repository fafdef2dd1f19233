using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace GaltaZa
{
    /// <summary>
    /// A CSV table in memory: the first row holds the column names, the first column each row's
    /// ID. Cells are split on plain commas with no quoting, so no cell may hold a comma.
    /// </summary>
    public class CSVTable : IFileData, IEnumerable<CSVDataObject>
    {
        private const char SEPARATOR = ',';
        private const char LINE_END = '\n';
        private const char BOM = '\uFEFF';

        /// <summary>
        /// 表名，也是文件名
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Column names in file order, the ID column first.
        /// </summary>
        public List<string> AtrributeKeys { get; private set; }

        private Dictionary<string, CSVDataObject> _dataDic;
        // Rows keep the order they were first added in.
        private List<string> _idList;

        public CSVTable(string tableName, string[] atrributeKeys)
        {
            this.Name = tableName;
            this.AtrributeKeys = atrributeKeys == null ? new List<string>() : new List<string>(atrributeKeys);
            this._dataDic = new Dictionary<string, CSVDataObject>();
            this._idList = new List<string>();
        }

        /// <summary>
        /// The row with this ID, or null. Setting replaces a row of the same ID in its place;
        /// setting null removes it.
        /// </summary>
        public CSVDataObject this[string id]
        {
            get
            {
                CSVDataObject dataObject;
                _dataDic.TryGetValue(id, out dataObject);
                return dataObject;
            }
            set
            {
                if (value == null)
                {
                    if (_dataDic.Remove(id)) _idList.Remove(id);
                    return;
                }
                if (!_dataDic.ContainsKey(id)) _idList.Add(id);
                _dataDic[id] = value;
            }
        }

        /// <summary>
        /// The table as CSV text, one line per row, ending with a line break. A cell a row does not
        /// have is left empty.
        /// </summary>
        public string GetContent()
        {
            StringBuilder content = new StringBuilder();
            content.Append(string.Join(SEPARATOR.ToString(), AtrributeKeys)).Append(LINE_END);
            foreach (string id in _idList)
            {
                CSVDataObject dataObject = _dataDic[id];
                content.Append(dataObject.ID);
                for (int i = 1; i < AtrributeKeys.Count; i++)
                {
                    content.Append(SEPARATOR).Append(dataObject[AtrributeKeys[i]]);
                }
                content.Append(LINE_END);
            }
            return content.ToString();
        }

        /// <summary>
        /// Reads CSV text written by GetContent or by hand. Blank lines and rows with an empty ID
        /// are skipped; a short row reads its missing cells as empty. Null when there is no header
        /// row.
        /// </summary>
        public static CSVTable Parse(string tableName, string content)
        {
            if (content == null)
            {
                return null;
            }
            CSVTable table = null;
            string[] lines = content.TrimStart(BOM).Split(LINE_END);
            foreach (string rawLine in lines)
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split(SEPARATOR);
                if (table == null)
                {
                    table = new CSVTable(tableName, cells);
                    continue;
                }
                string id = cells[0];
                if (id.Length == 0)
                {
                    continue;
                }
                string[] keys = table.AtrributeKeys.ToArray();
                Dictionary<string, string> datas = new Dictionary<string, string>();
                for (int i = 0; i < keys.Length; i++)
                {
                    datas[keys[i]] = i < cells.Length ? cells[i] : string.Empty;
                }
                table[id] = new CSVDataObject(id, datas, keys);
            }
            return table;
        }

        /// <summary>
        /// Compares a saved table with this version's preset by its fields: the saved rows and
        /// values are kept, a column only the preset has takes the preset row's value (empty for a
        /// row the preset lacks), and rows only in the preset are added. No saved copy: the preset.
        /// </summary>
        public static CSVTable Merge(CSVTable presetTable, CSVTable persistentTable)
        {
            if (persistentTable == null || presetTable == null)
            {
                return persistentTable == null ? presetTable : persistentTable;
            }
            List<string> keyList = new List<string>(presetTable.AtrributeKeys);
            foreach (string key in persistentTable.AtrributeKeys)
            {
                if (!keyList.Contains(key)) keyList.Add(key);
            }
            string[] keys = keyList.ToArray();
            CSVTable table = new CSVTable(persistentTable.Name, keys);
            foreach (CSVDataObject savedObject in persistentTable)
            {
                CSVDataObject presetObject = presetTable[savedObject.ID];
                Dictionary<string, string> datas = new Dictionary<string, string>();
                foreach (string key in keys)
                {
                    string value = persistentTable.AtrributeKeys.Contains(key) ? savedObject[key]
                        : presetObject != null ? presetObject[key] : string.Empty;
                    datas[key] = value;
                }
                table[savedObject.ID] = new CSVDataObject(savedObject.ID, datas, keys);
            }
            foreach (CSVDataObject presetObject in presetTable)
            {
                if (table[presetObject.ID] == null)
                {
                    Dictionary<string, string> datas = new Dictionary<string, string>();
                    foreach (string key in keys)
                    {
                        datas[key] = presetTable.AtrributeKeys.Contains(key) ? presetObject[key] : string.Empty;
                    }
                    table[presetObject.ID] = new CSVDataObject(presetObject.ID, datas, keys);
                }
            }
            return table;
        }

        public IEnumerator<CSVDataObject> GetEnumerator()
        {
            // A copy, so a row set while enumerating does not break the loop.
            List<CSVDataObject> rows = new List<CSVDataObject>();
            foreach (string id in _idList)
            {
                rows.Add(_dataDic[id]);
            }
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
