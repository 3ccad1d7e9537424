/// <summary>
/// 消息的返回结果
/// </summary>
public enum IOSDialogResult 
{
    /// <summary>
    /// YES is 0 and is the default.
    /// </summary>
    YES,    //ok
    NO,     //cancel
    RATED,
    REMIND,
    DECLINED,
}
