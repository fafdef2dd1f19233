// 平台类型

public enum PlatformType
{
    /// <summary>
    /// Values have implicit numbers, so IOS is 0 and ANDROID 1.
    /// </summary>
    IOS,
    ANDROID,
}
