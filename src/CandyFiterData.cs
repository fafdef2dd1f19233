public class CandyFiterData : GoodsFilterData
{
    /// <summary>
    /// The status only moves forward: a setter value lower in enum order than the current one is
    /// ignored.
    /// </summary>
    public CandyStatus Status
    {
        get { return _status; }
        set
        {
            if (_status.CompareTo(value) < 0)
            {
                _status = value;
            }
        }
    }

    private CandyStatus _status;

    public CandyFiterData(string name,CandyStatus status) : base(name)
    {
        _status = status;
    }
}
