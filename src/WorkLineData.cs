/*
 * Data records for work in progress. The abstract base holds ID, result name, icon, due time,
 * status and line type. ProductLineData adds quantity, product kind and total time for production
 * runs, and ResearchLineData adds nothing for research and upgrade lines. Status changes only
 * through UpdateStatus, which compares the due time with MOEUtility's current time, so readers
 * refresh a line before checking WorkStatus.
 */
using UnityEngine;
using System;
/// <summary>
/// 任务流的数据包基类
/// </summary>
public abstract class Base_WorkLineData
{
    /// <summary>
    /// ID（唯一标识符）
    /// </summary>
    public string ID { get; private set; }
    /// <summary>
    /// 结果：（可以是 糖果、单独糖果配方、加速配方、添加物）的名字
    /// </summary>
    public string Result { get; private set; }
    /// <summary>
    /// 图标
    /// </summary>
    public Sprite Icon { get; private set; }
    /// <summary>
    /// 超时时间
    /// </summary>
    public DateTime OverTime { get; private set; }
    /// <summary>
    /// 产品状态
    /// </summary>
    public WorkLineStatus WorkStatus { get; private set; }
    /// <summary>
    /// 工作流类型
    /// </summary>
    public WorkLineType WorkType { get; private set; }

    /// <summary>
    /// Fields are stored as given. A default OverTime marks a line that has not been started, such
    /// as an Idle research line.
    /// </summary>
    public Base_WorkLineData(string id, string result, Sprite icon, DateTime overTime, WorkLineStatus status, WorkLineType type)
    {
        this.ID = id;
        this.Result = result;
        this.Icon = icon;
        this.OverTime = overTime;
        this.WorkStatus = status;
        this.WorkType = type;
    }

    /// <summary>
    /// “二维状态机”思想
    /// 1.动态过渡：核心思想，无人操作时，根据系统时间差 更新产品的状态（Idle、Running、Complete）
    /// 2.瞬时过渡：当产品被生产或加入到生产队列时，被生产产品状态更新为开始生产（Running）状态，相应的，生产队列最前面一个状态被更新为Complete
    /// </summary>
    /// <param name="overTime">任务完成时间</param>
    public void UpdateStatus(System.DateTime overTime = default)
    {
        //瞬时过渡
        if (overTime != default)
        {
            // Passing a due time starts or restarts the line, setting it to Running even if it was
            // Complete.
            OverTime = overTime;
            WorkStatus = WorkLineStatus.Running;
        }
        //动态过渡
        if (GaltaZa.MOEUtility.Time.NowTime >= OverTime)
        {
            // A default OverTime is always earlier than now, so this guard keeps unstarted lines
            // from being marked Complete. Example: a Running line due at 12:00 and checked at
            // 12:01 becomes Complete and stays so until a new due time is passed.
            if (OverTime != default)
            {
                WorkStatus = WorkLineStatus.Complete;
            }
        }
    }
}

/// <summary>
/// 加工（正常生产）线数据
/// </summary>
public class ProductLineData : Base_WorkLineData
{
    /// <summary>
    /// 糖果数量
    /// </summary>
    public int Quantity { get; private set; }
    /// <summary>
    /// 产线产品类型
    /// </summary>
    public ProductType ProduType { get; private set; }
    /// <summary>
    /// 生产一次的总时间
    /// </summary>
    public int TotalTime { get; private set; }

    /// <summary>
    /// The shared fields go to the base constructor; quantity, product kind and total time are
    /// stored here as given.
    /// </summary>
    public ProductLineData(string id, string result, Sprite icon, int quantity, ProductType productType, int totalTime, DateTime overTime, WorkLineStatus status, WorkLineType type)
        : base(id, result, icon, overTime, status, type)
    {
        this.Quantity = quantity;
        this.ProduType = productType;
        this.TotalTime = totalTime;
    }
}

/// <summary>
/// 升级、研发任务流的数据包
/// </summary>
public class ResearchLineData : Base_WorkLineData
{
    public ResearchLineData(string id, string result, Sprite icon, DateTime overTime, WorkLineStatus status, WorkLineType type)
        : base(id, result, icon, overTime, status, type)
    {
    }
}
