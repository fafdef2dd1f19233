/// <summary>
/// Languages the game can show; SaveData stores the value as an int, so the order must be kept.
/// </summary>
public enum LanguageType
{
    ZH,     //中文
    EN,     //英语
    JA,     //日本语
    FR,     //法文
    KO,     //韩语
    DE,     //德语
}
