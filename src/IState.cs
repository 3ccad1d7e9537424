using UnityEngine;

/// <summary>
/// 状态mashine接口
/// </summary>
public interface IState
{
    /// <summary>
    /// 当状态进入时调用
    /// </summary>
    void show();
    /// <summary>
    /// 当状态退出时调用
    /// </summary>
    void closed();
}
