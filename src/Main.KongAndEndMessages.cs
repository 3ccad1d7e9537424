/*
 * Handles the server messages for concealed kongs and for the end of a hand, either a draw or a
 * win, and updates the table to match. The six public kong handlers pass the raw bytes to one of
 * two helpers. Each helper parses an AnGangAction, picks a flash key from piaoTingType, plays
 * sounds, draws the kong and may mark the seat in haidigang. LiuJu and IEHuPaiEnd both add to the
 * shared minggang, angang, endpointList and endwalletList fields, post each seat's wallet change
 * to the chat, then start the hand-reveal, FanPai and end animations. HongDianJiaBei and
 * DestroyJiaBei create and remove the overlay objects kept in the hongdianjiabei and liujujiabei
 * fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Main : GameParent
{
    /// <summary>
    /// Coroutine that waits delay whole seconds and then shows two overlays 2.5 s apart, both
    /// parented to the UICamera object at zero local position and unit scale.
    /// </summary>
    public IEnumerator HongDianJiaBei(int delay)
    {

        yield return new WaitForSeconds(delay);
        // Checked only after the delay, so a run whose delay ends after an earlier run has created
        // hongdianjiabei1 does nothing.
        if (hongdian == 1 && hongdianjiabei1 == null)
        {

            hongdianjiabei1 = GameObject.Instantiate(Resources.Load("MaJiang/spare1/hongdianjiabei1")) as GameObject;
            hongdianjiabei1.transform.parent = GameObject.Find("UICamera").transform;
            hongdianjiabei1.name = "hongdianjiabei1";
            hongdianjiabei1.transform.localScale = new Vector3(1, 1, 1);
            hongdianjiabei1.transform.localPosition = Vector3.zero;
            AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["kaiju"]);
            // The liujujiabei checks below run only after this wait, so they see the state 2.5 s
            // after the first overlay appeared.
            yield return new WaitForSeconds(2.5f);
            hongdianjiabei2 = GameObject.Instantiate(Resources.Load("MaJiang/spare1/hongdianjiabei2")) as GameObject;
            hongdianjiabei2.transform.parent = GameObject.Find("UICamera").transform;
            hongdianjiabei2.name = "hongdianjiabei2";
            hongdianjiabei2.transform.localScale = new Vector3(1, 1, 1);
            hongdianjiabei2.transform.localPosition = Vector3.zero;
            // When liujujiabei1 exists it is replaced: it is destroyed, and the new overlay's two
            // sprites switch to jiabeiX4 and jiabeiX4_light instead of keeping their prefab
            // sprites.
            if (liujujiabei1 != null)
            {
                NGUITools.Destroy(liujujiabei1);
                Common.FindChild(hongdianjiabei2, "hongdian_text").GetComponent<UISprite>().spriteName = "jiabeiX4";
                Common.FindChild(hongdianjiabei2, "hongdian_textbian").GetComponent<UISprite>().spriteName = "jiabeiX4_light";
            }
            if (liujujiabei2 != null)
            {
                NGUITools.Destroy(liujujiabei2);
            }
        }
    }
    /// <summary>
    /// Destroys any of the four overlay objects that exist. The fields keep their references, so
    /// later null checks depend on how Unity reports destroyed objects.
    /// </summary>
    public void DestroyJiaBei()
    {
        if (hongdianjiabei1 != null)
        {
            NGUITools.Destroy(hongdianjiabei1);
        }
        if (hongdianjiabei2 != null)
        {
            NGUITools.Destroy(hongdianjiabei2);
        }
        if (liujujiabei1 != null)
        {
            NGUITools.Destroy(liujujiabei1);
        }
        if (liujujiabei2 != null)
        {
            NGUITools.Destroy(liujujiabei2);
        }
    }

    #region 广州暗杠
    /// <summary>
    /// 杠牌特殊情况 是扣听后暗杠  听牌  牌墙为0
    /// </summary>
    /// <param name="message"></param>
    public void SpecialAnGang(object message)
    {
        // Has the same body as GeneralMyAnGang and GeneralOtherAnGang. All three differ only in
        // which message they are registered for.
        AnGangHelp(message);
    }

    /// <summary>
    /// 杠牌的特殊情况 叫牌后扣听后的暗杠
    /// </summary>
    /// <param name="message"></param>
    public void SpecialKouTingAnGang(object message)
    {
        // Has the same body as GeneralMyKTAnGang and GeneralOtherKTAnGang.
        KoutingAnGangHelp(message);
    }

    /// <summary>
    /// 包含广州杠牌 和特殊情况的杠牌 自己的杠牌
    /// </summary>
    /// <param name="message"></param>
    public void GeneralMyAnGang(object message)
    {
        AnGangHelp(message);
    }

    /// <summary>
    /// 包含广州杠牌 和特殊情况的杠牌 其他玩家的暗杠
    /// </summary>
    /// <param name="message"></param>
    public void GeneralOtherAnGang(object message)
    {
        AnGangHelp(message);
    }

    /// <summary>
    /// 一般的自己扣听暗杠
    /// </summary>
    /// <param name="message"></param>
    public void GeneralMyKTAnGang(object message)
    {
        KoutingAnGangHelp(message);
    }

    /// <summary>
    /// 一般的别人扣听暗杠
    /// </summary>
    /// <param name="message"></param>
    public void GeneralOtherKTAnGang(object message)
    {
        KoutingAnGangHelp(message);
    }

    /// <summary>
    /// 扣听暗杠帮助类
    /// </summary>
    /// <param name="message"></param>
    private void KoutingAnGangHelp(object message)
    {
        // Unlike AnGangHelp, this helper does not return early during a reconnect. It always
        // restarts the background music and ends by calling SetPlayerTing(direction) for the
        // acting seat.
        YbmjDataClass.AnGangAction msg = DataParse.AnalysisData<YbmjDataClass.AnGangAction>((byte[])message);

        int deskStation = msg.deskStation;
        int angangType = msg.type;
        List<MaJiang> mjList = new List<MaJiang>();//牌列表
        // Only type 1 fills mjList with the four tiles from the message. Type 0 draws through
        // DrawAnGang and ignores the list. Any other type reaches DrawKouTingAnGang with an empty
        // list.
        if (angangType == 1)
        {
            MaJiang ss = new MaJiang(msg.mj1);
            MaJiang sl = new MaJiang(msg.mj2);
            MaJiang sp = new MaJiang(msg.mj3);
            MaJiang sr = new MaJiang(msg.mj4);
            mjList.Add(ss);
            mjList.Add(sl);
            mjList.Add(sp);
            mjList.Add(sr);
        }

        DeskDircetion direction = getPlayerDirection(deskStation);//方向
        // Values 0 to 4 choose a prefixed flash key. Every other value, 255 included, falls
        // through to plain koutingangang.
        if (msg.piaoTingType == 0)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisekoutingangang", direction));
        }
        else if (msg.piaoTingType == 1)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisekoutingangang", direction));
        }
        else if (msg.piaoTingType == 2)
        {
            StartCoroutine(LanPaiTishiFlash("piaokoutingangang", direction));
        }
        else if ( msg.piaoTingType == 3)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisepiaokoutingangang", direction));
        }
        else if ( msg.piaoTingType == 4)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisepiaokoutingangang", direction));
        }
        else
        {
            StartCoroutine(LanPaiTishiFlash("koutingangang", direction));
        }
        // The ting state is reset here only for the local player's seat. AnGangHelp resets it for
        // any seat.
        if (msg.piaoTingType != 255 && (int)GlobalClass.CurrentPlayer.DeskIndex == deskStation)//自己杠了之后就不是听牌  或者不是漂的那种杠了
        {
            SetPlayerTing(direction, false, msg.piaoTingType);
        }

        if (msg.piaoTingType != 255)
        {
            // Here 255 means there is no piao/ting variant, so the MianPian animation is skipped.
            StartCoroutine(MianPianAnimation(getPlayerDirection(deskStation), 0.1f, msg.piaoTingType));
        }
        StartCoroutine(LanpaiSound());

        //说话声音
        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.扣听暗杠;
            PlayerActionSound(action, deskStation);
        }
        // Truncating a float from Range(1f, 4f) gives 1, 2 or 3, and 4 only at the exact upper
        // bound. For example, 2.7 gives clip key tingpai2.
        BGMusicObject.audio.clip = BGClip["tingpai" + ((int)UnityEngine.Random.Range(1f, 4f)).ToString()];
        BGMusicObject.audio.Play();
        // Type 0 is drawn face-down with DrawAnGang. Every other type draws the supplied tiles.
        if (angangType == 0)
        {
            DrawAnGang(direction, true);
        }
        else
        {
            DrawKouTingAnGang(direction, mjList);
        }
        // Called after the draw with only the direction, following the earlier three-argument
        // reset for the local seat.
        SetPlayerTing(direction);
        IsBuPaiReducePaiQiang = true;
        // The wall threshold depends on whether GangNum is even or odd. With GangNum 2 and
        // PaiQiangNum 3 the seat is marked. With GangNum 2 and PaiQiangNum 4 it is not. With
        // GangNum 1 and PaiQiangNum 4 it is marked.
        if ((GangNum % 2 == 0 && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4))
        {
            haidigang[deskStation] = true;
        }
    }

    /// <summary>
    /// 暗杠帮助类
    /// </summary>
    /// <param name="message"></param>
    private void AnGangHelp(object message)
    {
        // Returns before parsing during a reconnect, so no flash, sound or drawing happens and
        // haidigang is left unchanged.
        if (GlobalClass.IsReconnect) return;
        YbmjDataClass.AnGangAction msg = DataParse.AnalysisData<YbmjDataClass.AnGangAction>((byte[])message);

        int deskStation = msg.deskStation;
        int angangType = msg.type;
        List<MaJiang> mjList = new List<MaJiang>();//牌列表
        if (angangType == 1)
        {
            MaJiang ss = new MaJiang(msg.mj1);
            MaJiang sl = new MaJiang(msg.mj2);
            MaJiang sp = new MaJiang(msg.mj3);
            MaJiang sr = new MaJiang(msg.mj4);
            mjList.Add(ss);
            mjList.Add(sl);
            mjList.Add(sp);
            mjList.Add(sr);
        }

        DeskDircetion direction = getPlayerDirection(deskStation);//方向
        if (msg.piaoTingType == 0)
        {
            StartCoroutine(LanPaiTishiFlash("qingyiseangang", direction));
        }
        else if (msg.piaoTingType == 1)
        {
            StartCoroutine(LanPaiTishiFlash("hunyiseangang", direction));
        }
        else if (msg.piaoTingType == 2)
        {
            StartCoroutine(LanPaiTishiFlash("piaoangang", direction));
        }
        else if (msg.piaoTingType == 3)
        {
            StartCoroutine(LanPaiTishiFlash("qingyisepiaoangang", direction));
        }
        else if (msg.piaoTingType == 4)
        {
            StartCoroutine(LanPaiTishiFlash("hunyisepiaoangang", direction));
        }
        else
        {
            StartCoroutine(LanPaiTishiFlash("angang", direction));
        }

        StartCoroutine(LanpaiSound());

        // Unlike the kout-ing helper, any seat is reset here, and the background music only
        // restarts when piaoTingType is not 255.
        if (msg.piaoTingType != 255)//自己杠了之后就不是听牌  或者不是漂的那种杠了
        {
            SetPlayerTing(getPlayerDirection(deskStation), false, msg.piaoTingType);
            StartCoroutine(MianPianAnimation(getPlayerDirection(deskStation), 0.1f, msg.piaoTingType));
            BGMusicObject.audio.clip = BGClip["tingpai" + ((int)UnityEngine.Random.Range(1f, 4f)).ToString()];
            BGMusicObject.audio.Play();
        }
        //说话声音
        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.杠;
            PlayerActionSound(action, deskStation);
        }

        if (angangType == 0)
        {
            DrawAnGang(direction, true);
        }
        else
        {
            DrawKouTingAnGang(direction, mjList);
        }
        IsBuPaiReducePaiQiang = true;
        // For the local seat, the win-hint list is cleared while the player is in ting or has a
        // piao-ting type other than -1.
        if (direction == DeskDircetion.当前)
        {
            if (IsTingPaiIng || PiaoTingIngType != -1)
            {
                HuListTip.Clear();
            }
        }
        // Uses the same GangNum/PaiQiangNum threshold as KoutingAnGangHelp.
        if ((GangNum % 2 == 0 && PaiQiangNum <= 3) || (GangNum % 2 == 1 && PaiQiangNum <= 4))
        {
            haidigang[deskStation] = true;
        }
    }
    #endregion

    #region 消息

    /// <summary>
    /// 流局
    /// </summary>
    /// <param name="message"></param>
    public void LiuJu(object message)
    {
        //踢人可见
        SetAllButtonEnable();
        // gameStatus is set to Ending right after parsing, before any lists or UI are touched.
        TuoGuangButton.active = false;
        YbmjDataClass.LiuJuEnd liuju = DataParse.AnalysisData<YbmjDataClass.LiuJuEnd>((byte[])message);
        gameStatus = GameStatus.Ending;//游戏状态改为结算状态

        // The four AddRange calls that follow append and do not replace. The DeskIndex lookups
        // into endwalletList below read this hand's values only if the list was empty beforehand.
        Common.FlashWindow();

        //明杠杠的牌
        minggang.AddRange(CharArrayToByteList(liuju.mingGangNum.ToCharArray()));
        //暗杠杠的牌
        angang.AddRange(CharArrayToByteList(liuju.anGangNum.ToCharArray()));
        //总的赢钱
        endpointList.AddRange(StringToIntList(liuju.changePoint));
        //总的余额
        endwalletList.AddRange(StringToIntList(liuju.changeWallet));

        string res = string.Empty;//聊天信息
        #region  聊天小喇叭消息
        // These defaults hold the plain value, with no plus sign. In match rooms they are shown as
        // they are.
        string mymoneysstr = endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex].ToString();
        string leftmoneysstr = endwalletList[(int)LeftPlayer.DeskIndex].ToString();
        string DMmoneysstr = endwalletList[(int)DmPlayer.DeskIndex].ToString();
        string rightmoneysstr = endwalletList[(int)RightPlayer.DeskIndex].ToString();
        // In normal rooms players are named by nickname. In match rooms the other three appear as
        // 玩家 (with their direction number in res), and no plus sign is added.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom == false)
        {
            try
            {
                res = GlobalClass.CurrentPlayer.NickName + " : " + endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex].ToString() + "     " + LeftPlayer.NickName + " : " + endwalletList[(int)LeftPlayer.DeskIndex].ToString() + "    " + DmPlayer.NickName + " : " + endwalletList[(int)DmPlayer.DeskIndex].ToString() + "     " + RightPlayer.NickName + " : " + endwalletList[(int)RightPlayer.DeskIndex].ToString();

                // Only strictly positive values get a plus sign. 50 becomes "+50", while -20 and 0
                // stay "-20" and "0".
                if (endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] > 0)
                {
                    mymoneysstr = "+" + endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex];
                }

                if (endwalletList[(int)LeftPlayer.DeskIndex] > 0)
                {
                    leftmoneysstr = "+" + endwalletList[(int)LeftPlayer.DeskIndex];
                }

                if (endwalletList[(int)DmPlayer.DeskIndex] > 0)
                {
                    DMmoneysstr = "+" + endwalletList[(int)DmPlayer.DeskIndex];
                }

                if (endwalletList[(int)RightPlayer.DeskIndex] > 0)
                {
                    rightmoneysstr = "+" + endwalletList[(int)RightPlayer.DeskIndex];
                }

                // The [00ffff] and [-] wrappers are NGUI colour markup, so each line shows in
                // cyan. The empty third entry adds a blank line to the chat area.
                ChatArea_Game.GetComponent<UITextList>().Add("[00ffff]" + GlobalClass.CurrentPlayer.NickName + " : " + mymoneysstr + "          " + LeftPlayer.NickName + " : " + leftmoneysstr + "[-]");
                ChatArea_Game.GetComponent<UITextList>().Add("[00ffff]" + DmPlayer.NickName + " : " + DMmoneysstr + "          " + RightPlayer.NickName + " : " + rightmoneysstr + "[-]");
                ChatArea_Game.GetComponent<UITextList>().Add(string.Empty);
            }
            catch (System.Exception ex)
            {
                Debug.Log("=Exception==" + ex);
            }
        }
        else
        {
            try
            {
                res = GlobalClass.CurrentPlayer.NickName + " : " + endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex].ToString() + "     " + "玩家"+(int)LeftPlayer.DeskDirection + " : " + endwalletList[(int)LeftPlayer.DeskIndex].ToString() + "   " + "玩家" + (int)DmPlayer.DeskDirection + " : " + endwalletList[(int)DmPlayer.DeskIndex].ToString() + "     " + "玩家" + (int)RightPlayer.DeskDirection + " : " + endwalletList[(int)RightPlayer.DeskIndex].ToString();

                ChatArea_Game.GetComponent<UITextList>().Add("[00ffff]" + GlobalClass.CurrentPlayer.NickName + " : " + mymoneysstr + "          "  + "玩家 : " + leftmoneysstr + "[-]");
                ChatArea_Game.GetComponent<UITextList>().Add("[00ffff]" + "玩家 : " + DMmoneysstr + "          " + "玩家 : " + rightmoneysstr + "[-]");
                ChatArea_Game.GetComponent<UITextList>().Add(string.Empty);
            }
            catch (System.Exception ex)
            {
                Debug.Log("=Exception==" + ex);
            }
        }
        // If building res threw before it was assigned, an empty string is still passed here.
        PublicChat.AddPublicJiesuanMessage(res);
        #endregion

        RoomTaskInstance.UpdateTaskContent();

        ShowAnGangNum(liuju.anGangListStr);
        DestoryHuPaiTiShi();//删除提示
        foreach (GameObject go in PlayerInfoObject.Values)
        {
            // Player info panels are hidden before the draw animations start.
            go.active = false;
        }
        StartCoroutine(LiuJu());//流局动画显示
        // Strings longer than 169 characters are cut to their first 169. For example, a
        // 180-character list loses its last 11 characters before it is shown.
        if (liuju.shouPaiList.Length > 169)//说明是抢杠胡
        {
            liuju.shouPaiList = liuju.shouPaiList.Substring(0, 169);
        }
        Debug.Log("===liuju.shouPaiList==" + liuju.shouPaiList + "===liuju.shouPaiList.Length==" + liuju.shouPaiList.Length);
        StartCoroutine(IEHuPaiShow(liuju.shouPaiList));//流局结算手牌显示
        // IEHuPaiEnd passes the winner's seat and false in these two places. This call passes -1
        // and true.
        StartCoroutine(FanPai(-1, 3f, message, true));
    }

    /// <summary>
    /// Switches off the trustee button immediately. All parsing and animation run later in the
    /// IEHuPaiEnd coroutine.
    /// </summary>
    public void HuPaiEnd(object message)
    {
        //踢人可见
        SetAllButtonEnable();
        TuoGuangButton.active = false;
        StartCoroutine(IEHuPaiEnd(message));
    }

    /// <summary>
    /// Runs the win sequence in order: parse, reveal the other hands, fan lists, money, chat, gang
    /// lists, an optional FenSui animation it waits for, and then the win animations and GameOver
    /// after 6.5 s.
    /// </summary>
    private IEnumerator IEHuPaiEnd(object message)
    {
        YbmjDataClass.HuPaiEnd hu = DataParse.AnalysisData<YbmjDataClass.HuPaiEnd>((byte[])message);
        Debug.Log("胡牌——————————11111——");
        SetShouPaiDown();
        gameStatus = GameStatus.Ending;//游戏状态改为结算状态
        if (hu.otherSpList.Length > 169)//说明是抢杠胡
        {
            hu.otherSpList = hu.otherSpList.Substring(0, 169);
        }
        // A failure while revealing the other hands is only logged, so the money, chat and
        // animation steps still run.
        try
        {
            HuPaiShow(hu.otherSpList, false, hu.wDeskStation);
            Debug.Log("胡牌——————————hu.otherSpLis——" + hu.otherSpList + "=====hu.otherSpList.Length==" + hu.otherSpList.Length);
        }
        catch (System.Exception ex)
        {
            Debug.Log("==Exception===" + ex);
        }
        UIwindows.ShowUserInfo = false;
        // The winning tile passed to GameOver is built from the laiZi field of the message.
        MaJiang hupai = new MaJiang(hu.laiZi);
        List<MaJiang> shouPaiList = StringToMaJiangList(hu.spList);

        List<MaJiang> lanPaiList = StringToMaJiangList(hu.lpList);

        // fanXings and fanShus are replaced on each call, while the money lists below are appended
        // to.
        fanXings = StringToIntList(hu.fanNames);
        Debug.Log("胡牌——————————hu.fanNames——" + hu.fanNames);
        fanShus = StringToIntList(hu.fanNums);
        Debug.Log("胡牌——————————hu.fanNums——" + hu.fanNums);
        // Multiplies every fan count into AllFanShu starting from its current value. With fanNums
        // 2 and 3 the field grows by a factor of 6.
        foreach (int i in fanShus)
        {
            AllFanShu *= i;
        }

        //总的赢钱
        endpointList.AddRange(StringToIntList(hu.changPoint));
        Debug.Log("胡牌——————————hu.changPoint——" + hu.changPoint);
        //总的余额
        endwalletList.AddRange(StringToIntList(hu.changeWallet));
        Debug.Log("胡牌——————————hu.changeWallet——" + hu.changeWallet);


        string res = string.Empty;//聊天信息
        #region  聊天小喇叭消息

        string mymoneysstr = endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex].ToString();
        string leftmoneysstr = endwalletList[(int)LeftPlayer.DeskIndex].ToString();
        string DMmoneysstr = endwalletList[(int)DmPlayer.DeskIndex].ToString();
        string rightmoneysstr = endwalletList[(int)RightPlayer.DeskIndex].ToString();
        // Builds the chat and broadcast text exactly as LiuJu does, with the same room split and
        // plus-sign rule.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom == false)
        {
            try
            {
                res = GlobalClass.CurrentPlayer.NickName + " : " + endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex].ToString() + "     " + LeftPlayer.NickName + " : " + endwalletList[(int)LeftPlayer.DeskIndex].ToString() + "    " + DmPlayer.NickName + " : " + endwalletList[(int)DmPlayer.DeskIndex].ToString() + "     " + RightPlayer.NickName + " : " + endwalletList[(int)RightPlayer.DeskIndex].ToString();

                if (endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex] > 0)
                {
                    mymoneysstr = "+" + endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex];
                }

                if (endwalletList[(int)LeftPlayer.DeskIndex] > 0)
                {
                    leftmoneysstr = "+" + endwalletList[(int)LeftPlayer.DeskIndex];
                }

                if (endwalletList[(int)DmPlayer.DeskIndex] > 0)
                {
                    DMmoneysstr = "+" + endwalletList[(int)DmPlayer.DeskIndex];
                }

                if (endwalletList[(int)RightPlayer.DeskIndex] > 0)
                {
                    rightmoneysstr = "+" + endwalletList[(int)RightPlayer.DeskIndex];
                }

                ChatArea_Game.GetComponent<UITextList>().Add("[00ffff]" + GlobalClass.CurrentPlayer.NickName + " : " + mymoneysstr + "          " + LeftPlayer.NickName + " : " + leftmoneysstr + "[-]");
                ChatArea_Game.GetComponent<UITextList>().Add("[00ffff]" + DmPlayer.NickName + " : " + DMmoneysstr + "          " + RightPlayer.NickName + " : " + rightmoneysstr + "[-]");
                ChatArea_Game.GetComponent<UITextList>().Add(string.Empty);
            }
            catch (System.Exception ex)
            {
                Debug.Log("=Exception==" + ex);
            }
        }
        else
        {
            try
            {
                res = GlobalClass.CurrentPlayer.NickName + " : " + endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex].ToString() + "     " + "玩家" + (int)LeftPlayer.DeskDirection + " : " + endwalletList[(int)LeftPlayer.DeskIndex].ToString() + "    " + "玩家" + (int)DmPlayer.DeskDirection + " : " + endwalletList[(int)DmPlayer.DeskIndex].ToString() + "     " + "玩家" + (int)RightPlayer.DeskDirection + " : " + endwalletList[(int)RightPlayer.DeskIndex].ToString();

                ChatArea_Game.GetComponent<UITextList>().Add("[00ffff]" + GlobalClass.CurrentPlayer.NickName + " : " + mymoneysstr + "          " + "玩家 : " + leftmoneysstr + "[-]");
                ChatArea_Game.GetComponent<UITextList>().Add("[00ffff]" + "玩家 : " + DMmoneysstr + "          " + "玩家 : " + rightmoneysstr + "[-]");
                ChatArea_Game.GetComponent<UITextList>().Add(string.Empty);
            }
            catch (System.Exception ex)
            {
                Debug.Log("=Exception==" + ex);
            }
        }
        PublicChat.AddPublicJiesuanMessage(res);
        #endregion

        int winindex = hu.wDeskStation;//赢的玩家的索引
        int loseindex = hu.lDeskStation;//输的玩家的索引  点炮的玩家的索引号

        //明杠杠的牌
        minggang.AddRange(CharArrayToByteList(hu.mingGangNum.ToCharArray()));
        Debug.Log("胡牌——————————hu.mingGangNum——" + hu.mingGangNum);
        //暗杠杠的牌
        angang.AddRange(CharArrayToByteList(hu.anGangNum.ToCharArray()));
        Debug.Log("胡牌——————————hu.anGangNum——" + hu.anGangNum);

        int qiangHu = hu.qiangGangHu;
        #region 分碎
        bool bFenSui = false;
        // Any character gives c.ToString() a length of 1, so bFenSui is true exactly when
        // actionListStr is non-empty.
        foreach (char c in hu.actionListStr.ToCharArray())//检查分碎数据
        {
            if (c.ToString().Length > 0)
            {
                bFenSui = true;
                break;
            }
        }
        if (bFenSui)
        {
            // The coroutine waits for FenSuiAnimation to finish and then another 0.6 s. Only after
            // that do the kong counts, animations and GameOver run.
            yield return StartCoroutine(FenSuiAnimation(hu.actionListStr));
            yield return new WaitForSeconds(0.6f);
        }
        else
        {
            // A zero-second wait still yields, so the steps below run on a later frame.
            yield return new WaitForSeconds(0.0f);
        }
        #endregion
        ShowAnGangNum(hu.anGangListStr);
        Debug.Log("胡牌——————————hu.anGangListStr——" + hu.anGangListStr);

        this.WinDeskindex = winindex;
        DeskDircetion direction = getPlayerDirection(winindex);

        //自己有扣还是没扣听牌 有的话桌面中间有起牌
        KouTingQiPai(direction);

        int dianpao = 0;
        // A product of 4 or more draws from Range(7f, 10f), which is 7 to 9 after truncation.
        // Smaller products draw from 3 to 9.
        if (AllFanShu >= 4)
        {
            dianpao = (int)UnityEngine.Random.Range(7f, 10f);
        }
        else
        {
            dianpao = (int)UnityEngine.Random.Range(3f, 10f);
        }

        // When qiangHu is 1 the animation is started with a fixed 3, at PengGangPos with no delay.
        // Otherwise the random dianpao value is passed.
        if (qiangHu == 1)
        {
            StartCoroutine(LanPaiAnimation(3, PengGangPos, 0f));
        }
        else
        {
            LanPaiAnimation(dianpao);
        }
        // The flash is shown at the winner's direction. Its key is dianpao when the last discard
        // came from the local seat, and hu otherwise.
        if (LastOutPlayerDeskIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            StartCoroutine(LanPaiTishiFlash("dianpao", direction));
        }
        else
        {
            StartCoroutine(LanPaiTishiFlash("hu", direction));
        }
        StartCoroutine(FanPai(winindex, 3f, message, false));

        EnableTimer();

        SetAllButtonEnable();

        DestoryMoreAnGang();

        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["tinghu"]);

        //说话声音
        if (ConstString.HumanSound)
        {
            PlayerAction action = PlayerAction.胡;
            PlayerActionSound(action, winindex);
            // Background music is stopped only when human voice sound is enabled.
            BGMusicObject.audio.Stop();
        }

        // An empty otherSpList causes the message to be parsed a second time and HuPaiShow to be
        // called again with the fresh list.
        if (hu.otherSpList == string.Empty)
        {
            YbmjDataClass.HuPaiEnd hu1 = DataParse.AnalysisData<YbmjDataClass.HuPaiEnd>((byte[])message);
            HuPaiShow(hu1.otherSpList, false, hu1.wDeskStation);
            Debug.Log("胡牌——————————hu1.otherSpLis——" + hu1.otherSpList + "===hu1.otherSpList.Length==" + hu1.otherSpList.Length);
        }

        // The hands, melds, winning tile and both seats go to GameOver with a 6.5 s value. The
        // false flag matches the one given to FanPai above.
        StartCoroutine(GameOver(shouPaiList, lanPaiList, hupai, winindex, loseindex, 6.5f, false));
        // Player info panels are hidden last, after every animation has been started.
        foreach (GameObject go in PlayerInfoObject.Values)
        {
            go.active = false;
        }
    }
    #endregion
}
