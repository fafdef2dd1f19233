// 配料糖的类型

public enum CandyMaterialsType
{
    /// <summary>
    /// None comes first, so a default value reads as no material type.
    /// </summary>
    None,      // 无，用于初始化
    Sweet,      // 甜
    Dairy,      // 奶
    Colloid,    // 胶
    Fruits,     // 果
    Nut,        // 坚果
    Chemical,   // 化学
}

/// <summary>
/// Sale phases, covering live selling through settlement.
/// </summary>
public enum SellStatus
{
    RealTimeSell,       //实时售卖
    OffLineSell,        //离线售卖
    GoodsSetting,       //商品配置
    SellAccount,        //售卖结算
}

public enum ProductType
{
    None,          // 无，用于初始化
    Research,      // 走研究线步骤制作
    Product,       // 走生产线步骤制作
}

/// <summary>
/// Three states of an item being made.
/// </summary>
public enum CreateStatus  // 制作中的三种状态
{
    Create,    //制作中
    Wait,      //等待中
    Quit,      //放弃
}

public enum MachineStatus
{
    CompleteStep1,  //机器步骤1完成
    CompleteStep2,  //机器步骤2完成
    /// <summary>
    /// Step 3 ends with either a product or a failure; the two values tell the outcomes apart.
    /// </summary>
    CompleteStep3_Product,  //机器步骤3完成
    CompleteStep3_Failure,  //机器步骤3完成
}

public enum GoodsType
{
    Candy,        //糖果类商品
    RawMaterials, //原材料商品
    Additive      //添加剂
}

/// <summary>
/// Order runs from least to most progress, so it must be kept.
/// </summary>
public enum CandyStatus
{
    Unknown,   //未解锁
    Known,     //未升级但已解锁
    Ownership, //已制作
}

public enum MaterialsStatus
{
    Lock,       //锁住           
    Unlock,     //解锁
}

public enum SuitStatus
{
    Lock,       //锁住           
    Unlock,     //解锁
    Ownership, Commodity = Lock,
}
