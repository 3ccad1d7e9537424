/*
 * Handles the server's room and game messages for this partial Main class. Every handler turns the
 * incoming byte[] into a struct through DataParse.AnalysisData, then updates the shared fields
 * (hand lists, OutCardIndex, CanOutCard, IsTuoGuanIng, IsBuPaiReducePaiQiang and others) and
 * drives scene objects, sounds and coroutines. The draw, discard, chi, peng and gang handlers
 * return at once while GlobalClass.IsReconnect is set. MySendPai rebuilds the local hand and hands
 * the drawn tile to ChuPaiDelay, which after a pause runs the HuPaiRule checks, shrinks the wall
 * and picks a prompt, timer or auto-play. MingGang and JianGang set IsBuPaiReducePaiQiang, so that
 * the next draw (ChuPaiDelay or DelayOtherSendPai) uses ReducePaiQiangByOneBuPai and then clears
 * the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using static YbmjDataClass;

public partial class Main : GameParent
{
    /// <summary>
    /// 用户道具
    /// </summary>
    /// <param name="message">Message.</param>
    public override void UserProp(object message)
    {
        // propInfo holds records split by ';'. Each record is "deskStation:entries", with entries
        // split by ',' and each entry written "propId|count". For example, "0:5|2,7|1;2:5|1" gives
        // InitProp calls for props 5 and 7 on UserList[0] and for prop 5 on UserList[2].
        UserPropInfo struct1 = DataParse.AnalysisData<UserPropInfo>(message as byte[]);
        String propInfo = struct1.propInfo;
        // Emptied on every call, including when propInfo is empty, so earlier messages leave
        // nothing behind in this list.
        PropObjList.Clear();
        if (propInfo.Length > 0)
        {
            Common.Log("道具信息：" + propInfo);
            String[] propStrs = propInfo.Split(';');
            foreach (String str in propStrs)
            {
                if (str.Length > 0)
                {
                    String[] str11 = str.Split(':');
                    // A record whose station part or entry part is empty is skipped without
                    // parsing.
                    if (str11[0].Length > 0 && str11[1].Length > 0)
                    {
                        int deskStation = int.Parse(str11[0]);
                        String[] str1 = str11[1].Split(',');
                        foreach (String str2 in str1)
                        {
                            if (str2.Length > 0)
                            {
                                String[] str3 = str2.Split('|');
                                if (str3[0].Length > 0 && str3[1].Length > 0)
                                {
                                    int propId = int.Parse(str3[0]);
                                    int remainCount = int.Parse(str3[1]);
                                    // deskStation indexes UserList directly. propType comes from
                                    // the first EShopPropList entry whose propID matches the
                                    // parsed id.
                                    InitProp(GlobalClass.CurrenDeskInfo.UserList[deskStation].UserID, propId, GlobalClass.EShopPropList.Find(item => item.propID == propId).propType);
                                }
                            }
                        }
                    }

                }
            }
        }
        // When ThreeDhand is off, the objects in PropObjList are hidden. When it is on, GameStart
        // shows hand skins instead.
        if (!ConstString.ThreeDhand)
        {
            Common.ShowOrHideHandProp(false, PropObjList);
        }
    }

    /// <summary>
    /// 更新单个玩家的信息
    /// </summary>
    /// <param name="message"></param>
    public override void UpdateSingleInfo(object message)
    {
        // The base handler runs before the struct is parsed. Each of the three other seats is then
        // compared by UserID on its own, and empty (null) seats are skipped.
        base.UpdateSingleInfo(message);
        MessageStruct.PlayerList struct1 = DataParse.AnalysisData<MessageStruct.PlayerList>(message as byte[]);

        //改变金币  这里是改变信息文件中的数据
        //更新右家信息
        if (RightPlayer != null && RightPlayer.UserID == struct1.userId)
        {
            UpdateDeskOtherUserInfo(struct1, RightPlayer);
        }
        //更新对家信息
        if (DmPlayer != null && DmPlayer.UserID == struct1.userId)
        {
            UpdateDeskOtherUserInfo(struct1, DmPlayer);
        }
        //更新左家信息
        if (LeftPlayer != null && LeftPlayer.UserID == struct1.userId)
        {
            UpdateDeskOtherUserInfo(struct1, LeftPlayer);
        }
    }

    /// <summary>
    /// 聊天
    /// </summary>
    /// <param name="message"></param>
    public override void RoomGeneralMsg(object message)
    {
        base.RoomGeneralMsg(message);
        // The sender is matched by login name against nicknames in a fixed order: self,
        // RightPlayer, DmPlayer, LeftPlayer. These map to ChatQiPao index 0 to 3 and to the text
        // objects "chattext_0" to "chattext_3". The first match wins, and an unmatched name shows
        // nothing.
        MessageStruct.ChatMessageResult struct1 = DataParse.AnalysisData<MessageStruct.ChatMessageResult>(message as byte[]);
        String loginName = struct1.loginname;

        //判断是哪家发来的消息
        if (loginName.Equals(GlobalClass.CurrentPlayer.NickName))
        {
            ChatQiPao[0].SetActive(true);
            GameObject _chatText = GameObject.Find("chattext_0");
            _chatText.GetComponent<TextMesh>().fontSize = 20;
            string chatMsg = struct1.msg;
            // Trailing whitespace is ignored when measuring length, but the cut is taken from the
            // untrimmed text. A 20-character message becomes its first 17 characters plus "...",
            // while 17 characters followed by spaces are shown as received.
            if (chatMsg.TrimEnd().Length > 17)
            {
                chatMsg = chatMsg.Substring(0, 17) + "...";
            }
            _chatText.GetComponent<TextMesh>().text = chatMsg;
            // Every chat message starts its own hide coroutine for the bubble it showed.
            StartCoroutine(SetQiPaoFalse(ChatQiPao[0]));
        }
        else if (RightPlayer != null && loginName.Equals(RightPlayer.NickName))
        {
            ChatQiPao[1].SetActive(true);
            GameObject _chatText = GameObject.Find("chattext_1");
            _chatText.GetComponent<TextMesh>().fontSize = 20;
            string chatMsg = struct1.msg;
            if (chatMsg.TrimEnd().Length > 17)
            {
                chatMsg = chatMsg.Substring(0, 17) + "...";
            }
            _chatText.GetComponent<TextMesh>().text = chatMsg;
            StartCoroutine(SetQiPaoFalse(ChatQiPao[1]));
        }
        else if (DmPlayer != null && loginName.Equals(DmPlayer.NickName))
        {
            ChatQiPao[2].SetActive(true);
            GameObject _chatText = GameObject.Find("chattext_2");
            _chatText.GetComponent<TextMesh>().fontSize = 20;
            String chatMsg = struct1.msg;
            if (chatMsg.TrimEnd().Length > 17)
            {
                chatMsg = chatMsg.Substring(0, 17) + "...";
            }
            _chatText.GetComponent<TextMesh>().text = chatMsg;
            StartCoroutine(SetQiPaoFalse(ChatQiPao[2]));
        }
        else if (LeftPlayer != null && loginName.Equals(LeftPlayer.NickName))
        {
            ChatQiPao[3].SetActive(true);
            GameObject _chatText = GameObject.Find("chattext_3");
            _chatText.GetComponent<TextMesh>().fontSize = 20;
            String chatMsg = struct1.msg;
            if (chatMsg.TrimEnd().Length > 17)
            {
                chatMsg = chatMsg.Substring(0, 17) + "...";
            }
            _chatText.GetComponent<TextMesh>().text = chatMsg;
            StartCoroutine(SetQiPaoFalse(ChatQiPao[3]));
        }
    }

    /// <summary>
    /// Waits five seconds of scaled game time, then deactivates the bubble that was passed in.
    /// </summary>
    private IEnumerator SetQiPaoFalse(GameObject qipao)
    {
        yield return new WaitForSeconds(5);
        qipao.SetActive(false);
    }

    /// <summary>
    /// 排名
    /// </summary>
    /// <param name="message"></param>
    public override void UserRank(object message)
    {
        // The rank values are stored globally before being shown. A level of 0 produces the
        // no-rank text. Otherwise level 3 with winMoney 1200 produces "第3名 (1200)".
        MessageStruct.UserRank struct1 = DataParse.AnalysisData<MessageStruct.UserRank>(message as byte[]);
        GlobalClass.Level = struct1.level;
        GlobalClass.WinMoney = struct1.winMoney;
        GlobalClass.MatchCount = struct1.matchCount;
        //当前显示名次信息
        if (GlobalClass.Level == 0)
        {
            RoomText.GetComponent<TextMesh>().text = "暂无排名";
        }
        else
        {
            RoomText.GetComponent<TextMesh>().text = "第" + GlobalClass.Level + "名 (" + GlobalClass.WinMoney + ")";
        }
        // The font size is set after the text in both branches.
        RoomText.GetComponent<TextMesh>().fontSize = 22;

    }

    /// <summary>
    /// 匹配房间开局准备  麻将
    /// </summary>
    protected override void SendReady()
    {
            // Sends a ready request with ready set to 1, using the desk ID and the
            // ASS_REQUEST_READY message ID.
            MessageStruct.RequestReady struct1 = new MessageStruct.RequestReady();
            struct1.ready = 1;
            SendData<MessageStruct.RequestReady>(struct1, (int)RoomDeskID.DeskID.DeskID_ID, (int)YbmjMessageID.RequestID.ASS_REQUEST_READY);
    }

    protected override void SendUserLeave()
    {
        base.SendUserLeave();
    }

    public void GameStart(object message)
    {
        // eastIndex is kept in EastDeskIndex and also converted to a seat direction, which sets
        // the compass pointer.
        GameStart struct1 = DataParse.AnalysisData<GameStart>(message as byte[]);
        EastDeskIndex = struct1.eastIndex;
        //东南西北的指针
        DongNanXiBei(getPlayerDirection(struct1.eastIndex));
        //改变状态
        gameStatus = GameStatus.Gameing;
        //是否手牌道具
        if (ConstString.ThreeDhand)
        {
            // Hand skins are shown only when ThreeDhand is on. In UserProp, the same setting
            // decides whether prop objects are hidden.
            ShowHandSkin();//显示手牌道具
        }

        //给计时器数量赋初始值
        StartCoroutine(RecoverNormalColor(1));

        //把匹配界面干掉
        if (MatchTip != null)
        {
            Destroy(MatchTip);
        }

        // Only non-match rooms refresh the desk information on RoomText at game start.
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            //初始化自己的签底
            StartCoroutine(ChangDeskInfo(RoomText, 0f));
        }

        // The quick-change tip is turned off only if it is currently active in the hierarchy.
        if (KuaiSuHuanZhuoTip.activeInHierarchy)
        {
            NGUITools.SetActive(KuaiSuHuanZhuoTip, false);
        }

        Debug.Log("==============GameStart===========PaiQiangIndex====" + PaiQiangIndex + "==PaiQiangNum==" + PaiQiangNum);
    }

    /// <summary>
    /// 发牌
    /// </summary>
    /// <param name="message"></param>
    public void SendCard(object message)
    {
        Debug.Log("======================SendCard===========111111111111111======");
        //如果不是第一局了  那么就清空之前所有数据
        if (MyShouPai.Count > 0 || LeftShouPai.Count > 0 || DmShouPai.Count > 0 || RightShouPai.Count > 0)
        {
            // The objects are copied into a fresh list before being passed to DestroyMj.
            List<GameObject> list = new List<GameObject>();
            list.AddRange(GetAllMJGameObject());
            DestroyMj(list);
            ClearData();
            Debug.Log("======================SendCard===========222222222======");
        }

        SendCard struct1 = DataParse.AnalysisData<SendCard>(message as byte[]);
        ShaiZiNum = struct1.shaizi;
        ZhuangJiaIndex = struct1.zhuangjia;
        // ZhuangjiaUser is resolved here from the dealer's desk index. ShowFengJu later reads its
        // Eswn, so it depends on this message arriving first.
        ZhuangjiaUser = GetUserByDeskIndex(ZhuangJiaIndex);
        Debug.Log("======================SendCard=================33=====ZhuangJiaIndex=" + ZhuangJiaIndex + "=========ShaiZiNum===" + ShaiZiNum);
        Debug.Log("======================SendCard=================3333====GlobalClass.CurrentPlayer==" + GlobalClass.CurrentPlayer.Account);
        string cards = struct1.mymjs;
        // The dealt tiles are appended to MyListMajiang rather than replacing it, so anything it
        // holds after the cleanup above stays in front of them.
        MyListMajiang.AddRange(StringToMaJiangList(cards));

        StartCoroutine(StartPaiQiangDonghua(1.5f));
        Debug.Log("======================SendCard===========44444444===sendCard.mymjs===" + struct1.mymjs);
    }



    /// <summary>
    /// 显示风局字
    /// </summary>
    /// <param name="lianNum"></param>
    public void ShowFengJu(int lianNum)
    {
        // The texture key is the dealer's Eswn followed by "_yqs". A lianNum of 0 or below hides
        // LianNum and clears the number; 2 shows "2".
        yqs_dangqianwanjia.renderer.material.SetTexture("_MainTex", Texture_Feng[ZhuangjiaUser.Eswn + "_yqs"]);
        if (lianNum <= 0)
        {
            LianNum.active = false;
            yqs_jushunum.GetComponent<SpriteText>().Text = string.Empty;
        }
        else
        {
            LianNum.active = true;
            yqs_jushunum.GetComponent<SpriteText>().Text = lianNum.ToString();
        }
    }

    /// <summary>
    /// 自己摸排
    /// </summary>
    /// <param name="message"></param>
    public void MySendPai(object message)
    {
        // Draw messages are ignored during reconnect.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        // Buttons are reset before the new hand is shown.
        SetAllButtonEnable();
        SendPai struct1 = DataParse.AnalysisData<YbmjDataClass.SendPai>(message as byte[]);
        MaJiang MaJiangZhuaPai = new MaJiang(struct1.num);
        string ZhuaPai = "";

        // The hand is replaced entirely with the server's shouPai string and then sorted. The
        // drawn tile is not added to the list; it is kept in MustOutPai and passed to ChuPaiDelay.
        MyListMajiang.Clear();
        MyListMajiang.AddRange(StringToMaJiangList(struct1.shouPai));
        ShouPaiPaiXu(false);
        MustOutPai = MaJiangZhuaPai;
        
        //躲过过胡的状态（首次摸牌后 就删除躲过胡的状态）
        DropHuPai = false;


        //摸牌后  表明轮到自己出牌 记着拥有出牌权的人的索引值
        OutCardIndex = (int)GlobalClass.CurrentPlayer.DeskIndex;
        // Everything else about the draw (hu checks, wall, prompts) runs after a delay inside
        // ChuPaiDelay.
        StartCoroutine(ChuPaiDelay(MaJiangZhuaPai));
    }

    /// <summary>
    /// On the first call, IsShowZhuaPaiAtOnce is still false, so the wait is 1.5 s and the flag is
    /// set. Later calls wait 0.45 s. The flag is therefore true by the time of the check below.
    /// </summary>
    public IEnumerator ChuPaiDelay(MaJiang ZhuaPai)
    {
        if (!IsShowZhuaPaiAtOnce)
        {
            IsShowZhuaPaiAtOnce = true;
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.45f);
        }

        bool isCanhu;
        // The hu check is skipped when not in ting and holding 13 tiles. Otherwise PiaoTingHu
        // tests the hand, the LanPai tiles and the drawn tile under the current PiaoTingIngType.
        if (!IsTingPaiIng && MyListMajiang.Count == 13 && IsShowZhuaPaiAtOnce)
        {
            isCanhu = false;
        }
        else
        {
            //看能否胡牌
            isCanhu = HuPaiRule.Default.PiaoTingHu(MyListMajiang, MyListLanPaiMJs, ZhuaPai, PiaoTingIngType);
        }

        List<MaJiang> TingPaiList = new List<MaJiang>();
        List<MaJiang> PiaoTingList = new List<MaJiang>();
        // TingPaiList is filled only for a 13-tile hand not in ting. Otherwise, when
        // PiaoTingIngType is -1, PiaoTing runs on a copy of the hand plus the drawn tile, so
        // MyListMajiang itself is left unchanged.
        if (MyListMajiang.Count == 13 && !IsTingPaiIng)
        {
            TingPaiList = HuPaiRule.Default.TingPai(MyListMajiang, ZhuaPai);
        }
        else if (PiaoTingIngType == -1)
        {
            List<MaJiang> tempShouPai = new List<MaJiang>(MyListMajiang);
            tempShouPai.Add(ZhuaPai);
            PiaoTingList = HuPaiRule.Default.PiaoTing(tempShouPai, MyListLanPaiMJs);
        }


        // Right after a gang, the flag selects the bu-pai wall reduction and is cleared here, so
        // only that one draw uses it.
        if (!IsBuPaiReducePaiQiang)
        {
            //摸牌后  自然拍墙 数量-1
            ReducePaiQiangByOne();
        }
        else
        {
            ReducePaiQiangByOneBuPai();
            IsBuPaiReducePaiQiang = false;
        }

        //表示该自己摸排 高亮显示并保有出牌权
        ChangeLightColor((int)GlobalClass.CurrentPlayer.DeskIndex, DeskDircetion.当前);
        //过后是否能亮牌
        //提示亮牌的状态
        bool isLanPai = false;
        //是否分张
        bool isFenZhang = false;
        // This is the fen-zhang threshold, which depends on gang parity. With an even GangNum the
        // wall must be 3 or fewer; with an odd GangNum, 4 or fewer. For example, GangNum 1 with
        // PaiQiangNum 4 gives true, and GangNum 2 with PaiQiangNum 4 gives false.
        if ((GangNum % 2 == 0 && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4))
        {
            isFenZhang = true;
            isLanPai = false;
        }

        bool isAnGang = false;
        bool isJianGang = false;

        // Fen-zhang with a possible hu starts ZiMoAction at once. Fen-zhang without hu still falls
        // through to LanPaiAction. LanPaiAction receives the ting list for 13-tile hands and the
        // piao-ting list otherwise, and it also reports the an-gang and jian-gang options.
        if (isFenZhang && isCanhu)
        {
            StartCoroutine(ZiMoAction(ZhuaPai, 0f)); 
        }
        else if (MyListMajiang.Count == 13)
        {
            isLanPai = LanPaiAction(ZhuaPai, isCanhu, TingPaiList,out isAnGang, out isJianGang);
        }
        else
        {
           isLanPai = LanPaiAction(ZhuaPai, isCanhu, PiaoTingList, out isAnGang, out isJianGang);
        }

        //看自己摸的牌  为预听牌 则放在最左边 突出显示 作用于玩家出牌
        if (TingPaiList.Count > 0 || PiaoTingList.Count > 0)
        {
            DrawMyZhuaPai(ZhuaPai, true);
        }
        else
        {
            DrawMyZhuaPai(ZhuaPai, false);
        }

        //摸牌提醒音效
        if (!IsBuPaiReducePaiQiang)
        {
            TishiMusicObject.audio.PlayOneShot(TishiMusicClip["mopai"]);
        }

        //如果托管中不会有亮牌
        if ((isLanPai && !IsTuoGuanIng) || (isCanhu || isAnGang || isJianGang))
        {
            if (isCanhu && IsTuoGuanIng)
            {
                ZiDongHuTimer(ZhuaPai, true);
            }
            else 
            {
                LanPaiTimer();
            }
        }
        else if (!isLanPai && !IsTingPaiIng && !IsTuoGuanIng && !isFenZhang && PiaoTingIngType == -1)
        {
            // The plain discard timer starts only when no other state applies: no LanPai, ting,
            // auto-play or fen-zhang, and PiaoTingIngType of -1.
            StartCoroutine(DelayeChuPaiTimer(new MaJiang(0), 0.5F));
        }

        //漂听 听牌状态 托管
        if (IsTingPaiIng || PiaoTingIngType != -1 || IsTuoGuanIng)
        {
            // In ting, piao-ting or auto-play, the tile is discarded automatically through TuoGuan
            // unless hu, an-gang, jian-gang or fen-zhang is pending.
            if (!isCanhu && !isAnGang && !isFenZhang && !isJianGang)
            {
                StartCoroutine(TuoGuan(new MaJiang(0), 1, false));           
            }
        }

        //开门胡牌
        if (MyListMajiang.Count < 13 && !IsTingPaiIng && !IsTuoGuanIng)
            OpenDoorHuPaiTip();
    }

    /// <summary>
    /// /设置游戏配置
    /// </summary>
    public override void SetGameConfigData()
    {
        // Applies only in YiQuanSai mode. If no object named "yqs_roombeilv" exists, nothing
        // changes; otherwise it shows diZhu and is activated.
        if (GlobalClass.IsYiQuanSai)
        {
                GameObject _mydizhu = GameObject.Find("yqs_roombeilv");
                if (_mydizhu != null)
                {
                    _mydizhu.GetComponent<SpriteText>().Text = GlobalClass.ConfigData.diZhu.ToString();
                    _mydizhu.active = true;
                }
        }
    }

    /// <summary>
    ///  其他人摸排
    /// </summary>
    /// <param name="message"></param>
    public void OtherSendPai(object message)
    {
        // Other players' draws are ignored during reconnect.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        SendOtherPai struct1 = DataParse.AnalysisData<YbmjDataClass.SendOtherPai>(message as byte[]);

        int deskIndex = struct1.num;
        //数牌  不显示
        if ((int)getPlayerDirection(deskIndex) == (int)DeskDircetion.当前)
        {
            // A draw reported for the local seat is dropped here; the local player's own draw is
            // handled by MySendPai.
            return;
        }

        StartCoroutine(ChangeLightColor(deskIndex, getPlayerDirection(deskIndex),0.4f));

        // The drawing seat now holds the turn, so the local player may not discard.
        OutCardIndex = deskIndex;
        CanOutCard = false;
        StartCoroutine(DelayOtherSendPai(deskIndex));
    }

    /// <summary>
    ///  其他人摸排
    /// </summary>
    /// <param name="deskIndex"></param>
    public IEnumerator DelayOtherSendPai(int deskIndex)
    {
        // After 0.4 s, a fixed MaJiang(17) tile is added to the drawing seat through DisSignMj
        // with false.
        yield return new WaitForSeconds(0.4f);
        //给该玩家手里发一个默认的牌
        DisSignMj(deskIndex, new MaJiang(17), false);
        if (!IsBuPaiReducePaiQiang)
        {
            ReducePaiQiangByOne();
        }
        else
        {
            // After a gang, an extra 0.4 s passes before the bu-pai wall reduction, and the flag
            // is then cleared.
            yield return new WaitForSeconds(0.4f);
            ReducePaiQiangByOneBuPai();
            IsBuPaiReducePaiQiang = false;
        }
    }

    /// <summary>
    /// 出牌
    /// </summary>
    /// <param name="message"></param>
    public void ChuPai(object message)
    {
        // Discards are ignored during reconnect.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        ChuPai struct1 = DataParse.AnalysisData<ChuPai>(message as byte[]);
        EnableTimer();  //启动计时器
        int deskIndex = struct1.deskStation;
        MaJiang mjNum = new MaJiang(struct1.mjNum);
        Debug.Log("出牌方向：" + getPlayerDirection(deskIndex) + "____结果：" + mjNum);

        // The last discard and its seat are stored for use by later handlers.
        LastPlayerOutMj = mjNum;
        LastOutPlayerDeskIndex = deskIndex;

        //给该玩家手里发一个默认的牌
        DisSignMj(deskIndex, mjNum, true);

        if (ConstString.HumanSound)
        {
            ChuPaiSound(mjNum.ToInt().ToString(), deskIndex);
        }

        // For the local seat there are two cases. If the hand size is one of 14, 11, 8, 5 or 2
        // (3n+2), the discard is simply drawn. Otherwise, if it differs from the locally played
        // JustOutMaJiang, the hand is corrected. For example, played 3 but server says 5: one 5 is
        // removed, 3 is added back, the hand is re-sorted, and the last discard slot is redrawn as
        // 5.
        if (deskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            //我摸牌后 拉条服务器不再发广播 便会收到出牌协议
            if (MyListMajiang.Count == 14 || MyListMajiang.Count == 11 || MyListMajiang.Count == 8 || MyListMajiang.Count == 5 || MyListMajiang.Count == 2)
            {
                DrawMyOutMj(mjNum);
            }
            else if (!JustOutMaJiang.Equals(mjNum))//自动快速出牌时 纠错。。。。。
            {
                Common.Log("快速出牌纠错处理错误牌：" + JustOutMaJiang + "__正确牌：" + mjNum);
                MyListMajiang.Remove(mjNum);
                MyListMajiang.Add(JustOutMaJiang);
                ShouPaiPaiXu(false);


                MJCreater.Draw(mjNum, MyOutMJs["MyOutMJ_" + (MyOutMJs.Count - 1)], Texture_MaJiang);
            }
            // A discard from the local seat always ends here, without any hu check.
            return;
        }
        // For another seat's discard, the hu check is skipped for a 13-tile hand outside ting and
        // while DropHuPai is set. Otherwise PiaoTingHu tests the discarded tile, and the result is
        // kept in the IsCanHuPai field.
        if (!IsTingPaiIng && MyListMajiang.Count == 13)
        {
            IsCanHuPai = false;
        }
        else if (DropHuPai)
        {
            IsCanHuPai = false;
        }
        else
        {
            //计算自己可不可以胡牌
            IsCanHuPai = HuPaiRule.Default.PiaoTingHu(MyListMajiang, MyListLanPaiMJs, mjNum, PiaoTingIngType);
        }

        // The claim handling runs later in DelayOtherChuPai. It receives the hu result and the
        // live hand lists, not copies.
        StartCoroutine(DelayOtherChuPai(deskIndex, mjNum, IsCanHuPai, MyListMajiang, MyListLanPaiMJs));
    }

    /// <summary>
    /// 吃牌
    /// </summary>
    /// <param name="message"></param>
    public void ChiPai(object message)
    {
        // Chi messages are ignored during reconnect.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        LanPaiAction struct1 = DataParse.AnalysisData<LanPaiAction>(message as byte[]);
        int deskIndex = struct1.deskStation;
        DeskDircetion direction = getPlayerDirection(deskIndex);
        // The chi seat takes the turn, and the local player's discard right is revoked unless that
        // seat is the local one.
        OutCardIndex = deskIndex;
        if ((int)direction != (int)DeskDircetion.当前)
        {
            CanOutCard = false;
        }
        ChangeLightColor(deskIndex, direction);
        StartCoroutine(LanPaiTishiFlash("chi", direction));
        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.吃;
            PlayerActionSound(action, deskIndex);
        }
        StartCoroutine(LanpaiSound());

        MaJiang mj1 = new MaJiang(struct1.mj1);
        MaJiang mj2 = new MaJiang(struct1.mj2);
        // The two tiles from the message are drawn for the chi meld in a coroutine.
        StartCoroutine(DrawChiPaiMjs(mj1, mj2, direction));
    }

    /// <summary>
    /// 碰牌
    /// </summary>
    /// <param name="message"></param>
    public void PengPai(object message)
    {
        // Peng messages are ignored during reconnect.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        LanPaiAction struct1 = DataParse.AnalysisData<LanPaiAction>(message as byte[]);
        int deskIndex = struct1.deskStation;
        MaJiang mj1 = new MaJiang(struct1.mj1);
        DeskDircetion direction = getPlayerDirection(deskIndex);

        if ((int)direction != (int)DeskDircetion.当前)
        {
            CanOutCard = false;
        }
        OutCardIndex = deskIndex;
        StartCoroutine(LanPaiTishiFlash("peng", direction));
        StartCoroutine(LanpaiSound());

        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.碰;
            PlayerActionSound(action, deskIndex);
        }
        ChangeLightColor(deskIndex, direction);
        // The first argument 0 selects peng here; MingGang passes 1 to the same drawing routine.
        StartCoroutine(DrawPengOrGangPaiMjs(0, deskIndex, direction, mj1));
        DestoryHuPaiTiShi();
        // When another seat pengs, the local buttons are reset, the timer is started and extra
        // an-gang options are removed.
        if ((int)direction != (int)DeskDircetion.当前)
        {
            SetAllButtonEnable();
            EnableTimer();
            DestoryMoreAnGang();
        }
    }

    /// <summary>
    /// 系统赠送
    /// </summary>
    /// <param name="message"></param>
    public override void SystemSendMoney(object message)
    {
        // Both tweens are reset to their beginning before playing, so each gift replays the tip
        // from the start. The labels then show the gift count and the amount.
        MessageStruct.PresentMoney struct1 = DataParse.AnalysisData<MessageStruct.PresentMoney>(message as byte[]);
        Debug.Log("========shusguangle===sendMoney.money=======" + struct1.money);
        NGUITools.SetActive(NoMoneyTip, true);
        NoMoneyTip.GetComponent<TweenPosition>().ResetToBeginning();
        NoMoneyTip.GetComponent<TweenAlpha>().ResetToBeginning();
        NoMoneyTip.GetComponent<TweenPosition>().Play();
        NoMoneyTip.GetComponent<TweenAlpha>().Play();
        Common.FindChild(NoMoneyTip, "Lable_count").GetComponent<UILabel>().text = struct1.currentCount.ToString();
        Common.FindChild(NoMoneyTip, "Lable_money").GetComponent<UILabel>().text = struct1.money.ToString();
    }

    /// <summary>
    /// 托管
    /// </summary>
    /// <param name="message"></param>
    public override void TuoGuanAction(object message)
    {
        // Only messages for the local seat are acted on; auto-play changes for other seats are
        // ignored.
        MessageStruct.TrusteeAction struct1 = DataParse.AnalysisData<MessageStruct.TrusteeAction>(message as byte[]);

        //判断是不是自己
        if (struct1.station == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            // trustee 1 switches auto-play on. Each hand tile is tinted KouTingColor, moved to y =
            // 1.35 and loses its MjAction component. The button is wired to CancelTuoGuangHelp,
            // and TuoGuanGO is instantiated.
            if (struct1.trustee == 1)
            {
                EnableTimer();
                SetAllButtonEnable();
                IsTuoGuanIng = true;
                MyShouPai.ForEach(item =>
                {
                    item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    item.transform.position = new Vector3(item.transform.position.x, 1.35F, item.transform.position.z);
                    MjAction action = item.GetComponent<MjAction>();
                    if (action != null)
                    {
                        Destroy(action);
                    }
                });

                TuoGuangButton.active = true;
                TuoGuanGO = GameObject.Instantiate(_TuoGuanPrefab) as GameObject;
                Common.SetButtonEnable(TuoGuangButton, () =>
                {
                    CancelTuoGuangHelp();
                }, true);
            }
            else
            {
                //颜色
                Color normalColor = Color.white;
                // When auto-play ends, the colour and _Emission are copied from the left player's
                // first tile if present; otherwise white and 0 are used. MjAction is re-added only
                // where it is missing.
                float emission = 0;
                if (LeftShouPai.Count > 0 && LeftShouPai[0] != null)
                {
                    normalColor = LeftShouPai[0].renderer.materials[0].color;
                    emission = LeftShouPai[0].renderer.material.GetFloat("_Emission");
                }
                
                TuoGuangButton.active = false;
                IsTuoGuanIng = false; 
                MyShouPai.ForEach(item =>
                {
                    item.renderer.material.SetColor("_Color", normalColor);
                    item.renderer.material.SetFloat("_Emission", emission);
                    if (item.GetComponent<MjAction>() == null)
                    {
                        item.AddComponent<MjAction>();
                    }
                });
                if (TuoGuanGO != null)
                {
                    Destroy(TuoGuanGO);
                }
            }
            // Extra an-gang options are removed whether auto-play was switched on or off.
            DestoryMoreAnGang();
        }
    }

    /// <summary>
    /// 明杠
    /// </summary>
    /// <param name="message"></param>
    public void MingGang(object message)
    {
        // Ming-gang messages are ignored during reconnect.
        if (GlobalClass.IsReconnect)
        {
            return;
        }

        //解析
        LanPaiAction struct1 = DataParse.AnalysisData<LanPaiAction>(message as byte[]);
        int deskIndex = struct1.deskStation; //座位号就是当前出牌人的位置
        MaJiang mj1 = new MaJiang(struct1.mj1);
        DeskDircetion direction = getPlayerDirection(deskIndex);
        if ((int)direction != (int)DeskDircetion.当前)
        {
            CanOutCard = false;
        }
        OutCardIndex = deskIndex;
        // lanPaiPiaoTingType 0 to 4 selects one of five flash names. Any other value uses
        // "minggang".
        if (struct1.lanPaiPiaoTingType == 0)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisegang", direction));
        }
        else if (struct1.lanPaiPiaoTingType == 1)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisegang", direction));
        }
        else if (struct1.lanPaiPiaoTingType == 2)
        {
            StartCoroutine(LanPaiTishiFlash("piaogang", direction));
        }
        else if (struct1.lanPaiPiaoTingType == 3)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisepiaogang", direction));
        }
        else if (struct1.lanPaiPiaoTingType == 4)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisepiaogang", direction));
        }
        else
        {
            StartCoroutine(LanPaiTishiFlash("minggang", direction));
        }
        // For a piao-ting gang, the seat is marked ting and the animation runs. The background
        // clip key is "tingpai" plus the truncated random float from 1 to 4; for example, 2.7
        // gives "tingpai2".
        if (struct1.lanPaiPiaoTingType != (byte)MingTangType.不是漂听)
        {
            SetPlayerTing(getPlayerDirection(deskIndex), false, struct1.lanPaiPiaoTingType);
            StartCoroutine(MianPianAnimation(getPlayerDirection(deskIndex), 0.1f, struct1.lanPaiPiaoTingType));
            BGMusicObject.audio.clip = BGClip["tingpai" + (int)UnityEngine.Random.Range(1f, 4f)];
            BGMusicObject.audio.Play(); //背影音乐  听牌时改变
        }
        StartCoroutine(LanpaiSound());

        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.杠;
            PlayerActionSound(action, deskIndex);
        }
        ChangeLightColor(deskIndex, direction);
        // The first argument 1 selects gang drawing in the routine that PengPai calls with 0.
        StartCoroutine(DrawPengOrGangPaiMjs(1, deskIndex, direction, mj1));
        DestoryHuPaiTiShi();
        if ((int)direction != (int)DeskDircetion.当前)
        {
            SetAllButtonEnable();
            EnableTimer();
            DestoryMoreAnGang();
        }

        // The next draw by any seat will use the bu-pai wall reduction.
        IsBuPaiReducePaiQiang = true;

        //杠后可听牌
        if ((int)direction == (int)DeskDircetion.当前)
        {
            // After the local player's own ming-gang, the hu tip list is cleared if the player is
            // in ting or piao-ting.
            if (PiaoTingIngType != -1 || IsTingPaiIng)
            {
                HuListTip.Clear();
            }
            
        }
    }

    /// <summary>
    /// 检杠
    /// </summary>
    /// <param name="message"></param>
    public void JianGang(object message)
    {
        // Jian-gang messages are ignored during reconnect.
        if (GlobalClass.IsReconnect)
        {
            return;
        }
        LanPaiAction struct1 = DataParse.AnalysisData<LanPaiAction>(message as byte[]);
        int deskIndex = struct1.deskStation;
        int mj1 = struct1.mj1;
        DeskDircetion direction = getPlayerDirection(deskIndex);
        StartCoroutine(LanPaiTishiFlash("jiangang", direction));
        StartCoroutine(LanpaiSound());
        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.杠;
            PlayerActionSound(action, deskIndex);
        }
        MaJiang JianGangMaJiang = new MaJiang(mj1);
        JianGangAction(direction, JianGangMaJiang);
        // For the local seat, List.Remove takes out the first tile equal to the gang tile, and the
        // hand is then re-sorted.
        if (deskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            MyListMajiang.Remove(JianGangMaJiang);
            ShouPaiPaiXu(false);
            if (PiaoTingIngType != -1)
            {
                HuListTip.Clear();
            }
        }
        else
        {
            // For another seat's jian-gang, the local hu check is skipped for a 13-tile hand
            // outside ting, for DropHuPai, and at the fen-zhang threshold. Otherwise PiaoTingHu
            // decides.
            bool IsCanHu = false;
            if (!IsTingPaiIng && MyListMajiang.Count == 13)
            {
                IsCanHu = false;
            }
            else if (DropHuPai)
            {
                IsCanHu = false;
            }
            else if ((GangNum % 2 == 0 && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4))
            {
                IsCanHu = false;
            }
            else
            {
                IsCanHu = HuPaiRule.Default.PiaoTingHu(MyListMajiang, MyListLanPaiMJs, JianGangMaJiang, PiaoTingIngType);
            }

            // A possible hu uses ZiDongHuTimer during auto-play and LanPaiTimer otherwise.
            // HuPaiActionBefore runs in both cases.
            if (IsCanHu)
            {
                if (IsTuoGuanIng)
                {
                    ZiDongHuTimer(JianGangMaJiang, false);
                }
                else
                {
                    LanPaiTimer();
                }
                HuPaiActionBefore(false, 1, false);
            }
        }
        // A jian-gang made at the fen-zhang threshold is recorded in haidigang for that seat.
        if ((GangNum % 2 == 0 && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4))
        {
            haidigang[deskIndex] = true;
        }
        IsBuPaiReducePaiQiang = true;
    }

    /// <summary>
    /// 流局加倍
    /// </summary>
    /// <param name="message"></param>
    public void LiuJuJiaBei(object message)
    {
        // hongdian is stored on every call. The first overlay is created only when liuju is 1 and
        // it does not already exist.
        LiuJuHongDian struct1 = DataParse.AnalysisData<LiuJuHongDian>(message as byte[]);

        int changkong = struct1.liuju;
        hongdian = struct1.hongdian;
        Debug.Log("=======================================================LiujJu:" + changkong + "=================hongdian" + hongdian);
        GameObject obj1 = hongdianjiabei1;
        GameObject obj2 = liujujiabei1;
        if (changkong == 1 && liujujiabei1 == null)
        {
            // During reconnect, the overlay is skipped if the hong-dian overlay already exists.
            if (GlobalClass.IsReconnect)
            {
                if (obj1 != null)
                {
                    return;
                }
            }
            // The overlay is parented under UICamera with unit scale at local zero. The start
            // sound plays, and the second overlay is scheduled.
            liujujiabei1 = GameObject.Instantiate(Resources.Load("MaJiang/spare1/liujujiabei1")) as GameObject;
            liujujiabei1.transform.parent = GameObject.Find("UICamera").transform;
            liujujiabei1.name = "liujujiabei1";
            liujujiabei1.transform.localScale = new Vector3(1, 1, 1);
            liujujiabei1.transform.localPosition = Vector3.zero;
            AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["kaiju"]);
            StartCoroutine(delaykiujujiabei2());
        }
    }

    /// <summary>
    /// After 2.5 s, the second overlay is created under UICamera only if it does not already exist.
    /// </summary>
    private IEnumerator delaykiujujiabei2()
    {
        yield return new WaitForSeconds(2.5f);
        if (liujujiabei2 == null)
        {
            liujujiabei2 = GameObject.Instantiate(Resources.Load("MaJiang/spare1/liujujiabei2")) as GameObject;
            liujujiabei2.transform.parent = GameObject.Find("UICamera").transform;
            liujujiabei2.name = "liujujiabei2";
            liujujiabei2.transform.localScale = new Vector3(1, 1, 1);
            liujujiabei2.transform.localPosition = Vector3.zero;

        }
    }

    /// <summary>
    /// Both overlay references are captured before any wait. After 3.5 s, the overlay is moved to a
    /// fixed position that depends on aspect ratio. The liu-ju overlay moves only when no hong-dian
    /// overlay exists; otherwise the hong-dian overlay moves.
    /// </summary>
    public IEnumerator DelayLiuJuPos()
    {
        GameObject obj1 = hongdianjiabei1;
        GameObject obj2 = liujujiabei1;
        // A screen width of exactly 1024 skips all repositioning. Otherwise width divided by
        // height chooses the branch: 1920x1080 gives about 1.78, which takes the first branch;
        // 1280x800 gives exactly 1.6, which matches neither branch.
        if (Screen.width != 1024)
        {
            float width = (float)Screen.width / (float)Screen.height;
            if (width > 1.7)
            {
                if (obj2 != null && obj1 == null)
                {
                    yield return new WaitForSeconds(3.5f);
                    obj2.transform.position = new Vector3(-25.83018f, 21.60792f, -23.63105f);
                }
                else if (obj1 != null)
                {
                    yield return new WaitForSeconds(3.5f);
                    obj1.transform.position = new Vector3(-25.83018f, 21.60792f, -23.63105f);
                }
            }
            else if (width > 1.6 && width < 1.7)
            {
                if (obj2 != null && obj1 == null)
                {
                    yield return new WaitForSeconds(3.5f);
                    obj2.transform.position = new Vector3(-23.83018f, 21.60792f, -23.63105f);
                }
                else if (obj1 != null)
                {
                    yield return new WaitForSeconds(3.5f);
                    obj1.transform.position = new Vector3(-23.83018f, 21.60792f, -23.63105f);
                }
            }
        }
    }
}
