public enum MsgDialogType
{
    /// <summary>
    /// Infomation is 0 and is the default.
    /// </summary>
    Infomation,
    Question,
    Alert,
    JinBiBuZu, //金币不足，不够下注
    Prize,  //钻石礼券
    MatchTip,//报名提示
}
