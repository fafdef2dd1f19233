//管理研发开始
public class ResearchPackage
{
    public int TotalTime { get; private set; }
    public string Overview { get; private set; }
    public int Price { get; private set; }
    public ResearchLineData Data { get; private set; }
    /// <summary>
    /// Bundles a research line with its duration, summary text and price; the values are fixed once
    /// constructed.
    /// </summary>
    public ResearchPackage(ResearchLineData data,int totalTime, string overview, int price)
    {
        Data = data;
        TotalTime = totalTime;
        Overview = overview;
        Price = price;
    }
}
//管理研发结束
