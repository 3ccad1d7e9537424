/// <summary>
/// 菜单常量
/// </summary>
public class MenuConstant
{
    public MenuConstant() { }

    /// <summary>
    /// These names are static fields, not const, so any code may reassign them.
    /// </summary>
    public static string PLAYER_PREFS = "PLAYER_PREFS";
    public static string ALLOW_INVITED = "ALLOW_INVITED";
    public static string ALLOW_CHAT_IN_SECRET = "ALLOW_CHAT_IN_SECRET";
}
