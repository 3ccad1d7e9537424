/*
 * Keeps an ordered list of Advertisement objects and wraps each List operation so that exceptions
 * are logged through Common.Log instead of propagating. Index-based calls check bounds first and
 * report success as a bool, returning false or null for an index outside 0..Count-1. Lookups by id
 * scan the whole list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdvertisementList
{
    private List<Advertisement> list;
    private int currentIndex;

    public AdvertisementList()
    {
        list = new List<Advertisement>();
    }
    /// <summary>
    /// 添加广告
    /// </summary>
    /// <param name="ad"></param>
    public void AddAtBack(Advertisement ad)
    {
        try
        {
            list.Add(ad);
        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
    }
    /// <summary>
    /// Places ad at index 0 through Insert, shifting every existing entry back by one.
    /// </summary>
    public void AddAtFront(Advertisement ad)
    {
        try
        {
            this.Insert(0, ad);
        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
    }
    /// <summary>
    /// Replaces the entry at index with ad; an index outside 0..Count-1, such as 3 on a 3-item
    /// list, leaves the list unchanged and returns false.
    /// </summary>
    public bool Alert(int index, Advertisement ad)
    {
        bool ret = false;
        try
        {

            int count = list.Count;
            if (index < 0 || index >= count)
            {
                return ret;
            }
            list[index] = ad;
            ret = true;
        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
        return ret;
    }
    /// <summary>
    /// Unlike Alert and Delete there is no bounds check here: List.Insert accepts 0..Count and
    /// throws otherwise, and that exception is logged with nothing inserted.
    /// </summary>
    public void Insert(int index, Advertisement ad)
    {
        try
        {
            list.Insert(index, ad);
        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
    }
    public bool Delete(int index)
    {
        bool ret = false;

        try
        {
            int count = list.Count;

            if (index < 0 || index >= count)
            {
                return ret;
            }
            list.RemoveAt(index);

            ret = true;
        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
        return ret;
    }
    /// <summary>
    /// 根据广告删除
    /// </summary>
    /// <param name="ad"></param>
    /// <returns></returns>
    public bool Delete(Advertisement ad)
    {
        bool ret = false;

        try
        {
            // List.Remove uses default equality and Advertisement does not override Equals, so
            // this removes only the first entry that is the same object, not one with an equal Id.
            if (list.Remove(ad))
            {
                ret = true;
            }
        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
        return ret;
    }
    /// <summary>
    /// 删除所有广告消息
    /// </summary>
    /// <returns></returns>
    public bool Clear()
    {
        bool ret = false;
        try
        {
            list.Clear();
            ret = true;
        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
        return ret;
    }
    /// <summary>
    /// 获取广告消息类
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Advertisement GetAD(int index)
    {
        Advertisement ad = null;
        try
        {
            int count = list.Count;
            // An out-of-range index returns null instead of throwing, so callers must check the
            // result for null.
            if (index < 0 || index >= count)
            {
                return ad;
            }
            ad = list[index];
        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
        return ad;
    }
    /// <summary>
    /// 获取广告消息下标
    /// </summary>
    /// <param name="advertisementId"></param>
    /// <returns></returns>
    public int GetIndex(int advertisementId)
    {
        // Wraps the id in a temporary Advertisement so the id search can reuse
        // GetIndex(Advertisement); only its Id is read.
        Advertisement ad = new Advertisement(advertisementId, null, string.Empty);
        return this.GetIndex(ad);
    }
    /// <summary>
    /// 获取广告消息下标
    /// </summary>
    /// <param name="ad"></param>
    /// <returns></returns>
    public int GetIndex(Advertisement ad)
    {
        int index = -1;
        // The loop does not stop at a match, so when several entries share an Id the last one's
        // index wins, and -1 means none matched. For Ids [4,7,4] and id 4 the result is 2.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Id == ad.Id)
            {
                index = i;
            }
        }
        return index;
    }
    /// <summary>
    /// 获取广告消息个数
    /// </summary>
    /// <returns></returns>
    public int GetCount()
    {
        return list.Count;
    }
}
