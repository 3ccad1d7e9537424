using UnityEngine;

/// <summary>
/// 滚动条信息
/// </summary>
public struct ScrollMsgStruct
{
    public string Msg;
    /// <summary>
    /// Type is a byte, so it holds 0 to 255.
    /// </summary>
    public byte Type;
}
