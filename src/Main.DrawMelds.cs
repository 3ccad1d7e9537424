/*
 * Lays meld tiles on the 3D table for each of the four seats (左边, 对面, 右边, 当前) after a chi, a
 * concealed kong, an added kong or a kong built from a given value list; it also lays out the
 * winning-hand display, moves a winning tile, and repositions opponents' hand tiles. Every meld
 * routine keeps a running row length per seat (LeftLanPaiLength, DmLanPaiLength,
 * RightLanPaiLength, MyLanPaiLength) that advances by 2 per tile, so the next meld starts where
 * the previous one ended. These counters and the name-keyed meld dictionaries are state shared
 * across all calls. The opponent branches destroy tile objects from the end of that seat's hand
 * list, while the 当前 branches edit the value list MyListMajiang and re-sort it. New meld objects
 * are created inactive and passed together to the HandLanPai coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public partial class Main : GameParent
{
    /// <summary>
    /// 吃牌后绘制相应的牌
    /// </summary>
    /// <param name="mj1"> 相关的牌 </param>
    /// <param name="mj2"> 相关的牌 </param>
    /// <param name="playDirection"> 位置 </param>
    /// <returns></returns>
    private IEnumerator DrawChiPaiMjs(MaJiang mj1, MaJiang mj2, DeskDircetion playDirection)
    {
        // Runs as a coroutine. The list is built as [discarded tile, mj2, mj1], and each loop
        // walks it from index 2 down to 0. So mj1 is laid first, then mj2, then the taken discard
        // at index 0, which is turned sideways and set apart from the other two.
        List<MaJiang> mjList = new List<MaJiang>();
        List<GameObject> mjObjList = new List<GameObject>();
        // The discard object and its value are both captured before the 0.7614 s wait below. A
        // change to LastPlayerOutMjName or LastPlayerOutMj during the pause therefore does not
        // change which tile is melded and dimmed.
        GameObject lastOutMj = GameObject.Find(this.LastPlayerOutMjName);

        mjList.Add(this.LastPlayerOutMj);
        yield return new WaitForSeconds(0.7614f);
        mjList.Add(mj2);
        mjList.Add(mj1);
        switch (playDirection)
        {
            case DeskDircetion.左边:
                // Worked example for this seat, with LeftLanPaiLength starting at L: mj1 goes to z
                // = -17 + L + 2 and mj2 to z = -17 + L + 4. The discard goes to z = -17 + L +
                // 6.38, at x = -26.43 instead of -26.13. After the loop, a further 0.38 leaves the
                // length at L + 6.76 for the next meld.
                this.MyRotation.eulerAngles = new Vector3(0, 90, 180);
                for (int i = 2; i >= 0; i--)
                {
                    Vector3 pos = new Vector3(-26.13f, 0.7614f, -17f);
                    // Index 0 is the taken discard. It gets a different rotation, a small offset
                    // from the table edge, and 0.38 of extra spacing on top of the normal 2.
                    if (i == 0)
                    {
                        this.MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        pos.x = -26.43f;
                        this.LeftLanPaiLength += 0.38f + 2;
                    }
                    else
                    {
                        this.LeftLanPaiLength += 2;
                    }
                    // pos is rebuilt on each pass before the running length is added, so a tile's
                    // position depends only on LeftLanPaiLength, not on earlier objects.
                    pos.z += this.LeftLanPaiLength;
                    // The key uses the dictionary's current count, so names stay distinct only
                    // while entries are added and none are removed; Dictionary.Add throws on a
                    // repeated key.
                    GameObject chiPai = CreatePai(pos, this.MyRotation, this.LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + this.LeftLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    this.LeftLanPaiMJs.Add(chiPai.name, chiPai);
                    MJCreater.Draw(mjList[i], chiPai, this.Texture_MaJiang);
                    // Only the two tiles from the seat's own hand cost a hand object. The discard
                    // came from the table, so two objects come off the end of LeftShouPai, not
                    // three.
                    if (i != 0)
                    {
                        Destroy(this.LeftShouPai[this.LeftShouPai.Count - 1]);
                        this.LeftShouPai.RemoveAt(LeftShouPai.Count - 1);
                    }
                    // Objects stay hidden here and are collected in mjObjList for the HandLanPai
                    // call made after the switch.
                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                // The extra 0.38 after the group separates this meld from the next one on the same
                // seat.
                this.LeftLanPaiLength += 0.38f;
                break;
            case DeskDircetion.对面:
                // Same layout as the left seat, mirrored: this row grows along +x from x = -17,
                // and the discard is pushed out to z = 26.43.
                this.MyRotation.eulerAngles = new Vector3(0, 180, 180);
                for (int i = 2; i >= 0; i--)
                {
                    Vector3 pos = new Vector3(-17f, 0.7614f, 26.13f);
                    if (i == 0)
                    {
                        this.MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        pos.z = 26.43f;
                        this.DmLanPaiLength += 0.38f + 2;
                    }
                    else
                    {
                        this.DmLanPaiLength += 2;
                    }
                    pos.x += this.DmLanPaiLength;
                    GameObject chiPai = CreatePai(pos, this.MyRotation, this.DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + this.DmLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    this.DmLanPaiMJs.Add(chiPai.name, chiPai);
                    MJCreater.Draw(mjList[i], chiPai, this.Texture_MaJiang);
                    if (i != 0)
                    {
                        Destroy(this.DmShouPai[this.DmShouPai.Count - 1]);
                        this.DmShouPai.RemoveAt(DmShouPai.Count - 1);
                    }
                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                this.DmLanPaiLength += 0.38f;
                break;
            case DeskDircetion.右边:
                // The right seat's row grows along -z from z = 17, with the discard pushed out to
                // x = 26.43.
                this.MyRotation.eulerAngles = new Vector3(0, 270, 180);
                for (int i = 2; i >= 0; i--)
                {
                    Vector3 pos = new Vector3(26.13f, 0.7614f, 17f);
                    if (i == 0)
                    {
                        this.MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        pos.x = 26.43f;
                        this.RightLanPaiLength += 0.38f + 2;
                    }
                    else
                    {
                        this.RightLanPaiLength += 2;
                    }
                    pos.z -= this.RightLanPaiLength;
                    GameObject chiPai = CreatePai(pos, this.MyRotation, this.RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + this.RightLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    this.RightLanPaiMJs.Add(chiPai.name, chiPai);
                    MJCreater.Draw(mjList[i], chiPai, this.Texture_MaJiang);
                    if (i != 0)
                    {
                        Destroy(this.RightShouPai[this.RightShouPai.Count - 1]);
                        this.RightShouPai.RemoveAt(RightShouPai.Count - 1);
                    }
                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                this.RightLanPaiLength += 0.38f;
                break;

            case DeskDircetion.当前:
                // The local player's hand is held as values in MyListMajiang rather than as
                // objects. One entry matching mj1 by ToInt and one matching mj2 are removed. Find
                // returns the first match and List.Remove drops one item, so a hand holding
                // duplicates loses only one copy of each.
                this.MyRotation.eulerAngles = new Vector3(0, 0, 180);
                this.MyListMajiang.Remove(this.MyListMajiang.Find(item => item.ToInt() == mj1.ToInt()));
                this.MyListMajiang.Remove(this.MyListMajiang.Find(item => item.ToInt() == mj2.ToInt()));
                for (int i = 2; i >= 0; i--)
                {
                    // The row grows along -x from x = 17, with the discard pushed out to z =
                    // -26.43.
                    Vector3 pos = new Vector3(17f, 0.7614f, -26.13f);
                    if (i == 0)
                    {
                        this.MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        pos.z = -26.43f;
                        this.MyLanPaiLength += 0.38f + 2;
                    }
                    else
                    {
                        this.MyLanPaiLength += 2;
                    }
                    pos.x -= this.MyLanPaiLength;
                    GameObject chiPai = CreatePai(pos, this.MyRotation, this.MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + this.MyLanPaiMJs.Count);
                    chiPai.layer = 15;
                    chiPai.AddComponent<MjValueAttribute>().MjAttribute = mjList[i];
                    this.MyLanPaiMJs.Add(chiPai.name, chiPai);
                    // Each laid value, the discard included, is flagged Chi and appended to
                    // MyListLanPaiMJs, the value list of the local player's melds.
                    MaJiang mj = mjList[i];
                    mj.Chi = true;
                    this.MyListLanPaiMJs.Add(mj);
                    MJCreater.Draw(mjList[i], chiPai, this.Texture_MaJiang);
                    chiPai.active = false;
                    mjObjList.Add(chiPai);
                }
                this.MyLanPaiLength += 0.38f;
                // The hand is re-sorted after the two values are removed. Then, unless
                // OpenDoorPiaoTing returns true, a discard timer starts with a default MaJiang and
                // a 1.5 s delay.
                this.ShouPaiPaiXu(false);
                if (!OpenDoorPiaoTing())
                {
                    this.StartCoroutine(DelayeChuPaiTimer(default(MaJiang), 1.5f));
                }
                break;
        }
        // Started once for all three created objects, with the arguments 2 and 0; DrawAnGang
        // passes 0 and 2, and DrawKouTingAnGang passes 0 and 3.
        this.StartCoroutine(HandLanPai(playDirection, mjObjList, 2, 0));
        
        // 将上家打的牌变成暗色
        Common.Log("==> in DrawChiPaiMjs ,LastPlayerOutMjName:" + LastPlayerOutMjName);
        // The table discard is not destroyed. Its value is flagged LanPai, and its material colour
        // keeps its RGB but gets alpha 0.4.
        lastOutMj.GetComponent<MjValueAttribute>().MjAttribute.LanPai = true;
        Color oldColor = lastOutMj.renderer.material.color;
        lastOutMj.renderer.material.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.4f);
    }

    /// <summary>
    /// Instantiates a copy of mj, then sets its name, its tag (taken from this object's tag), its
    /// rotation (from the shared MyRotation field), its world position and its parent. Position is
    /// set before parenting, and assigning transform.parent keeps the world position, so the given
    /// position holds.
    /// </summary>
    private GameObject CloneOneMj(GameObject mj, Vector3 pos, Quaternion quater, String tab, string name, Transform parent)
    {
        GameObject shouPai = (GameObject)Instantiate(mj);
        shouPai.name = name;
        shouPai.tag = this.tag;
        shouPai.transform.localRotation = this.MyRotation;
        shouPai.transform.position = pos;
        shouPai.transform.parent = parent;
        return shouPai;
    }

    /// <summary>
    /// Starts LanPaiAnimation at pos only on the second tile of a group (i == 1): kind 1 when type
    /// is 0, kind 2 when type is 3. Any other type starts nothing.
    /// </summary>
    private void PengOrGaneFlash(Vector3 pos, int type, int i)
    {
        if (type == 0 && i == 1)
        {
            this.StartCoroutine(LanPaiAnimation(1, pos, 0.7614f));
        }

        if (type == 3 && i == 1)
        {
            this.StartCoroutine(LanPaiAnimation(2, pos, 0.7614f));
        }
    }

    /// <summary>
    /// Lays four concealed-kong tiles for one seat and advances that seat's row by 8 (four steps of
    /// 2, with no extra gap). Each opponent tile gets a fresh new MaJiang(0) flagged AnGang,
    /// MJCreater.Draw is not called for it, and four objects come off the end of that seat's hand
    /// list. For the local player, the value comes from KtAnGang.
    /// </summary>
    private void DrawAnGang(DeskDircetion playDirection, bool isKoutingAngang)
    {
        GameObject obj;
        Vector3 pos;
        List<GameObject> mjObjList = new List<GameObject>();
        switch (playDirection)
        {
            case DeskDircetion.左边:
                // Rotation has z 0 here, while DrawChiPaiMjs and DrawKouTingAnGang use z 180 for
                // the same seat.
                this.MyRotation.eulerAngles = new Vector3(0, 90, 0);
                for (int i = 0; i < 4; i++)
                {
                    pos = new Vector3(-26.13f, 0.7614f, -17f);
                    this.LeftLanPaiLength += 2f;
                    pos.z += LeftLanPaiLength;
                    obj = CreatePai(pos, this.MyRotation, this.LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + this.LeftLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = new MaJiang(0);
                    obj.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
                    this.LeftLanPaiMJs.Add(obj.name, obj);
                    Destroy(this.LeftShouPai[this.LeftShouPai.Count - 1]);
                    this.LeftShouPai.RemoveAt(LeftShouPai.Count - 1);
                    PengOrGaneFlash(pos, 2, i);
                    obj.active = false;
                    mjObjList.Add(obj);
                }
                break;
            case DeskDircetion.对面:
                this.MyRotation.eulerAngles = new Vector3(0, 180, 0);
                for (int i = 0; i < 4; i++)
                {
                    pos = new Vector3(-17f, 0.7614f, 26.13f);
                    this.DmLanPaiLength += 2f;
                    pos.x += DmLanPaiLength;
                    obj = CreatePai(pos, this.MyRotation, this.DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + this.DmLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = new MaJiang(0);
                    obj.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
                    this.DmLanPaiMJs.Add(obj.name, obj);
                    Destroy(this.DmShouPai[this.DmShouPai.Count - 1]);
                    this.DmShouPai.RemoveAt(DmShouPai.Count - 1);
                    PengOrGaneFlash(pos, 2, i);
                    obj.active = false;
                    mjObjList.Add(obj);
                }
                break;
            case DeskDircetion.右边:
                this.MyRotation.eulerAngles = new Vector3(0, 270, 0);
                for (int i = 0; i < 4; i++)
                {
                    pos = new Vector3(26.13f, 0.7614f, 17f);
                    this.RightLanPaiLength += 2f;
                    pos.z -= RightLanPaiLength;
                    obj = CreatePai(pos, this.MyRotation, this.RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + this.RightLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = new MaJiang(0);
                    obj.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
                    this.RightLanPaiMJs.Add(obj.name, obj);
                    Destroy(this.RightShouPai[this.RightShouPai.Count - 1]);
                    this.RightShouPai.RemoveAt(RightShouPai.Count - 1);
                    PengOrGaneFlash(pos, 2, i);
                    obj.active = false;
                    mjObjList.Add(obj);
                }
                break;
            case DeskDircetion.当前:
                this.MyRotation.eulerAngles = new Vector3(0, 0, 180);
                // The first and fourth tiles use LeftRotation (all zero) and the middle two use
                // MyRotation (z 180), so the outer tiles lie the other way up from the inner two.
                // LeftRotation is shared with DrawLeftShouPai, which overwrites it.
                this.LeftRotation.eulerAngles = new Vector3(0, 0, 0);
                MaJiang anGangMj = this.KtAnGang;
                for (int i = 0; i < 4; i++)
                {
                    pos = new Vector3(17f, 0.7614f, -26.13f);
                    this.MyLanPaiLength += 2f;
                    pos.x -= MyLanPaiLength;
                    // One value matching KtAnGang by ToInt is removed from the hand on each pass,
                    // four in all.
                    this.MyListMajiang.Remove(this.MyListMajiang.Find(item => item.ToInt() == anGangMj.ToInt()));
                    if (i == 0 || i == 3)
                    {
                        obj = CreatePai(pos, this.LeftRotation, this.MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + this.MyLanPaiMJs.Count);
                    }
                    else
                    {
                        obj = CreatePai(pos, this.MyRotation, this.MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + this.MyLanPaiMJs.Count);
                    }
                    obj.layer = 15;
                    // The same anGangMj value is flagged and appended to MyListLanPaiMJs on every
                    // pass, so the list gains four entries for this kong.
                    anGangMj.AnGang = true;
                    
                    this.MyListLanPaiMJs.Add(anGangMj);
                    this.MyLanPaiMJs.Add(obj.name, obj);

                    Debug.Log("=====绘出玩家普通暗杠的牌====88888888888==="
                        + anGangMj.Suite.ToString() + "_" 
                        + anGangMj.Num.ToString());

                    MJCreater.Draw(anGangMj, obj, this.Texture_MaJiang);
                    obj.active = false;
                    mjObjList.Add(obj);
                }
                this.ShouPaiPaiXu(false);
                break;
        }
        // GangNum is also incremented by DrawPengGang and DrawKouTingAnGang.
        this.StartCoroutine(HandLanPai(playDirection, mjObjList, 0, 2));
        this.GangNum++;
    }

    /// <summary>
    /// Picks the seat's meld dictionary, lets DrawPengGang place one tile beside the matching pung,
    /// and records the returned object in that dictionary. For opponents, one object is removed
    /// from the end of the hand list first. For the local player, mj is appended to MyListLanPaiMJs
    /// and the hand is not touched here.
    /// </summary>
    private GameObject DrawPlayerPengGang(DeskDircetion playDirection, MaJiang mj )
    {
        GameObject PengGangObj = null;
        switch (playDirection)
        {
            case DeskDircetion.左边:
                Destroy(LeftShouPai[LeftShouPai.Count - 1]);
                LeftShouPai.RemoveAt(LeftShouPai.Count - 1);
                PengGangObj = DrawPengGang(mj, LeftLanPaiMJs, playDirection);
                // DrawPengGang names its object PengGang_ plus PengGangList's count. The
                // ContainsKey check keeps an already present name from reaching Dictionary.Add,
                // which would throw.
                if (!this.LeftLanPaiMJs.ContainsKey(PengGangObj.name))
                {
                    this.LeftLanPaiMJs.Add(PengGangObj.name, PengGangObj);
                }
                break;
            case DeskDircetion.对面:
                Destroy(DmShouPai[DmShouPai.Count - 1]);
                DmShouPai.RemoveAt(DmShouPai.Count - 1);
                PengGangObj = DrawPengGang(mj, DmLanPaiMJs, playDirection);
                if (!this.DmLanPaiMJs.ContainsKey(PengGangObj.name))
                {
                    this.DmLanPaiMJs.Add(PengGangObj.name, PengGangObj);
                }
                break;
            case DeskDircetion.右边:
                Destroy(RightShouPai[RightShouPai.Count - 1]);
                RightShouPai.RemoveAt(RightShouPai.Count - 1);
                PengGangObj = DrawPengGang(mj, RightLanPaiMJs, playDirection);
                if (!this.RightLanPaiMJs.ContainsKey(PengGangObj.name))
                {
                    this.RightLanPaiMJs.Add(PengGangObj.name, PengGangObj);
                }
                break;
            case DeskDircetion.当前:
                PengGangObj = DrawPengGang(mj, MyLanPaiMJs, playDirection);
                if (!this.MyLanPaiMJs.ContainsKey(PengGangObj.name))
                {
                    this.MyLanPaiMJs.Add(PengGangObj.name, PengGangObj);
                }
                this.MyListLanPaiMJs.Add(mj);
                break;
        }
        return PengGangObj;
    }

    /// <summary>
    ///玩家碰杠牌
    /// </summary>
    /// <param name="mj"></param>
    /// <param name="MjObjects"></param>
    /// <param name="dir"></param>
    private GameObject DrawPengGang(MaJiang mj, Dictionary<string, GameObject> MjObjects, DeskDircetion dir)
    {
        // Scans the seat's meld objects for the first whose value equals mj and is flagged PengEd.
        // It then creates one tile 2 units from that object, across the row's direction: +x for
        // 左边, -z for 对面, -x for 右边 and +z for 当前, copying that object's rotation. If nothing
        // matches, obj stays null and null is returned; GangNum is incremented either way.
        Vector3 pos;
        GameObject obj = null;
        foreach (GameObject mjObject in MjObjects.Values)
        {
            // Objects without an MjValueAttribute are skipped.
            if (mjObject.GetComponent<MjValueAttribute>() != null)
            {
                MaJiang item = mjObject.GetComponent<MjValueAttribute>().MjAttribute;
                if (item.Equals(mj) && item.PengEd)
                {  

                    pos = Vector3.zero;
                    switch (dir)
                    {
                        case DeskDircetion.左边:
                            pos = new Vector3(mjObject.transform.position.x + 2f, mjObject.transform.position.y, mjObject.transform.position.z);
                            break;
                        case DeskDircetion.对面:
                            pos = new Vector3(mjObject.transform.position.x, mjObject.transform.position.y, mjObject.transform.position.z - 2f);
                            break;
                        case DeskDircetion.右边:
                            pos = new Vector3(mjObject.transform.position.x - 2f, mjObject.transform.position.y, mjObject.transform.position.z);
                            break;
                        case DeskDircetion.当前:
                            pos = new Vector3(mjObject.transform.position.x, mjObject.transform.position.y, mjObject.transform.position.z + 2f);
                            break;
                    }

                    // The new object is keyed by PengGangList's count and its position is kept in
                    // PengGangPos. mj is flagged MingGang before it is attached and drawn.
                    obj = CreatePai(pos, mjObject.transform.rotation, "PengGang_" + this.PengGangList.Count);
                    mj.MingGang = true;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    this.PengGangPos = pos;
                    obj.layer = 15;
                    this.PengGangList.Add(obj.name, obj);
                    MJCreater.Draw(mj, obj, this.Texture_MaJiang);
                    // Stops at the first match, so only one tile is added even if several objects
                    // qualify.
                    break;
                }
            }
        }
        this.GangNum++;
        return obj;
    }

    /// <summary>
    /// Works like DrawAnGang, but takes its values from list and draws them face up with
    /// MJCreater.Draw. It lays one tile per entry rather than a fixed four, each advancing the row
    /// by 2. Opponents lose one hand object per entry. For the local player, each entry is removed
    /// from MyListMajiang with List.Remove, which matches by Equals rather than by ToInt.
    /// </summary>
    private void DrawKouTingAnGang(DeskDircetion direction, List<MaJiang> list)
    {
        GameObject obj;
        Vector3 pos;
        List<GameObject> mjObjList = new List<GameObject>();
        switch (direction)
        {
            case DeskDircetion.左边:
                this.MyRotation.eulerAngles = new Vector3(0, 90, 180);
                for (int i = 0; i < list.Count; i++)
                {
                    pos = new Vector3(-26.13f, 0.7614f, -17f);
                    this.LeftLanPaiLength += 2f;
                    pos.z += LeftLanPaiLength;
                    obj = CreatePai(pos, this.MyRotation, this.LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + this.LeftLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = list[i];
                    obj.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
                    this.LeftLanPaiMJs.Add(obj.name, obj);
                    MJCreater.Draw(list[i], obj, this.Texture_MaJiang);
                    Destroy(this.LeftShouPai[this.LeftShouPai.Count - 1]);
                    this.LeftShouPai.RemoveAt(LeftShouPai.Count - 1);
                    obj.active = false;
                    mjObjList.Add(obj);
                }
                break;
            case DeskDircetion.对面:
                this.MyRotation.eulerAngles = new Vector3(0, 180, 180);
                for (int i = 0; i < list.Count; i++)
                {
                    pos = new Vector3(-17f, 0.7614f, 26.13f);
                    this.DmLanPaiLength += 2f;
                    pos.x += DmLanPaiLength;
                    obj = CreatePai(pos, this.MyRotation, this.DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + this.DmLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = list[i];
                    obj.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
                    this.DmLanPaiMJs.Add(obj.name, obj);
                    MJCreater.Draw(list[i], obj, this.Texture_MaJiang);
                    Destroy(this.DmShouPai[this.DmShouPai.Count - 1]);
                    this.DmShouPai.RemoveAt(DmShouPai.Count - 1);
                    obj.active = false;
                    mjObjList.Add(obj);
                }
                break;
            case DeskDircetion.右边:
                this.MyRotation.eulerAngles = new Vector3(0, 270, 180);
                for (int i = 0; i < list.Count; i++)
                {
                    pos = new Vector3(26.13f, 0.7614f, 17f);
                    this.RightLanPaiLength += 2f;
                    pos.z -= RightLanPaiLength;
                    obj = CreatePai(pos, this.MyRotation, this.RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + this.RightLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = list[i];
                    obj.GetComponent<MjValueAttribute>().MjAttribute.AnGang = true;
                    this.RightLanPaiMJs.Add(obj.name, obj);
                    MJCreater.Draw(list[i], obj, this.Texture_MaJiang);
                    Destroy(this.RightShouPai[this.RightShouPai.Count - 1]);
                    this.RightShouPai.RemoveAt(RightShouPai.Count - 1);
                    obj.active = false;
                    mjObjList.Add(obj);
                }
                break;
            case DeskDircetion.当前:
                this.MyRotation.eulerAngles = new Vector3(0, 0, 180);
                for (int i = 0; i < list.Count; i++)
                {
                    pos = new Vector3(17f, 0.7614f, -26.13f);
                    this.MyLanPaiLength += 2f;
                    pos.x -= MyLanPaiLength;
                    // If list[i] has no equal entry in MyListMajiang, the hand is left unchanged
                    // on that pass.
                    this.MyListMajiang.Remove(list[i]);
                    obj = CreatePai(pos, this.MyRotation, this.MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + this.MyLanPaiMJs.Count);
                    obj.layer = 15;
                    MaJiang mj = list[i];
                    mj.AnGang = true;
                    this.MyListLanPaiMJs.Add(mj);
                    this.MyLanPaiMJs.Add(obj.name, obj);
                    MJCreater.Draw(list[i], obj, this.Texture_MaJiang);
                    obj.active = false;
                    mjObjList.Add(obj);
                }
                this.ShouPaiPaiXu(false);
                break;
        }
        // Passes 0 and 3, where DrawAnGang passes 0 and 2 and DrawChiPaiMjs passes 2 and 0.
        this.StartCoroutine(HandLanPai(direction, mjObjList, 0, 3));
        this.GangNum++;
    }

    /// <summary>
    /// 绘制胡牌牌型下方的牌
    /// </summary>
    /// <param name="shouPai"></param>
    /// <param name="lanPaiList"></param>
    /// <param name="huMj"></param>
    private void DrawHuPaiList(List<MaJiang> shouPai,List<MaJiang> lanPaiList, MaJiang huMj)
    {
        // Tiles are laid left to right from this fixed start: meld values first, then the sorted
        // hand, then huMj. All are stored in HuPaiList, keyed by HuPaiFanXing_ plus the count at
        // creation.
        Vector3 pai = new Vector3(-17.944f,      20.19164f,      -33.40831f);

        MyRotation.eulerAngles = new Vector3(270, 180, 0);
        Vector3 addSize = new Vector3(0.8f, 0.8f, 0.8f);
        Vector3 addSmallSize = new Vector3(0.7f, 0.7f, 0.7f);

        // The count includes huMj. Under 17 tiles the row uses a spacing of 1.67 and a scale of
        // 0.8; otherwise it uses 1.454 and 0.7, so a longer row stays narrower. Example: three
        // meld tiles land at x = -17.944, -16.274 and -14.604, and the first hand tile at -14.604
        // + 1.67 + 0.93 = -12.004.
        int totalPaiCount = shouPai.Count + lanPaiList.Count + 1;
  
        for (int i = 0; i < lanPaiList.Count; i++)
        {
            GameObject obj = CreatePai(pai, MyRotation, "HuPaiFanXing_" + this.HuPaiList.Count);


            MJCreater.Draw(lanPaiList[i], obj, this.Texture_MaJiang);
            obj.layer = 12;
            if (totalPaiCount < 17)
            {
                pai.x += 1.67f;
                obj.transform.localScale = addSize;
            }else {
                pai.x += 1.454f;
                obj.transform.localScale = addSmallSize;
            }
            this.HuPaiList.Add(obj.name, obj);
        }
        // List.Sort works in place, so the caller's shouPai list is reordered too.
        shouPai.Sort();

        // The gap is measured from the last created object, found by the name HuPaiFanXing_ plus
        // Count - 1. That lookup matches only while keys are numbered from 0 with no gaps. When
        // HuPaiList is empty, the hand starts at the initial position.
        if (HuPaiList.Count > 0)
        {
            if (totalPaiCount < 17)
            {
                Vector3 position = this.HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform.position;
                pai = new Vector3(position.x + 1.67f + 0.93f, 20.19164f, -33.40831f);
            }else {
                Vector3 position = this.HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform.position;
                pai = new Vector3(position.x + 1.6882873f, 20.19164f, -33.40831f);
            }
        }
       
        for (int i = 0; i < shouPai.Count; i++)
        {
            GameObject obj = CreatePai(pai, MyRotation, "HuPaiFanXing_" + this.HuPaiList.Count);
            MJCreater.Draw(shouPai[i], obj, this.Texture_MaJiang);
            obj.layer = 12;
            if (totalPaiCount < 17)
            {
                pai.x += 1.67f;
                obj.transform.localScale = addSize;
            }
            else
            {
                pai.x += 1.454f;
                obj.transform.localScale = addSmallSize;
            }
            this.HuPaiList.Add(obj.name, obj);
        }

        // huMj is set apart from the hand by the same gap used between the melds and the hand.
        if (totalPaiCount < 17)
        {
            Vector3 position = this.HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform.position;
            pai = new Vector3(position.x + 1.67f + 0.93f, 20.19164f, -33.40831f);
        }
        else
        {
            Vector3 position = this.HuPaiList["HuPaiFanXing_" + (HuPaiList.Count - 1)].transform.position;
            pai = new Vector3(position.x + 1.6882873f, 20.19164f, -33.40831f);
        }
        GameObject obj2 = CreatePai(pai, MyRotation, "HuPaiFanXing_" + this.HuPaiList.Count);
        MJCreater.Draw(huMj, obj2, this.Texture_MaJiang);
        if (totalPaiCount < 17)
        {
            obj2.transform.localScale = addSize;
        }
        else
        {
            obj2.transform.localScale = addSmallSize;
        }
        obj2.layer = 12;
        this.HuPaiList.Add(obj2.name, obj2);
    }

    /// <param name="JintouTexiao">金头椭圆指示</param>
    private void HuPaiLaiZi(MaJiang mj, DeskDircetion direction, List<GameObject> shoupai, bool JintouTexiao)
    {
        // Reuses the last object of the given hand list as the winning tile, so shoupai must hold
        // at least one object. The tile is moved 3 units (+x for 当前, +z for 右边, -x for 对面, -z for
        // 左边), given a rotation from MyRotation, scaled to ConstString.Scale, and given a
        // BoxCollider and the value mj. Its face is then drawn and it is passed to ZiMoZaPai with
        // the JintouTexiao flag.
        GameObject obj = shoupai[shoupai.Count - 1];
        Transform trans = obj.transform;
        Vector3 pos = trans.position;
        switch (direction)
        {
            case DeskDircetion.当前:
                pos.x += 3;
                this.MyRotation.eulerAngles = new Vector3(180, 180, 0);
                break;
            case DeskDircetion.右边:
                this.MyRotation.eulerAngles = new Vector3(0, 270, 180);
                pos.z += 3;
                break;
            case DeskDircetion.对面:
                this.MyRotation.eulerAngles = new Vector3(0, 180, 180);
                pos.x -= 3;
                break;
            case DeskDircetion.左边:
                this.MyRotation.eulerAngles = new Vector3(0, 90, 180);
                pos.z -= 3;
                break;
        }
        // The object keeps its parent. The rotation is set as a local rotation, so the final
        // orientation also depends on the parent's orientation.
        obj.transform.position = pos;
        obj.transform.localRotation = this.MyRotation;
        obj.transform.localScale = ConstString.Scale;
        obj.AddComponent<BoxCollider>();
        obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
        MJCreater.Draw(mj, obj, this.Texture_MaJiang);
        ZiMoZaPai(obj, direction, JintouTexiao);
    }

    /// <summary>
    /// 绘制右边的手牌
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private IEnumerator DrawRightShouPai(float seconds)
    {
        // After the delay, the right seat's hand objects are placed in a row starting at (25,
        // 1.35, -12) and stepping +2 along z; for example, index 3 lands at z = -6. Each is
        // renamed RightSP_ plus its index and parented under RightSPParent.
        yield return new WaitForSeconds(seconds);

        Vector3 rightPos = new Vector3(25f, 1.35f, -12f);
        this.RightRotation.eulerAngles = new Vector3(270, 90, 0);
        for (int i = 0; i < this.RightShouPai.Count; i++)
        {
            this.RightShouPai[i].transform.position = rightPos;
            this.RightShouPai[i].name = "RightSP_" + i;
            this.RightShouPai[i].transform.parent = this.RightSPParent.transform;
            rightPos.z += 2;
        }
     }

    /// <summary>
    /// 绘制对面手牌
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private IEnumerator DrawDmShouPai(float seconds)
    {
        // The opposite seat works the same way: the row starts at (12, 1.35, 25) and steps -2
        // along x, with names DmSP_ plus index under DmSPParent.
        yield return new WaitForSeconds(seconds);

        Vector3 dmPos = new Vector3(12f, 1.35f, 25f);
        this.DmRotation.eulerAngles = new Vector3(270, 0, 0);

        for (int i = 0; i < this.DmShouPai.Count; i++)
        {
            this.DmShouPai[i].transform.position = dmPos;
            this.DmShouPai[i].name = "DmSP_" + i;
            this.DmShouPai[i].transform.parent = this.DmSPParent.transform;
            dmPos.x -= 2;
        }
    }

    /// <summary>
    /// 绘制左边的手牌
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private IEnumerator DrawLeftShouPai(float seconds)
    {
        // The left seat's row starts at (-25, 1.35, 12) and steps -2 along z, with names LeftSP_
        // plus index under LeftSPParent. World position is set before the parent, and assigning
        // the parent keeps that world position.
        yield return new WaitForSeconds(seconds);

        Vector3 leftPos = new Vector3(-25f, 1.35f, 12f);
        this.LeftRotation.eulerAngles = new Vector3(270, 270, 0);

        for (int i = 0; i < this.LeftShouPai.Count; i++)
        {
            this.LeftShouPai[i].transform.position = leftPos;
            this.LeftShouPai[i].name = "LeftSP_" + i;
            this.LeftShouPai[i].transform.parent = this.LeftSPParent.transform;
            leftPos.z -= 2;
        }
    }
}
