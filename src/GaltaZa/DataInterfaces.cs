/*
 * Shared contracts for loading CSV tables and for data objects that load, save, notify and reset.
 * Loaders report through the callback delegates with a DataStatus, a table name and the table or
 * tables read. Data objects take raw content as IFileData when updated or deserialized, and hand
 * it back from SerializeData.
 */
namespace GaltaZa
{
    public delegate void CSVLoadAllCallBack(DataStatus status, string tableName, CSVTable updateTable, CSVTable persistentTable);

    public delegate void CSVLoadCallBack(DataStatus status, string tableName, CSVTable table);

    public delegate void CSVLoadMessage(bool loadResult, string content);

    public delegate void NotifyCallBack(object sender, object parameter);

    public enum DataStatus
    {
        Loding,
        Complete,
        Error,
    }

    public enum GamePlayMode
    {
        FirstGame,
        NormalGame,
        UpdateGame,
    }

    public enum TableStatus
    {
        UnModify,
        Modified,
    }

    public interface IFileData
    {
        string GetContent();
    }

    public interface IDataUpdate
    {
        /// <summary>
        /// Both data arguments default to null, so an implementation must handle being called with
        /// the status alone.
        /// </summary>
        void UpdateData(DataStatus status, IFileData updataData = null, IFileData persistentData = null);
    }

    public interface IDeserialize
    {
        void DeserializeData(DataStatus status, IFileData data = null);
    }

    public interface ISerializable
    {
        string[] atrributeKeys { get; set; }

        IFileData SerializeData();
    }

    public interface INotify
    {
        void RegisterAllNotify();

        void RemoveAllNotify(object sender, object parameter);
    }

    public interface IReset
    {
        void ResetStatus();
    }
}
