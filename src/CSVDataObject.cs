using System.Collections.Generic;

/// <summary>
/// One row of a CSV table: its ID (the first column) and its cells by column name.
/// </summary>
public class CSVDataObject
{
    /// <summary>
    /// 行ID，即第一列的值
    /// </summary>
    public string ID { get; private set; }

    private Dictionary<string, string> _datas;
    /// <summary>
    /// The table's column names, the ID column first.
    /// </summary>
    private string[] _atrributeKeys;

    /// <summary>
    /// datas need not hold the ID column: the first key names it and reads ID.
    /// </summary>
    public CSVDataObject(string id, Dictionary<string, string> datas, string[] atrributeKeys)
    {
        this.ID = id;
        this._datas = datas;
        this._atrributeKeys = atrributeKeys;
    }

    /// <summary>
    /// The cell of a column; null for a column the row does not have, so parsing it throws.
    /// </summary>
    public string this[string key]
    {
        get
        {
            string value;
            if (_datas != null && _datas.TryGetValue(key, out value))
            {
                return value;
            }
            if (_atrributeKeys != null && _atrributeKeys.Length > 0 && _atrributeKeys[0] == key)
            {
                return ID;
            }
            return null;
        }
    }
}
