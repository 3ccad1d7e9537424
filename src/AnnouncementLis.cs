/*
 * Keeps an ordered list of Announcement objects with the same logged-exception wrappers as
 * AdvertisementList, plus a CurrectIndex that AnnouncementView reads as its first index to
 * display. Unlike the advertisement lookup, GetAnnounce clamps an out-of-range index to the
 * nearest end instead of returning null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnnouncementLis
{
    private List<Announcement> list;
    /// <summary>
    /// Only stored here; this class never changes it, so it stays 0 unless set from outside.
    /// </summary>
    private int currectIndex;

    public int CurrectIndex
    {
        get { return currectIndex; }
        set { currectIndex = value; }
    }

    public AnnouncementLis()
    {
        list = new List<Announcement>();
    }
    /// <summary>
    /// 添加公告消息
    /// </summary>
    /// <param name="ad"></param>
    public void AddAtBack(Announcement ad)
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
    public void AddAtFront(Announcement ad)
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
    /// Overwrites the entry at index and returns true; an index outside 0..Count-1 leaves the list
    /// unchanged and returns false.
    /// </summary>
    public bool Alert(int index, Announcement ad)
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
    /// No bounds check: List.Insert allows 0..Count, and any other index throws, which is logged,
    /// leaving the list unchanged.
    /// </summary>
    public void Insert(int index, Announcement ad)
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
    /// 根据公告删除
    /// </summary>
    /// <param name="ad"></param>
    /// <returns></returns>
    public bool Delete(Announcement ad)
    {
        bool ret = false;

        try
        {
            // Matches by reference, since Announcement does not override Equals, and removes only
            // the first occurrence.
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
    /// 获取公告消息类
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Announcement GetAnnounce(int index)
    {
        Announcement ad = null;
        try
        {
            int count = list.Count;
            // Clamps instead of failing: with 3 items, -2 reads item 0 and 9 reads item 2. On an
            // empty list the index becomes -1, the indexer throws, the error is logged and null is
            // returned.
            if (index < 0)
                index = 0;
            else if (index >= count)
                index = count - 1;
            ad = list[index];
        }
        catch (System.Exception err)
        {
            Common.Log(err.Message);
        }
        return ad;
    }
    /// <summary>
    /// 获取公告消息下标
    /// </summary>
    /// <param name="announcementId"></param>
    /// <returns></returns>
    public int GetIndex(int announcementId)
    {
        // Only the Id of this temporary Announcement is compared by GetIndex(Announcement).
        Announcement ad = new Announcement(announcementId, null, string.Empty);
        return this.GetIndex(ad);
    }
    /// <summary>
    /// 获取公告消息下标
    /// </summary>
    /// <param name="ad"></param>
    /// <returns></returns>
    public int GetIndex(Announcement ad)
    {
        int index = -1;
        // No break on a match, so the last entry with the Id is returned; -1 when none match.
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
    /// 获取公告消息个数
    /// </summary>
    /// <returns></returns>
    public int GetCount()
    {
        return list.Count;
    }
}
