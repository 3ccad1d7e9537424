using UnityEngine;
using System.Collections;

/// <summary>
/// 资源加载接口
/// </summary>
public interface IResLoader
{
    /// <summary>
    /// 为加载请求yield
    /// </summary>
    /// <returns></returns>
    IEnumerator Load();

    /// <summary>
    /// 释放
    /// </summary>
    void Dispose();

    /// <summary>
    /// 获取当前加载进度
    /// </summary>
    float LoadingProgress
    {
        // Read-only, so callers can only poll it, for example while yielding Load.
        get; 
    }
}
