// 工作线类型

public enum WorkLineType
{
    ProductLine,
    ResearchLine,
    UpgradeLine
}

// 工作线状态
public enum WorkLineStatus
{
    /// <summary>
    /// Idle, then Running, then Complete; the upgrade screen switches on all three.
    /// </summary>
    Idle,           // 空闲
    Running,        // 进行中
    Complete,       // 完成
}
