/*
 * Rebuilds the mahjong table when a hand is restored: the four tile walls, each seat's discards,
 * the local hand, the face-down hands of the other seats, and exposed melds. RecoverPaiQaing uses
 * the dice count, the dealer's seat and GangNum to choose the wall where drawing resumes, then
 * spreads the remaining tiles across that wall and the ones after it. JieXiLanPai decodes packed
 * meld values, adds one to GangNum per kong and hands each group to RecoverChiAnGang or
 * RecoverPengMGang. The builders share and overwrite the per-seat rotation fields, and the meld
 * builders add to running per-seat length counters, so later groups are laid out after earlier
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//我的游戏场景主类，继承与其他玩家场景基类
public partial class Main: GameParent
{
    /// <summary>
    /// Lays the tiles still in the wall back onto the four walls. The first wall gets the tiles
    /// left short of the dice cut; the rest fill whole 34-tile walls, then a partial one, in the
    /// order My, Right, Dm, Left with wraparound. It leaves Direction on the key of the first wall
    /// and PaiQiangIndex on the key of the last wall filled. The keys are those later used in
    /// DicPaiQaing.
    /// </summary>
    private void RecoverPaiQaing()
    {
        // PaiQiangNum is the count of tiles left in the wall; every branch below places exactly
        // this many tiles.
        int leftNum = this.PaiQiangNum;
        DeskDircetion dd = getPlayerDirection(this.ZhuangJiaIndex);//得到自己相对于庄家方位
        Common.Log("GangNum:" + GangNum);
        // This is the number of tiles placed on the first wall, not ones already removed. Two
        // tiles per dice pip, minus one per kong, since each kong draw takes a tile from this end.
        // Dice 6 with 1 kong gives 12 - 1 = 11.
        int haveCutPaiCount = ShaiZiNum * 2 - GangNum; //恢复前已经切走了多少牌,减掉杠牌的数量
        // The dealer's seat offset is added to the dice count so that counting pips round the
        // table from the dealer lands on a seat. Only the value modulo 4 picks a case below.
        int position = this.ShaiZiNum + (int)dd;

        Common.Log("position:" + position);
        Common.Log("ShaiZiNum：" + ShaiZiNum);
        Common.Log("zhuangjiaindex:" + ZhuangJiaIndex);
        Common.Log("leftNum:" + this.PaiQiangNum);
        Common.Log("currentindex:" + GlobalClass.CurrentPlayer.DeskIndex);

        // The values split by position % 4: 1 selects the local wall, 2 the right, 3 the opposite
        // and 0 the left. A value not listed in any case, such as 1 or 16, rebuilds no wall, but
        // DicPaiQaing is still refilled at the end.
        switch (position)
        {
            // Starting on the local wall, filling goes on to Right, then Dm, then Left.
            case 5:
            case 9:
            case 13:
                this.PaiQiangReduceDirection = DeskDircetion.当前; //减牌墙的方向是当前玩家
                this.Direction = 0;
                // If every remaining tile fits within the first wall's share, the else branch puts
                // them all there and no other wall is built.
                if (leftNum > haveCutPaiCount)
                {
                    // The first stack index is 17 minus the dice count, shifted by half the kongs.
                    // The shift is added on every wall. For example, dice 6 and 2 kongs gives 12
                    // here.
                    RecoverMyPaiQiang(17 - ShaiZiNum + GangNum / 2, haveCutPaiCount,true);
                    // This is the overflow past the first wall. For example, leftNum 83 with dice
                    // 6 and no kongs gives 83 - 12 = 71. That is over 34, so Right gets 34; 71 -
                    // 34 = 37 is still over 34, so Dm gets 34 and Left gets the last 3.
                    haveCutPaiCount = leftNum - (ShaiZiNum * 2 - GangNum);
                    if (haveCutPaiCount > 34)
                    {
                        RecoverRightPaiQiang(0, 34,false);

                        haveCutPaiCount = leftNum - 34 - (ShaiZiNum * 2 - GangNum);
                        if (haveCutPaiCount > 34)
                        {
                            RecoverDmPaiQiang(0, 34,false);
                            haveCutPaiCount = leftNum - 68 - (ShaiZiNum * 2 - GangNum);
                            RecoverLeftPaiQiang(0, haveCutPaiCount,false);

                            // PaiQiangIndex names the wall that holds the final tiles, here Left
                            // (3), matching its key in DicPaiQaing.
                            PaiQiangIndex = 3;

                        }
                        else
                        {
                            RecoverDmPaiQiang(0, haveCutPaiCount,false);
                            PaiQiangIndex = 2;
                        }
                    }
                    else
                    {
                        RecoverRightPaiQiang(0, haveCutPaiCount,false);
                        PaiQiangIndex = 1;

                    }
                }
                else
                {
                    // Every remaining tile sits on the local wall from the same start stack, so
                    // drawing both starts and ends on wall 0.
                    RecoverMyPaiQiang(17 - ShaiZiNum + GangNum / 2, leftNum,true);
                    PaiQiangIndex = 0;

                }
                break;

            // Starting on the opposite wall, filling goes on to Left, then My, then Right.
            // Direction 2 is Dm's key in DicPaiQaing.
            case 3:
            case 7:
            case 11:
            case 15:
                this.PaiQiangReduceDirection = DeskDircetion.对面; //减牌墙的方向是对面玩家
                this.Direction = 2;
                if (leftNum > haveCutPaiCount)
                {
                    RecoverDmPaiQiang(17 - ShaiZiNum + GangNum / 2, haveCutPaiCount,true);

                    haveCutPaiCount = leftNum - (ShaiZiNum * 2 - GangNum);
                    if (haveCutPaiCount > 34)
                    {
                        RecoverLeftPaiQiang(0, 34,false);

                        haveCutPaiCount = leftNum - 34 - (ShaiZiNum * 2 - GangNum);
                        if (haveCutPaiCount > 34)
                        {
                            RecoverMyPaiQiang(0, 34,false);
                            haveCutPaiCount = leftNum - 68 - (ShaiZiNum * 2 - GangNum);
                            RecoverRightPaiQiang(0, haveCutPaiCount,false);

                            PaiQiangIndex = 1;//还剩下堆牌

                        }
                        else
                        {
                            RecoverMyPaiQiang(0, haveCutPaiCount,false);
                            PaiQiangIndex = 0;
                        }
                    }
                    else
                    {
                        RecoverLeftPaiQiang(0, haveCutPaiCount,false);
                        PaiQiangIndex = 3;
                    }
                }
                else
                {
                    RecoverDmPaiQiang(17 - ShaiZiNum + GangNum / 2, leftNum,true);
                    PaiQiangIndex = 2;
                }
                break;

            // Starting on the right wall, filling goes on to Dm, then Left, then My. Direction 1
            // is Right's key in DicPaiQaing.
            case 2:
            case 6:
            case 10:
            case 14:
                this.PaiQiangReduceDirection = DeskDircetion.右边; //减牌墙的方向是右边玩家
                this.Direction = 1;
                if (leftNum > haveCutPaiCount)
                {
                    RecoverRightPaiQiang(17 - ShaiZiNum + GangNum / 2, haveCutPaiCount,true);
                    haveCutPaiCount = leftNum - (ShaiZiNum * 2 - GangNum);
                    if (haveCutPaiCount > 34)
                    {
                        RecoverDmPaiQiang(0, 34,false);

                        haveCutPaiCount = leftNum - 34 - (ShaiZiNum * 2 - GangNum);
                        if (haveCutPaiCount > 34)
                        {
                            RecoverLeftPaiQiang(0, 34,false);
                            haveCutPaiCount = leftNum - 68 - (ShaiZiNum * 2 - GangNum);
                            RecoverMyPaiQiang(0, haveCutPaiCount,false);

                            PaiQiangIndex = 0;//还剩下堆牌

                        }
                        else
                        {
                            RecoverLeftPaiQiang(0, haveCutPaiCount,false);
                            PaiQiangIndex = 3;
                        }
                    }
                    else
                    {
                        RecoverDmPaiQiang(0, haveCutPaiCount,false);

                        PaiQiangIndex = 2;
                    }
                }
                else
                {
                    RecoverRightPaiQiang(17 - ShaiZiNum + GangNum / 2, leftNum,true);
                    PaiQiangIndex = 1;
                }
                break;


            // Starting on the left wall, filling goes on to My, then Right, then Dm. Direction 3
            // is Left's key in DicPaiQaing.
            case 4:
            case 8:
            case 12:
                this.PaiQiangReduceDirection = DeskDircetion.左边; //减牌墙的方向是左边玩家
                this.Direction = 3;
                if (leftNum > haveCutPaiCount)
                {
                    RecoverLeftPaiQiang(17 - ShaiZiNum + GangNum / 2, haveCutPaiCount,true);

                    haveCutPaiCount = leftNum - (ShaiZiNum * 2 - GangNum);
                    if (haveCutPaiCount > 34)
                    {
                        RecoverMyPaiQiang(0, 34,false);

                        haveCutPaiCount = leftNum - 34 - (ShaiZiNum * 2 - GangNum);
                        if (haveCutPaiCount > 34)
                        {
                            RecoverRightPaiQiang(0, 34,false);
                            haveCutPaiCount = leftNum - 68 - (ShaiZiNum * 2 - GangNum);
                            RecoverDmPaiQiang(0, haveCutPaiCount,false);

                            PaiQiangIndex = 2;//还剩下堆牌


                        }
                        else
                        {
                            RecoverRightPaiQiang(0, haveCutPaiCount,false);
                            PaiQiangIndex = 1;
                        }
                    }
                    else
                    {
                        RecoverMyPaiQiang(0, haveCutPaiCount,false);
                        PaiQiangIndex = 0;
                    }
                }
                else
                {
                    RecoverLeftPaiQiang(17 - ShaiZiNum + GangNum / 2, leftNum,true);
                    PaiQiangIndex = 3;
                }
                break;
        }
        // The dictionary is cleared before adding, because Dictionary.Add throws on a key already
        // present. The keys 0 to 3 are the same numbering used by Direction and PaiQiangIndex.
        DicPaiQaing.Clear();
        DicPaiQaing.Add(0, MyPaiQiang);
        DicPaiQaing.Add(1, RightPaiQiang);
        DicPaiQaing.Add(2, DmPaiQiang);
        DicPaiQaing.Add(3, LeftPaiQiang);
    }

    //恢复本人的牌墙
    private void RecoverMyPaiQiang(int startPos, int num, bool isFirst)
    {
        // Base of the local wall; each stack index in startPos moves it 2 units along +x.
        Vector3 pos = new Vector3(-15.9f, 0.68f, -19.512f);
        MyRotation.eulerAngles = new Vector3(0, 0, 0);
        pos.x = pos.x + startPos * 2.0f;
        for (int i = 0; i < num;i++ )
        {
            // Tiles go in stacks of two: even i at the lower height and odd i on top. The x
            // position moves on only when a new stack begins at i = 2, 4 and so on.
            if (i % 2 == 0)
                pos.y = 0.68f;
            else
                pos.y = 2.1f;
            if (i > 0 && i % 2 == 0)
                pos.x = pos.x + 2f;

            // On the first wall with an odd kong count, the lower slot of the first stack is left
            // empty. i jumps to 1 so the first tile goes on top, and num grows by one so the loop
            // still creates num tiles. The x position then advances at i = 2 as usual.
            if (i == 0 && GangNum % 2 == 1)//如果杠牌个数为偶数,第一样那张牌放在下，反之，则放在上面
            {
                if (isFirst)
                {
                    i = i + 1;
                    num = num + 1;
                    pos.y = 2.1f;
                }
            }
            // Each tile is inserted at the front, so the list runs in reverse creation order.
            // Names count down from 33, or from 32 when the first lower slot was skipped.
            MyPaiQiang.Insert(0, CreatePai(pos, MyRotation, MyPQParent.transform, "MyMJ", "MyMJ_" + (33 - i),true));
        }

    }


    //恢复左边玩家的牌墙
    private void RecoverLeftPaiQiang(int startPos, int num, bool isFirst)
    {
        // The left wall is the same stacking run along -z, with the tiles turned 90 degrees about
        // y.
        Vector3 pos = new Vector3(-19.512f, 0.68f, 16.17f);
        pos.z = pos.z - startPos * 2.0f;
        LeftRotation.eulerAngles = new Vector3(0, 90, 0);
        for (int i = 0; i < num; i++)
        {

            if (i % 2 == 0)
                pos.y = 0.68f;
            else
                pos.y = 2.1f;
            if (i > 0 && i % 2 == 0)
                pos.z = pos.z - 2f;

            // Same skip of the lower slot as on the local wall: it applies only to the wall where
            // drawing begins and only when GangNum is odd.
            if (i == 0 && GangNum % 2 == 1)//如果杠牌个数为偶数,第一样那张牌放在下，反之，则放在上面
            {
                if (isFirst)
                {
                    i = i + 1;
                    num = num + 1;
                    pos.y = 2.1f;
                }
            }
            LeftPaiQiang.Insert(0, CreatePai(pos, LeftRotation, LeftPQParent.transform, "LeftMJ", "LeftMJ_" + (33 - i),true));
        }
    }

    //恢复对面玩家的牌墙
    private void RecoverDmPaiQiang(int startPos, int num, bool isFirst)
    {
        // The opposite wall starts at the mirrored corner, runs along -x, and is turned 180
        // degrees.
        Vector3 pos = new Vector3(15.8f, 0.68f, 19.512f);
        pos.x = pos.x - startPos * 2.0f;
        DmRotation.eulerAngles = new Vector3(0, 180, 0);
        for (int i = 0; i < num; i++)
        {

            if (i % 2 == 0)
                pos.y = 0.68f;
            else
                pos.y = 2.1f;
            if (i > 0 && i % 2 == 0)
                pos.x = pos.x - 2f;

            if (i == 0 && GangNum % 2 == 1)//如果杠牌个数为偶数,第一样那张牌放在下，反之，则放在上面
            {
                if (isFirst)
                {
                    i = i + 1;
                    num = num + 1;
                    pos.y = 2.1f;
                }
            }
            DmPaiQiang.Insert(0, CreatePai(pos, DmRotation, DmPQParent.transform, "DmMJ", "DmMJ_" + (33 - i),true));
        }
    }

    //恢复右边玩家的牌墙
    private void RecoverRightPaiQiang(int startPos, int num, bool isFirst)
    {
        // The right wall runs along +z and is turned 270 degrees; stacks and naming work as on the
        // other walls.
        Vector3 pos = new Vector3(19.512f, 0.68f, -15.83f);
        pos.z = pos.z + startPos * 2.0f;
        RightRotation.eulerAngles = new Vector3(0, 270, 0);
        for (int i = 0; i < num; i++)
        {
            if (i % 2 == 0)
                pos.y = 0.68f;
            else
                pos.y = 2.1f;
            if (i > 0 && i % 2 == 0)
                pos.z = pos.z + 2f;

            if (i == 0 && GangNum % 2 == 1)//如果杠牌个数为偶数,第一样那张牌放在下，反之，则放在上面
            {
                if (isFirst)
                {
                    i = i + 1;
                    num = num + 1;
                    pos.y = 2.1f;
                }
            }
            RightPaiQiang.Insert(0, CreatePai(pos, RightRotation, RightPQParent.transform, "RightMJ", "RightMJ_" + (33 - i),true));
        }
    }

    //恢复出牌内容
    private void RecovertOutPai(DeskDircetion pos, string outMjs,string lanPaiIndex)
    {
        // outMjs holds the seat's discards in order; lanPaiIndex lists, as comma-separated
        // positions in that order, the discards to show faded.
        List<MaJiang> listOutMajiang = StringToMaJiangList(outMjs);
        GameObject obj = null;
        string[] indexs;
        List<int> listIndex = new List<int>();
        // An empty index string leaves the list empty; any item that is not an integer makes
        // int.Parse throw.
        if (lanPaiIndex.Length > 0)
        {
            indexs = lanPaiIndex.Split(',');
            foreach (string item in indexs)
            {
                listIndex.Add(int.Parse(item));
            }
        }
        switch (pos)
        {
            case DeskDircetion.当前:

                for (int i = 0; i < listOutMajiang.Count; i++)
                {
                    obj = DrawMyOutPai(listOutMajiang[i]);
                    // DrawMyOutPai already adds the collider, the physics material and the mass,
                    // so the local seat only needs the body made kinematic. A kinematic body stays
                    // where it is placed and does not fall or get pushed.
                    obj.rigidbody.isKinematic = true;
                    if (listIndex.Contains(i))
                    {
                        SetMaJiangTouMing(obj);
                    }
                }
                break;
            case DeskDircetion.右边:
                for (int i = 0; i < listOutMajiang.Count; i++)
                {
                    obj = DrawRightOutPai(listOutMajiang[i]);
                    // The other seats' draw methods may not add physics parts, so each tile gets a
                    // BoxCollider and Rigidbody if missing. It then gets the same friction
                    // material, kinematic state and mass of 20 that local discards get.
                    if (obj.GetComponent<BoxCollider>() == null)
                    {
                        obj.AddComponent<BoxCollider>();
                    }
                    if (obj.GetComponent<Rigidbody>() == null)
                    {
                        obj.AddComponent<Rigidbody>();
                    }
                    obj.GetComponent<BoxCollider>().material = Frictionforce;
                    obj.rigidbody.isKinematic = true;
                    obj.rigidbody.mass = 20;
                    if (listIndex.Contains(i))
                    {
                        SetMaJiangTouMing(obj);
                    }
                }
                break;
            case DeskDircetion.对面:
                for (int i = 0; i < listOutMajiang.Count; i++)
                {
                    obj = DrawDmOutPai(listOutMajiang[i]);
                    if (obj.GetComponent<BoxCollider>() == null)
                    {
                        obj.AddComponent<BoxCollider>();
                    }
                    if (obj.GetComponent<Rigidbody>() == null)
                    {
                        obj.AddComponent<Rigidbody>();
                    }
                    obj.GetComponent<BoxCollider>().material = Frictionforce;
                    obj.rigidbody.isKinematic = true;
                    obj.rigidbody.mass = 20;
                    if (listIndex.Contains(i))
                    {
                        SetMaJiangTouMing(obj);
                    }
                }
                break;
            case DeskDircetion.左边:
                for (int i = 0; i < listOutMajiang.Count; i++)
                {
                    obj = DrawLeftOutPai(listOutMajiang[i]);
                    if (obj.GetComponent<BoxCollider>() == null)
                    {
                        obj.AddComponent<BoxCollider>();
                    }
                    if (obj.GetComponent<Rigidbody>() == null)
                    {
                        obj.AddComponent<Rigidbody>();
                    }
                    obj.GetComponent<BoxCollider>().material = Frictionforce;
                    obj.rigidbody.isKinematic = true;
                    obj.rigidbody.mass = 20;
                    if (listIndex.Contains(i))
                    {
                        SetMaJiangTouMing(obj);
                    }
                }
                break;

        }
        
    }

    //设置亲牌为透明
    void SetMaJiangTouMing(GameObject mj)
    {
        // Sets the LanPai flag on the tile's value, then keeps the colour and drops its alpha to
        // 0.4. The GameObject needs a MjValueAttribute, which every draw method in this class
        // adds.
        mj.GetComponent<MjValueAttribute>().MjAttribute.LanPai = true;
        Color color = mj.renderer.material.color;
        mj.renderer.material.color = new Color(color.r, color.g, color.b, 0.4f);
    }

    //创建本人出牌
    private GameObject DrawMyOutPai(MaJiang mj)
    {
        // The number of discards already drawn is this tile's slot, so discards must be drawn in
        // order.
        int count = this.MyOutMJs.Count;
        Vector3 postion = new Vector3(-5f, 0.74f, -8f);
        this.MyRotation.eulerAngles = new Vector3(0, 0, 180);
        // Six tiles per row, 2 units apart from x = -5. From slot 24 on, 12 is added so those
        // tiles extend the fourth row. Slot 25 gives -5 + 2 + 12 = 9, right after slot 23 at x =
        // 5.
        if (count % 6 == 0 && count < 24)
        {
            postion.x = -5f;
        }
        else if (count < 24)
        {
            postion.x = postion.x + 2f * (count % 6);
        }
        else
        {
            postion.x = postion.x + 2f * (count % 6) + 12f;
        }
        // Rows 0 to 3 step away from the centre in z. Row 4 shares row 3's z, and its x offset
        // places it past row 3's end. Slots 30 and up use the first row's z = -8.
        if (count / 6 == 1)
        {
            postion.z = -10.75f;
        }
        else if (count / 6 == 2)
        {
            postion.z = -13.5f;
        }
        else if (count / 6 == 3 || count / 6 == 4)
        {
            postion.z = -16.25f;
        }
        // Layer 15 and the MjValueAttribute are set the same way here and on the meld tiles built
        // in RecoverChiAnGang.
        GameObject obj = this.CreatePai(postion, MyRotation, MyOutPaiParent.transform, "MyOutMJ", "MyOutMJ_" + count);
        obj.layer = 15;
        obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
        MJCreater.Draw(mj, obj, Texture_MaJiang);
        // Keyed by the generated name, so each slot count yields one key.
        this.MyOutMJs.Add(obj.name, obj);
        if (obj.GetComponent<BoxCollider>() == null)
        {
            obj.AddComponent<BoxCollider>();
        }
        if (obj.GetComponent<Rigidbody>() == null)
        {
            obj.AddComponent<Rigidbody>();
        }
        obj.GetComponent<BoxCollider>().material = Frictionforce;
        obj.rigidbody.mass = 20;
        return obj;
    }

    //恢复手牌
    private void RecoverMyShouPai( string myMJs)
    {
        Debug.Log("===恢复玩家的手牌=1111===MyListMajiang.Count==="+MyListMajiang.Count);
        // The list is emptied first so a repeated restore does not add the hand twice.
        MyListMajiang.Clear();
        List<int> listMj = StringToIntList(myMJs);
        listMj.ForEach(delegate(int item)
        {
            MyListMajiang.Add(new MaJiang(item));
        });
        // Once the list holds the restored tiles, they are passed on to ShouPaiPaiXu(false).
        ShouPaiPaiXu(false);
        Debug.Log("===恢复玩家的手牌=2222===MyListMajiang.Count===" + MyListMajiang.Count);
    }

    //恢复其它玩家手牌
    private void RecoverShouPai(int count,DeskDircetion pos)
    {
        // Start points of the face-down hands: left at -x running toward -z, right at +x running
        // toward +z, opposite at +z running toward -x. Tiles are 2 units apart.
        Vector3 pos1 = new Vector3(-25f, 1.35f, 12f);
        Vector3 pos2 = new Vector3(25f, 1.35f, -12f);
        Vector3 pos3 = new Vector3(12f, 1.35f, 25f);
        // The x component of 270 tips these tiles off the wall pose used elsewhere. The seat
        // rotations are shared fields, so any builder run after this overwrites them.
        LeftRotation.eulerAngles = new Vector3(270, 270, 0);
        RightRotation.eulerAngles = new Vector3(270, 90, 0);
        DmRotation.eulerAngles = new Vector3(270, 0, 0);
        switch(pos)
        {
            // The local seat has no case here; its hand comes from RecoverMyShouPai.
            case DeskDircetion.右边:
                for (int i = 0; i < count; i++)
                {
                    GameObject obj = CreatePai(pos2, RightRotation, RightSPParent.transform, "RightSP", "RightSP_" + i,true);
                    if (RightShouPai != null)
                    {
                        RightShouPai.Add(obj);
                        pos2.z = pos2.z + 2f;
                    }
                }
                break;
            case DeskDircetion.对面:
                for (int i = 0; i < count; i++)
                {

                    GameObject obj = CreatePai(pos3, DmRotation, DmSPParent.transform, "DmSP", "DmSP_" + i,true);
                    if (DmShouPai != null)
                    {
                        DmShouPai.Add(obj);
                        pos3.x = pos3.x - 2f;
                    }
                }
                break;
            case DeskDircetion.左边:
                for (int i = 0; i < count; i++)
                {

                    GameObject obj = CreatePai(pos1, LeftRotation, LeftSPParent.transform, "LeftSP", "LeftSP_" + i,true);
                    if (LeftShouPai != null)
                    {
                        LeftShouPai.Add(obj);
                        pos1.z = pos1.z - 2f;
                    }
                }
                break;

        }
        Debug.Log("===恢复其它玩家的手牌=222222===RightShouPai.Count===" + RightShouPai.Count);
        Debug.Log("===恢复其它玩家的手牌=222222===DmShouPai.Count===" + DmShouPai.Count);
        Debug.Log("===恢复其它玩家的手牌=222222===LeftShouPai.Count===" + LeftShouPai.Count);
    }

    //恢复碰 ，明杠，暗杠，吃的牌
    private void JieXiLanPai(string lanmjs, DeskDircetion pos, int deskIndex, Dictionary<int, int> pengInfo)
    {
        // Each entry packs a tile value in its low byte and a meld type in the bits covered by
        // 0x0f00. For example, 0x0203 gives value 3 and type 0x0200 (pung).
        List<int> listLanMJ = StringToIntList(lanmjs);
        int num;
        int type;
        MaJiang mj;
        List<MaJiang> chianGangMjs = new List<MaJiang>();
        // The loop index moves by the size of each group, so the string must hold every member of
        // each group. A short tail makes the i + 1 to i + 3 reads throw.
        for (int i = 0; i < listLanMJ.Count; )
        {
            num = listLanMJ[i] & 0x00ff;
            type = listLanMJ[i] & 0x0f00;
            mj = new MaJiang(num);
            switch (type)
            {
                // A chow takes three entries. The raw entries, type bits included, go to the
                // MaJiang constructor, not the masked value.
                case 0x0100:

                    chianGangMjs.Add(new MaJiang(listLanMJ[i]));
                    chianGangMjs.Add(new MaJiang(listLanMJ[i+1]));
                    chianGangMjs.Add(new MaJiang(listLanMJ[i+2]));
                    RecoverChiAnGang(0, chianGangMjs, pos);
                    chianGangMjs.Clear();
                    i = i + 3;
                    break;
                case 0x0200:
                    mj.Peng = true;
                    // pengInfo must hold an entry keyed by the tile's ToInt(), or the indexer
                    // throws KeyNotFoundException. The value found is passed on as
                    // RecoverPengMGang's third argument.
                    RecoverPengMGang(0, deskIndex, pengInfo[mj.ToInt()], mj);
                    i = i + 3;
                    break;
                case 0x0400:
                    mj.MingGang = true;
                    RecoverPengMGang(1, deskIndex, pengInfo[mj.ToInt()], mj);
                    i = i + 4;
                    // GangNum counts kongs for the wall rebuild. RecoverPaiQaing reads it, so this
                    // parsing must run first for the wall counts to include them.
                    GangNum = GangNum + 1;
                    break;
                case 0x0800:
                    chianGangMjs.Add(new MaJiang(listLanMJ[i]));
                    chianGangMjs.Add(new MaJiang(listLanMJ[i + 1]));
                    chianGangMjs.Add(new MaJiang(listLanMJ[i + 2]));
                    chianGangMjs.Add(new MaJiang(listLanMJ[i+3]));
                    RecoverChiAnGang(1,chianGangMjs, pos);
                    chianGangMjs.Clear();
                    i = i + 4;
                    GangNum = GangNum + 1;
                    break;
                // Any other type, including combined bits such as 0x0300, skips a single entry.
                default:
                    i = i + 1;
                    break;
            }
        }

    }

    //恢复暗杠，吃的牌
    private void RecoverChiAnGang(int type, List<MaJiang> listMj, DeskDircetion pos)
    {
        // Lays one chow (type 0) or concealed kong (type 1) after the seat's earlier melds. The
        // seat's LanPaiLength field holds the running offset across calls.
        Vector3 myPos = Vector3.zero;
        Vector3 leftPos = Vector3.zero;
        Vector3 rightPos = Vector3.zero;
        Vector3 dmPos = Vector3.zero;
        GameObject obj = null;
        for (int i = 0; i < listMj.Count; i++)
        {
            MaJiang mj = listMj[i];
            if (type == 0)
                mj.Chi = true;
            else
                mj.AnGang = true;
            switch (pos)
            {
                case DeskDircetion.当前:
                    myPos = new Vector3(20.2f, 0.8f, -26.13f);
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                    // The third chow tile lies sideways. It gets 0.38 extra gap before it, 0.3
                    // more depth and a 90 degree turn, then 2.38 after it. Starting from 0: x =
                    // 20.2, 18.2, then 20.2 - 4.38 = 15.82, and the length ends at 6.76.
                    if (mj.Chi && i == 2)
                    {
                        MyLanPaiLength = MyLanPaiLength + 0.38f;
                        myPos.z = -26.43f;
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                    }
                    myPos.x -= MyLanPaiLength;
                    if (mj.Chi && i == 2)
                    {
                        MyLanPaiLength += 2.38f;
                    }
                    else
                    {
                        MyLanPaiLength += 2;
                    }

                    obj = CreatePai(myPos, MyRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MyLanPaiMJs.Add(obj.name, obj);
                    // Only the local seat also records the tile's value in MyListLanPaiMJs; the
                    // other seats keep only the GameObjects.
                    this.MyListLanPaiMJs.Add(mj);
                    break;
                case DeskDircetion.右边:
                    rightPos = new Vector3(26.13f, 0.8f, 20.2f);
                    // For other seats, a concealed kong is shown without the 180 degree z flip
                    // only when the first three entries compare equal under MaJiang.Equals.
                    // Otherwise, and for every chow, the tiles are flipped. The local seat always
                    // uses the flip.
                    if(mj.AnGang)
                    {
                        if (listMj[0].Equals(listMj[1]) && listMj[0].Equals(listMj[2]))
                        {
                            RightRotation.eulerAngles = new Vector3(0, 270, 0);
                        }
                        else
                        {
                            RightRotation.eulerAngles = new Vector3(0, 270, 180);
                        }
                    }
                    else
                    {
                        RightRotation.eulerAngles = new Vector3(0, 270, 180);
                    }
                   
                    if (mj.Chi && i == 2)
                    {
                        RightLanPaiLength += 0.38f;
                        rightPos.x = 26.43f;
                        RightRotation.eulerAngles = new Vector3(0, 180, 180);
                    }
                    // The right seat's melds run toward -z, the opposite seat's toward +x and the
                    // left seat's toward +z, each by the same 2 or 2.38 steps.
                    rightPos.z -= RightLanPaiLength;
                    if (mj.Chi && i == 2)
                    {
                        RightLanPaiLength += 2.38f;
                    }
                    else
                    {
                        RightLanPaiLength += 2;
                    }

                    obj = CreatePai(rightPos, RightRotation, RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + RightLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    RightLanPaiMJs.Add(obj.name, obj);
                    break;
                case DeskDircetion.对面:
                    dmPos = new Vector3(-20.2f, 0.8f, 26.13f);
                    if (mj.AnGang)
                    {
                        if (listMj[0].Equals(listMj[1]) && listMj[0].Equals(listMj[2]))
                        {
                            DmRotation.eulerAngles = new Vector3(0, 180, 0);
                        }
                        else
                        {
                            DmRotation.eulerAngles = new Vector3(0, 180, 180);
                        }
                    }
                    else
                    {
                        DmRotation.eulerAngles = new Vector3(0, 180, 180);
                    }
                   
                    if (mj.Chi && i == 2)
                    {
                        DmLanPaiLength += 0.38f;
                        dmPos.z = 26.43f;
                        DmRotation.eulerAngles = new Vector3(0, 90, 180);
                    }
                    dmPos.x += DmLanPaiLength;
                    if (mj.Chi && i == 2)
                    {
                        DmLanPaiLength += 2.38f;
                    }
                    else
                    {
                        DmLanPaiLength += 2;
                    }
                    obj = CreatePai(dmPos, DmRotation, DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + DmLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    DmLanPaiMJs.Add(obj.name, obj);
                    break;
                case DeskDircetion.左边:
                    leftPos = new Vector3(-26.13f, 0.8f, -20.2f);

                    if (mj.AnGang)
                    {
                        if (listMj[0].Equals(listMj[1]) && listMj[0].Equals(listMj[2]))
                        {
                            LeftRotation.eulerAngles = new Vector3(0, 90, 0);
                        }
                        else
                        {
                            LeftRotation.eulerAngles = new Vector3(0, 90, 180);
                        }
                    }
                    else
                    {
                        LeftRotation.eulerAngles = new Vector3(0, 90, 180);
                    }
                    
                    if (mj.Chi && i == 2)
                    {
                        LeftLanPaiLength += 0.38f;
                        leftPos.x = -26.43f;
                        LeftRotation.eulerAngles = new Vector3(0, 180, 180);
                    }
                    leftPos.z += LeftLanPaiLength;
                    if (mj.Chi && i == 2)
                    {
                        LeftLanPaiLength += 2.38f;
                    }
                    else
                    {
                        LeftLanPaiLength += 2;
                    }
                    obj = CreatePai(leftPos, LeftRotation, LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + LeftLanPaiMJs.Count);
                    obj.layer = 15;
                    obj.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    LeftLanPaiMJs.Add(obj.name, obj);
                    break;
            }
            // The face texture is applied after placement whatever the seat and type. obj is the
            // tile just created in the matching case.
            MJCreater.Draw(mj, obj, Texture_MaJiang);
        }
    }
}
