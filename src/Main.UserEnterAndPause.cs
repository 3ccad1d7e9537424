/*
 * Handles a player's table scene at a mahjong desk: seats arriving users, reveals hands when a
 * round ends, and cleans up after a disconnect or a room change. Network messages come in as byte
 * arrays and are parsed into structs. Handlers then update the shared desk info and the scene
 * objects kept on this partial class. Many steps run as coroutines after a fixed delay, so they
 * act on whatever state exists when the wait ends. Pausing the app records a timestamp, and
 * resuming compares against it, either closing the session and reloading the first scene or
 * resyncing the tile wall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using MessageStruct;

public partial class Main : GameParent
{
    /// <summary>
    /// 杠吃碰处理动作
    /// </summary>
    /// <returns></returns>
    private IEnumerator ChiPengHelpGangHelp()
    {
        // The 2 second wait means the game status is checked after the delay. A round that ended
        // during the wait gets no gang offers.
        yield return new WaitForSeconds(2f);
        if (gameStatus != GameStatus.Ending)
        {
            // lanPaiNum counts the offers made in this pass. The concealed gang, if shown, gets 1,
            // and a gang from an existing meld gets 1 or 2 depending on whether the first was
            // shown.
            int lanPaiNum = 0;
            // Sorting a copy keeps the order of MyListMajiang itself unchanged.
            List<MaJiang> shoupai_clone = new List<MaJiang>(MyListMajiang);
            shoupai_clone.Sort();

            //我的手牌中暗杠
            List<MaJiang> anGangList = HuPaiRule.Default.ShouPaiAnGang(shoupai_clone);
            if (anGangList.Count > 0)
            {
                // Parity of GangNum chooses the wall threshold. GangNum=1 with PaiQiangNum=6
                // passes, while GangNum=2 with PaiQiangNum=6 fails because an even count needs at
                // least 7.
                if ((GangNum % 2 == 1 && PaiQiangNum >= 6) || (GangNum % 2 == 0 && PaiQiangNum >= 7))
                {
                    lanPaiNum++;
                    AnGangActionBefore(lanPaiNum, anGangList);
                }
            }

            //判输可以和自己碰牌中能杠的牌,只判可以碰杠的牌
            List<MaJiang> pengGangList = HuPaiRule.Default.JianGang(MyListLanPaiMJs, MyListMajiang);
            if (pengGangList.Count > 0)
            {
                if ((GangNum % 2 == 1 && PaiQiangNum >= 6) || (GangNum % 2 == 0 && PaiQiangNum >= 7))
                {
                    lanPaiNum++;
                    JianGangAction(pengGangList, lanPaiNum);
                }
            }
        }
    }

    /// <summary>
    /// Sets the same flag on the local player and the three other seat objects in one call.
    /// </summary>
    private void setAllPlayerReadyStatus(bool isReady)
    {
        GlobalClass.CurrentPlayer.IsReady = isReady;
        LeftPlayer.IsReady = isReady;
        RightPlayer.IsReady = isReady;
        DmPlayer.IsReady = isReady;
    }

    /// <summary>
    /// The sign of the wallet change picks the counter. For example, +50 adds a win, 0 adds to
    /// MidCount and -20 adds a loss.
    /// </summary>
    private void CalculateUserWinLostHelp(UserInfo user, int winLostWallet)
    {
        if (winLostWallet > 0)
        {
            user.WinCount++;
        }
        else if (winLostWallet == 0)
        {
            user.MidCount++;
        }
        else
        {
            user.LoseCount++;
        }
    }

    /// <summary>
    /// 把所有的手牌,设为统一的高度
    /// </summary>
    private void SetShouPaiDown()
    {
        List<GameObject> AllMj = new List<GameObject>();
        AllMj.AddRange(MyShouPai);
        AllMj.AddRange(LeftShouPai);
        AllMj.AddRange(RightShouPai);
        AllMj.AddRange(DmShouPai);
        AllMj.ForEach(item =>
        {
            Vector3 v3 = item.transform.position;
            // Only tiles off the 1.35 height are moved, and x and z are kept, so a raised tile
            // drops straight back into line.
            if (v3.y != 1.35f)
            {
                item.transform.position = new Vector3(item.transform.position.x, 1.35f, item.transform.position.z);
            }
        });
    }

    /// <summary>
    /// 关闭按钮退出的操作
    /// </summary>
    public override void CloseHelp()
    {
        // The base close logic always runs. The quit cancel, room exit and leave message below are
        // sent only while the connection is still up.
        base.CloseHelp();
        if (!IsLostConnect)
        {
            Application.CancelQuit();
            NoMoneyQuitRoom("YbmjRoom");
            SendUserLeave();
        }
    }

    /// <summary>
    /// 游戏中,用户有人进入
    /// </summary>
    /// <param name="message"></param>
    private void UserEnterHelp(object message)
    {
        // The message is a raw byte array holding a UserAction. Its deskID selects the current
        // desk from the room list, and its station is the seat of the user who entered.
        MessageStruct.UserAction ua = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        GlobalClass.CurrenDeskInfo = GlobalClass.RoomDeskList.Find(item => item.DeskID == ua.deskID);
        int i = 0;
        Debug.Log("userJoin:" + ua.station + "==i===" + i);
        i++;
        ClientDeskInfo cdi = GlobalClass.CurrenDeskInfo;
        int chouma = 0;
        PublicChat.SelectFriendName = string.Empty;
        // Chips stay 0 unless the IsYiQuanSai mode is on. In that mode they come from the circle
        // room entry whose uRoomID matches the current room.
        if (GlobalClass.IsYiQuanSai)
        {
            chouma = GlobalClass.CircleRoomInfo.Find(item => item.uRoomID == GlobalClass.CurrentRoomInfo.RoomID).chip;
        }
        MessageStruct.RequestWeChatHead wh;
        // DeskIndex equal to Init means our own seat is not yet known. The seat is found in the
        // desk's user list, and an avatar is requested for each other occupied seat. The loop
        // goes on past our seat so that later seats are covered too.
        if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init)
        {
            wh = new RequestWeChatHead();
            foreach (var item in cdi.UserList)
            {
                if (item != null)
                {
                    if (item.UserID == GlobalClass.CurrentPlayer.UserID)
                    {
                        GlobalClass.CurrentPlayer.DeskIndex = item.DeskIndex;
                        GlobalClass.CurrentPlayer.DeskDirection = getPlayerDirection((int)(GlobalClass.CurrentPlayer.DeskIndex));
                        continue;
                    }
                    else
                    {
                        wh.DeskIndex = (byte)item.DeskIndex;
                        SendData<MessageStruct.RequestWeChatHead>(wh, 301, (int)MessageStruct.ClientUserMessageType.REQUEST_WECHAT_HEAD);
                        Debug.Log("====WeChat.DeskIndex ====" + wh.DeskIndex);

                    }
                }
            }
        }

        // If the arriving station equals our own seat index, the whole desk is loaded. Otherwise
        // only the one new user is added.
        if ((int)GlobalClass.CurrentPlayer.DeskIndex == ua.station) //进入用户是自己
        {
            // These flags mean we arrived by changing desk or room. The Jumping_BG created in
            // ChangeRoomClearSence is removed, and the ready button is shown again.
            if (BChangeDesk || BChangeRoom || BChangeRoomIng)
            {
                if (Jumping_BG != null)
                {
                    UnityEngine.Object.Destroy(Jumping_BG);
                }

                Button_LanPai["zhunbei_button"].active = true;
                // Pressing ready restarts the timer, sends the ready message, lights our seat and
                // hides the button again.
                Common.SetButtonEnable(Button_LanPai["zhunbei_button"], delegate
                {
                    EnableTimer();
                    SendReady();
                    LightColor((int)(GlobalClass.CurrentPlayer.DeskIndex), true);
                    Button_LanPai["zhunbei_button"].active = false;

                }, true);
                // Starts the 20 second idle countdown. If the player does not act before it stops,
                // the session is closed as an idle timeout.
                SetTimeOutTimer(true);
                // All three change flags are cleared, so a later entry of our own seat skips this
                // block.
                BChangeDesk = false;
                BChangeRoom = false;
                BChangeRoomIng = false;
                if (!(GlobalClass.CurrentRoomInfo.bMatchRoom))
                {
                    StartCoroutine(ChangDeskInfo(RoomText, 0f));
                }
                else
                {
                    // In a match room, a Level of 0 shows the no-rank text. Any other level shows
                    // the rank with GlobalClass.WinMoney in brackets.
                    if (GlobalClass.Level == 0)
                    {
                        RoomText.GetComponent<TextMesh>().text = "暂无排名";
                    }
                    else
                    {
                        RoomText.GetComponent<TextMesh>().text = "第" + GlobalClass.Level + "名 (" + GlobalClass.WinMoney + ")";
                    }
                    RoomText.GetComponent<TextMesh>().fontSize = 22;
                    gameRank = new GameRank(this, ChatSkin);
                }

            }
            // Our own object is written into our seat first, so AddUserInfo below receives the
            // local player rather than the desk's copy.
            cdi.UserList[(int)(GlobalClass.CurrentPlayer.DeskIndex)] = GlobalClass.CurrentPlayer;

            foreach (UserInfo item in cdi.UserList)
            {
                if (item != null)
                {
                    item.ChouMa = chouma;
                    AddUserInfo(item);
                }
            }
        }
        else
        {
            // The new user is read from the desk list at the arriving station. Outside match rooms
            // a system chat line announces the user, and a join sound plays in every case.
            UserInfo user = cdi.UserList[ua.station];
            if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
            {
                PublicChat.AddSystemMessage(user.NickName + "已进入");
            }
            TishiMusicObject.audio.PlayOneShot(Resources.Load("Login/Sounds/ssg_fx_User_in") as AudioClip);
            user.ChouMa = chouma;
            AddUserInfo(user);
            Debug.Log("===========123132======");
        }
    }

    /// <summary>
    /// Waits for the download to finish, then sets two textures. Slot renwu_0 gets the local
    /// player's stored texture, and the slot numbered by the seat's DeskDirection gets the
    /// downloaded image.
    /// </summary>
    private IEnumerator downloadWXHead(byte index, string url)
    {
        WWW www = new WWW(url);
        yield return www;

        PlayerInfo["renwu_0"].renderer.material.mainTexture = GlobalClass.WXHeadTex;
        int idx = (int)(GetUserByDeskIndex(index).DeskDirection);
        PlayerInfo["renwu_" + idx].renderer.material.mainTexture = www.texture;

    }

    /// <summary>
    /// 获取用户微信图像
    /// </summary>
    /// <param name="message"></param>
    public void ASS_RESPONSE_WECHAT_AVATAR(object message)
    {
        WeChatHead wh = DataParse.AnalysisData<WeChatHead>((byte[])message);
        Debug.Log("==ASS_RESPONSE_WECHAT_AVATAR===wh.DeskIndex=====" + wh.DeskIndex + "===HaedUrl==" + wh.HaedUrl);
        // Each response starts its own download coroutine, so avatars for several seats can load
        // at the same time.
        StartCoroutine(downloadWXHead(wh.DeskIndex, wh.HaedUrl));
    }

    private void SetTimeOutTimer(bool showTime)
    {
        // The countdown starts at a fixed scene position and waits 20 with the time line hidden.
        // showTime only controls whether the number is displayed.
        TimeCount.GetComponent<Countdowntimer>().BeginToCount(new Vector3(-7.17f, 14.83f, -34.5f));
        TimeCount.GetComponent<Countdowntimer>().ShowTimeLine = false;
        TimeCount.GetComponent<Countdowntimer>().WaitTime = 20;
        TimeCount.GetComponent<Countdowntimer>().ShowTime = showTime;
        // When the countdown stops, the session closes and the kick reason is set to IDLE_TIMEOUT.
        // The handler then removes itself so it runs only once.
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate
        {
            CloseHelp();
            GlobalClass.KickUserTip = (int)MessageStruct.KickUserType.IDLE_TIMEOUT;
            TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;
        };
    }

    //点击取消托管按钮
    private void CancelTuoGuangHelp()
    {
        // Leaving trustee mode is sent only when not in ting and when PiaoTingIngType is -1. In
        // any other state the button stays and nothing is sent.
        if (!IsTingPaiIng && PiaoTingIngType == -1)
        {
            TuoGuangButton.active = false;
            MessageStruct.TrusteeAction ta;
            ta = new MessageStruct.TrusteeAction();
            ta.station = (short)(GlobalClass.CurrentPlayer.DeskIndex);
            // trustee is 0 and the message type is ZHUOFFTRUSTEE, so the server is told our seat
            // is leaving trustee mode.
            ta.trustee = 0;
            SendData(ta, 301, (int)(MessageStruct.ClientUserMessageType.ZHUOFFTRUSTEE));
        }
    }

    /// <summary>
    /// 恢复默认颜色
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    private IEnumerator RecoverNormalColor(float seconds)
    {
        // After the delay, each of the four seats gets the same two steps: its light object is
        // reactivated if hidden, then RecoverColor resets it by desk index and direction.
        yield return new WaitForSeconds(seconds);
        if (!PlayerLights["lights_" + (int)(GlobalClass.CurrentPlayer.DeskDirection)].activeSelf)
        {
            PlayerLights["lights_" + (int)(GlobalClass.CurrentPlayer.DeskDirection)].SetActive(true);
        }

        RecoverColor((int)(GlobalClass.CurrentPlayer.DeskIndex), GlobalClass.CurrentPlayer.DeskDirection, true, true);


        if (!PlayerLights["lights_" + (int)(LeftPlayer.DeskDirection)].activeSelf)
        {
            PlayerLights["lights_" + (int)(LeftPlayer.DeskDirection)].SetActive(true);
        }

        RecoverColor((int)(LeftPlayer.DeskIndex), LeftPlayer.DeskDirection, true, true);

        if (!PlayerLights["lights_" + (int)(RightPlayer.DeskDirection)].activeSelf)
        {
            PlayerLights["lights_" + (int)(RightPlayer.DeskDirection)].SetActive(true);
        }

        RecoverColor((int)(RightPlayer.DeskIndex), RightPlayer.DeskDirection, true, true);

        if (!PlayerLights["lights_" + (int)(DmPlayer.DeskDirection)].activeSelf)
        {
            PlayerLights["lights_" + (int)(DmPlayer.DeskDirection)].SetActive(true);
        }

        RecoverColor((int)(DmPlayer.DeskIndex), DmPlayer.DeskDirection, true, true);

    }

    /// <summary>
    /// 胡牌后,手牌打开.
    /// </summary>
    /// <param name="spList"></param>
    private IEnumerator IEHuPaiShow(string spList)
    {
        yield return new WaitForSeconds(1f);
        HuPaiShow(spList, true, 0);
    }

    private void HuPaiShow(string spArray, bool isLiju, int winindex)
    { 
        // Values before the last comma are parsed. For "3,7,12," the split gives four parts and
        // only 3, 7 and 12 are converted, leaving the empty tail unparsed.
        string[] array = spArray.Split(',');
      
        // 56 bytes hold four seats of 14 tiles each. Unfilled entries stay 0.
        byte[] spList = new byte[56];
        for (int j = 0; j < array.Length - 1; j++)
        {
            spList[j] = Convert.ToByte(array[j]);
        }
      
        for (int i = 0; i < 4; i++)
        {
            // The seat whose direction is the current player's own is skipped, so only the other
            // three hands are redrawn.
            DeskDircetion dd = getPlayerDirection(i);
            if (dd == DeskDircetion.当前)
            {
                continue;
            }
            int len = 14;
            byte[] hejsje = new byte[len];
            // Seat i reads its 14-byte slice starting at i*14. Seat 2, for example, takes bytes 28
            // to 41.
            Array.Copy(spList, i * len, hejsje, 0, len);
            List<MaJiang> mjlist1 = ByteArrayToMjList(hejsje);
            if (mjlist1.Count > 0)
            {
                // When isLiju is set and haidigang is false for this seat, the last tile stays at
                // the end while the rest are sorted. For example, [5,2,9,1] becomes [2,5,9,1].
                if (isLiju && !haidigang[i])  //有些情况特殊，需要按照显示出来
                {
                    MaJiang mj = mjlist1[mjlist1.Count - 1];
                    mjlist1.Remove(mj);
                    mjlist1.Sort();
                    mjlist1.Add(mj);
                }
                else
                {
                    mjlist1.Sort();
                }
                switch (dd)
                {
                    case DeskDircetion.当前:
                        break;
                    case DeskDircetion.右边:
                        // Each seat's draw catches and logs its own exception, so a failure on one
                        // side does not stop the other hands from being shown.
                        try
                        {
                            MJCreater.Draw(RightShouPai, mjlist1, Texture_MaJiang);
                        }
                        catch(Exception e)
                        {
                           Common.Log(e.Message);
                           
                        }
                      
                        break;
                    case DeskDircetion.对面:
                      try
                        {
                            MJCreater.Draw(DmShouPai, mjlist1, Texture_MaJiang);
                        }
                      catch (Exception e)
                      {
                          Common.Log(e.Message);
                      }
                        break;
                    case DeskDircetion.左边:
                        try
                        {
                            MJCreater.Draw(LeftShouPai, mjlist1, Texture_MaJiang);
                        }
                        catch(Exception e)
                        {
                            Common.Log(e.Message);
                        }
                        break;
                }
            }
        }
    }

    //胡牌处理我的牌
    private void MyShow(bool isLiju, int i, List<MaJiang> mjlist1, List<GameObject> Shoupai)
    {
        try
        {
            // Uses the same ordering rule as HuPaiShow: the last tile is held out of the sort and
            // put back at the end unless haidigang is set for seat i.
            if (isLiju && !haidigang[i])
            {
                MaJiang mj = mjlist1[mjlist1.Count - 1];
                mjlist1.Remove(mj);
                mjlist1.Sort();
                mjlist1.Add(mj);
            }
            else
            {
                mjlist1.Sort();
            }
            MJCreater.Draw(Shoupai, mjlist1, Texture_MaJiang);

        }

        catch (Exception e)
        {
            Common.Log(e.Message);
        }

    }

    /// <summary>
    /// 胡牌后,所有的牌翻开.
    /// </summary>
    /// <param name="message"></param>
    public IEnumerator FanPai(int index, float time, object message, bool isliuju)
    {
        yield return new WaitForSeconds(time);


        // An index of -1 means no winner to exclude, so every other seat's hand is flipped.
        // Otherwise the winner's direction is skipped.
        DeskDircetion hupaipl = DeskDircetion.当前;
        if (index != -1)
        {
            hupaipl = getPlayerDirection(index);
        }
        for (int j = 0; j < 4; j++)
        {
            // The loop value is cast straight to DeskDircetion, so the four directions are taken
            // as the enum values 0 to 3.
            DeskDircetion dex = (DeskDircetion)j;
            if (dex != hupaipl || index == -1)
            {
                switch (dex)
                {
                    case DeskDircetion.当前:
                        break;
                    case DeskDircetion.右边:
                        // A z rotation of 180 turns the tiles over, and y is lowered to 0.7614 so
                        // the flipped tiles sit on the table. The same is done for the other two
                        // sides with their own y angle.
                        RightRotation.eulerAngles = new Vector3(0, 270, 180);
                        for (int i = 0; i < RightShouPai.Count; i++)
                        {
                            RightShouPai[i].transform.rotation = RightRotation;
                            RightShouPai[i].transform.position = new Vector3(RightShouPai[i].transform.position.x, 0.7614f, RightShouPai[i].transform.position.z);
                        }
                        break;
                    case DeskDircetion.对面:
                        DmRotation.eulerAngles = new Vector3(0, 180, 180);
                        for (int i = 0; i < DmShouPai.Count; i++)
                        {
                            DmShouPai[i].transform.rotation = DmRotation;
                            DmShouPai[i].transform.position = new Vector3(DmShouPai[i].transform.position.x, 0.7614f, DmShouPai[i].transform.position.z);
                        }
                        break;
                    case DeskDircetion.左边:
                        LeftRotation.eulerAngles = new Vector3(0, 90, 180);
                        for (int i = 0; i < LeftShouPai.Count; i++)
                        {
                            LeftShouPai[i].transform.rotation = LeftRotation;
                            LeftShouPai[i].transform.position = new Vector3(LeftShouPai[i].transform.position.x, 0.7614f, LeftShouPai[i].transform.position.z);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 掉线重连处理游戏中数据
    /// </summary>
    protected override void LostConnectDeal()
    {
        Debug.Log("===============LostConnectDeal========");

        // Every tile object in the scene is collected and destroyed, then the list is cleared so
        // later rebuilds start empty.
        AllMjInDesk.AddRange(GetAllMJGameObject());
        AllMjInDesk.ForEach(item =>
        {
            UnityEngine.Object.Destroy(item); //删除场上的所有牌,发牌过程中可能出现场上有牌的情况下,掉线重连后,就有两副牌.
        });
        AllMjInDesk.Clear();

        Debug.Log("=游戏中掉线处理====YeSeObject.Count===" + YeSeObject.Count);
        if (YeSeObject.Count > 0)
        {
            DestroyMj(YeSeObject);
        }

        if (Firewall != null)
        {
            UnityEngine.Object.Destroy(Firewall);
        }

        // The trustee flag is reset only when not in ting and PiaoTingIngType is not -1. The
        // trustee button and its object are removed in every case.
        if (!IsTingPaiIng && PiaoTingIngType != -1)
        {
            IsTuoGuanIng = false;
        }
        TuoGuangButton.active = false;
        if (TuoGuanGO != null)
        {
            UnityEngine.Object.Destroy(TuoGuanGO);
        }

        // ClearData runs last, after the scene objects it might refer to are gone.
        ClearData();
    }

    #region 防踢相关

    /// <summary>
    /// 应用状态改变处理
    /// </summary>
    /// <param name="state"></param>
    protected void OnApplicationPause(bool state)
    {
        // Pausing stores the moment in time1. Resuming measures how long the app was away.
        if (state)
        {
            Debug.Log("============OnApplicationPause=====111======="+ DateTime.Now);
            time1 = DateTime.Now;
        }
        else
        {
            Debug.Log("============OnApplicationPause======2222======" + DateTime.Now);
            time2 = DateTime.Now;
            TimeSpan timeSpan = time2 - time1;
            Debug.Log("============TimeSpan============" + timeSpan);
             // A pause of more than 15 seconds, for example 20, closes the session and reloads
             // scene 0 after 0.9 s. The wall resync below is scheduled on every resume.
             if (timeSpan.TotalSeconds > 15)
            {
                CloseHelp();
                StartCoroutine(delayiphoneback(0.9f));
            }
            StartCoroutine(delayiphonebackPaiQiang(0.9f));
        }

    }

    /// <summary>
    /// 返回游戏
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator delayiphoneback(float time)
    {
        yield return new WaitForSeconds(time);
        // The link is torn down through a new SmartFox wrapper and through SmartClient before
        // reloading. The global flags are set so the first scene starts with the heartbeat enabled
        // and hall data not yet requested.
        LostConnectType = (int)NetWorkErr.CONNECT;
        SmartFox sf = new SmartFox();
        sf.DisConnectServer();
        if (SmartClient.IsConnected())
        {
            SmartClient.Disconnect();
        }
        SmartFox smart = new SmartFox();
        if (smart.IsConnected)
        {
            smart.DisConnectServer();
        }
        GlobalClass.IsStartHeartSend = true;
        GlobalClass.IsRequestHallData = false; //switch scence 之前确保为false;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// 应用状态改变,恢复更新牌墙数量
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator delayiphonebackPaiQiang(float time)
    {
        yield return new WaitForSeconds(time);
        // The wall tile objects on all four sides are counted and compared with PaiQiangNum.
        int num = MyPaiQiang.Count + LeftPaiQiang.Count + DmPaiQiang.Count + RightPaiQiang.Count;
        Debug.Log("====DestoryPaiQiang.DestoryPaiQiang=22222222222==num==" + num + "====PaiQiangNum===" + PaiQiangNum);
        // updatepaiqiang runs once for each extra object. For example, 80 objects against a
        // PaiQiangNum of 74 gives 6 calls. When there are fewer objects than the count, Numb is
        // negative and the loop does not run.
        if (num != PaiQiangNum && num <= 84)
        {
            int Numb = num - PaiQiangNum;
            for (int i = 0; i < Numb; i++)
            {
                updatepaiqiang();
            }
        }
    }

    /// <summary>
    /// 应用状态改变
    /// </summary>
    /// <param name="isFocus"></param>
    protected void OnApplicationFocus(bool isFocus)
    {
    }

    #endregion 防踢相关

    private IEnumerator ZaPaiSopund(bool first)
    {
        yield return new WaitForSeconds(0.9f);

        // The first call with no sound object creates ZPSnd at half the background volume, plays
        // its clip once, and plays the tile clip on HandOutMJMusicObject. Later calls find ZPSnd
        // by name and play a one-shot.
        if (ZaPaiSnd == null && first)
        {
            ZaPaiSnd = new GameObject("ZPSnd");
            ZaPaiSnd.AddComponent<AudioSource>();
            ZaPaiSnd.audio.volume = ConstString.Bgvolume / 2;
            ZaPaiSnd.audio.clip = Resources.Load("MaJiang/sound/dapai/重打加拖动1") as AudioClip;
            ZaPaiSnd.audio.loop = false;
            ZaPaiSnd.audio.Play();
            HandOutMJMusicObject.audio.clip = HandOutMjClip["zhongdapai"];
            HandOutMJMusicObject.audio.Play();
        }
        else
        {
            GameObject.Find("ZPSnd").audio.PlayOneShot(Resources.Load("MaJiang/sound/dapai/zhongdapai") as AudioClip);
        }
    }

    private void DesZaPaiSound(float seconds)
    {
        // The object is destroyed after 7 seconds, but the field is cleared at once. The next
        // ZaPaiSopund(true) can therefore create a fresh ZPSnd.
        if (ZaPaiSnd != null)
        {
            UnityEngine.Object.Destroy(GameObject.Find("ZPSnd"), 7f);
            ZaPaiSnd = null;
        }
    }

    /// <summary>
    /// 销毁游戏中数据, 退出房间时处理
    /// </summary>
    protected override void ChangeRoomClearSence()
    {
        // Each occupied seat loses its hand and its user, then the per-seat data for all 4 seats
        // starting from our own index is cleared.
        for (int i = 0; i < GlobalClass.CurrenDeskInfo.UserList.Length; i++)
        {
            if (GlobalClass.CurrenDeskInfo.UserList[i] != null)
            {
                DestoryHand(i);
                UserLeave(i);
            }
        }
        UserLeaveDataClear((int)GlobalClass.CurrentPlayer.DeskIndex, 4);
        if (LeftHandMan != null)
        {
            UnityEngine.Object.Destroy(LeftHandMan);
        }
        if (LeftHandWoman != null)
        {
            UnityEngine.Object.Destroy(LeftHandWoman);
        }
        // The timer is re-enabled and clearing continues in JiXuClearData. Jumping_BG is created
        // last and stays until our own seat re-enters in UserEnterHelp.
        EnableTimer();
        StartCoroutine(JiXuClearData(0));
        Jumping_BG = UnityEngine.Object.Instantiate(Resources.Load("MaJiang/spare1/Jumping_BG")) as GameObject;
    }
}
