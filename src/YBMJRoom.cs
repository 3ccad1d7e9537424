/*
 * A room screen for the mahjong game, built on RoomParent. Awake fills the inherited prompt
 * strings, and then the base setup runs. JoinDeskResult decodes the server's reply to a join-desk
 * request. On success it stores the desk in GlobalClass.CurrenDeskInfo, and then it either starts
 * loading the mahjong resources or goes straight to LoadGameLevel. While the resources load,
 * ShowLoading keeps a loading sprite visible until GlobalClass.LoadMaJiangRes turns true, then
 * hides it and calls LoadGameLevel, which picks the scene name from MJType. On failure the Tip2
 * dialog shows a message chosen by the result code, and several overrides just forward to the base
 * class.
 */
using UnityEngine;
using System.Collections;


public class YBMJRoom : RoomParent
{
    /// <summary>
    /// Stays null until a join succeeds, so ShowLoading does nothing until JoinDeskResult creates a
    /// new resource loader here.
    /// </summary>
    private AssetsLoader.MaJiangRes GameRes;
   
    private Hall ParentObject;
    /// <summary>
    /// Chooses the scene name in LoadGameLevel: YanBianMaJiang, the default, gives "YBMJMain", and
    /// DaZhongMaJiang gives "DzmjMain".
    /// </summary>
    public MaJiangType MJType = MaJiangType.YanBianMaJiang;
    public enum MaJiangType
    {
        YanBianMaJiang,
        DaZhongMaJiang
    }
    #region  继承自 父类
    /// <summary>
    /// Every string is assigned before base.Awake, so they are already set when the base setup
    /// runs.
    /// </summary>
    public override void Awake()
    {

        // Built from GlobalClass.CurrentRoomInfo.Tax, so the room info must be set before Awake.
        // With a Tax of 100 the text quotes 100 coins for the normal table and 200 for the doubled
        // one.
        enterRoomInfo = "本房间每局游戏结束后，普通场您至少消耗" + GlobalClass.CurrentRoomInfo.Tax + "金币,加倍场至少消耗" + GlobalClass.CurrentRoomInfo.Tax * 2 + "金币";
        enterRoomInfo1 = "在本游戏房间中，每局游戏结束后您将至少消耗";
        yaoqingstr = "邀请与您一起游戏，您是否同意？";
        vipCreatstr1 = "您无法使用此功能，请开通红钻或皇冠会员";
        vipCreatstr2 = "您无法使用此功能，请开通皇冠会员";
        KickUserTipstr1_1 = "您被";
        KickUserTipstr1_2 = "用户【";
        KickUserTipstr1_3 = "】请出桌子，开通";
        KickUserTipstr1_4 = "，拥有强大的踢人功能！";
        KickUserTipstr11 = "您被会员请离桌子，开通会员，立刻拥有踢人功能！";
        KickUserTipstr2 = "由于您长时间未准备，系统已经自动将您请出游戏！";
        KickUserTipstr3 = "您的金币不足，无法继续游戏！";
        KickUserTipstr4 = "比赛已经结束！";
        blackListPlayer = "是您的黑名单用户，您是否要坐在此桌？";
        deskfullstr = "该桌子人数已满";
        matchTipstr = "比赛正在进行中，参加比赛赢好礼！";
        matchmoneyLimitstr = "您的金币不足,无法进入！";
        MatchLeftTime = "小时";
        MatchLeftTime1 = "分";
        moenylimit = "无限制";
        lostconnect1 = "连接服务器失败.........";
        lostconnect2 = "网络不给力，请重新登陆...";
        base.Awake();
    }
    #endregion




    #region 网路数据包基本处理

    public override void OnRoomList(Hashtable roomList)
    {
        base.OnRoomList(roomList);
    }

    #endregion


    #region 加载游戏场景配置资源
    //显示加载效果
    public override void ShowLoading()
    {
        // With no loader yet, no join has succeeded, so there is nothing to show or load.
        if (GameRes != null)
        {
            // LoadMaJiangRes is the signal that loading is done. While it is false the sprite is
            // switched on only if it is not already active, which avoids calling SetActive every
            // time.
            if (!GlobalClass.LoadMaJiangRes)
            {
                int fangX = (int)(GameRes.LoadingProgress*8)%8;
                if (!Loading_Sprite.activeInHierarchy)
                {
                    NGUITools.SetActive(Loading_Sprite, true);
                }
            }
            else
            {
                // After loading, the sprite is hidden and the level is loaded. LoadGameLevel runs
                // on each call made while the flag is true and GameRes is set.
                if (Loading_Sprite.activeInHierarchy)
                {
                    NGUITools.SetActive(Loading_Sprite, false);
                }
                LoadGameLevel();
            }
        }
    }
    #endregion

    #region 处理游戏大厅显示牌桌列表
    protected override void ShowDesktopsList()
    {
        base.ShowDesktopsList();
    }

    #endregion

    #region 玩家选择游戏动作
    //弹出框点击加入游戏按钮，发送数据包
    public override void PopupItem()
    {
        base.PopupItem();
    }
    //聊天，发送信息
    public override void Chatsubmit()
    {
        base.Chatsubmit();
    }
    #endregion
    #region 处理网络数据接收包，然后发消息给相关脚本,以便分脚本处理报文
    /// <summary>
    /// The message must be a byte array, and the cast throws otherwise. DataParse.AnalysisData
    /// decodes it into JoinGameDeskResult.
    /// </summary>
    public void JoinDeskResult(object message)
    {
        MessageStruct.JoinGameDeskResult joindeskResult = DataParse.AnalysisData<MessageStruct.JoinGameDeskResult>((byte[])message);
        Common.Log("加入桌子结果：" + joindeskResult.result + "__桌子ID:" + joindeskResult.deskId);
        // The raw code is cast to RoomDeskID.JoinDeskError. The cast value serves both the success
        // test and the text shown in the dialogs below.
        RoomDeskID.JoinDeskError result = (RoomDeskID.JoinDeskError)joindeskResult.result;
        if (result == RoomDeskID.JoinDeskError.成功坐下)
        {
            // Find returns null when the desk id is absent from the list: the join is then over
            // without a desk to enter, so another desk can be tried.
            ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => item.DeskID == joindeskResult.deskId);
            if (desk == null) { IsJoinDeskIng = false; return; }
            Debug.Log("=================---成功坐下--------========" + desk.moneylimi + "clientdesk.DeskID:::" + desk.DeskID);
            GlobalClass.CurrenDeskInfo = desk;
            // Each successful join creates a fresh loader and replaces any earlier one.
            GameRes = new AssetsLoader.MaJiangRes();
            if (!GlobalClass.LoadMaJiangRes)
            {
                Debug.Log("=================---LoadMaJiangRes--------========");
                flag = false;//关闭网路更新轮训
                // Load runs as a coroutine across frames. ShowLoading then waits for
                // GlobalClass.LoadMaJiangRes before moving on.
                StartCoroutine(GameRes.Load());
            }
            else
            {
                // When the resources are already loaded, the loader is not started and the scene
                // is loaded at once.
                LoadGameLevel();
                Debug.Log("=================---LoadGameLevel--------========");
            }
        }
        else
        {
            ClientDeskInfo desk = GlobalClass.RoomDeskList.Find(item => item.DeskID == joindeskResult.deskId);
            IsJoinDeskIng = false;//设置当前不处于加入桌子爱你状态
            MessageBufferStruct msg = new MessageBufferStruct();
            msg.MsgType = MsgDialogType.Infomation;
            // Each failure branch runs the same dialog sequence: open Tip2, play "creatRoom", set
            // the text, clear isShowjoindesktip, and bind both buttons. Assigning onClick with "="
            // replaces the handlers from an earlier failure instead of adding to them.
            if (joindeskResult.result == 65)
            {
                NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                Tip2_content.GetComponent<UILabel>().text = "抱歉，本桌有玩家将您加入了黑名单，请选择其它桌就座。";
                isShowjoindesktip = false;
                UIEventListener.Get(Tip2_confirm).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                };
                UIEventListener.Get(TIp2_close).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                };
            }
            else if (joindeskResult.result == 53)
            {
                NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                Tip2_content.GetComponent<UILabel>().text = "此桌已有相同IP玩家，请选择其他游戏桌！";
                isShowjoindesktip = false;
                UIEventListener.Get(Tip2_confirm).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                };
                UIEventListener.Get(TIp2_close).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                };
            }
            else if (joindeskResult.result == 68)
            {
                NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                // The limit is divided by 10000 so it reads in units of 万. For example, a
                // moneylimi of 50000 shows as 5.
                Tip2_content.GetComponent<UILabel>().text = "您的金币少于" + desk.moneylimi / 10000 + "万,无法参与游戏！";
                isShowjoindesktip = false;
                UIEventListener.Get(Tip2_confirm).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                };
                UIEventListener.Get(TIp2_close).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                };
            }
            else if (joindeskResult.result == 52)
            {
                // For code 52 the text is the enum name of the result. Both confirm and close also
                // call Creatdesk after playing the closing animation.
                NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                Tip2_content.GetComponent<UILabel>().text = result.ToString();
                isShowjoindesktip = false;
                UIEventListener.Get(Tip2_confirm).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                    Creatdesk();
                    Debug.Log("======joindeskResult.result == 52====");
                };
                UIEventListener.Get(TIp2_close).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                    Creatdesk();
                    Debug.Log("======joindeskResult.result == 52====");
                };
            }
            else
            {
                // Any other code shows result.ToString(), which is the enum member name or, for a
                // value with no named member, the number itself.
                NGUITools.SetActive(Tip2, true);
                Tip2.animation.Play("creatRoom");
                Tip2_content.GetComponent<UILabel>().text = result.ToString();
                isShowjoindesktip = false;
                UIEventListener.Get(Tip2_confirm).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                };
                UIEventListener.Get(TIp2_close).onClick = (go) =>
                {
                    Tip2.animation.Play("creatRoom1");
                };
            }
        }
    }




    /// <summary>
    /// IsStartHeartSend is set before the scene change. Both branches load the same "MJ_Loading"
    /// scene, and only the name left in GlobalClass.LoadLevelName differs.
    /// </summary>
    void LoadGameLevel()
    {
        GlobalClass.IsStartHeartSend = true;
        if (MJType == MaJiangType.YanBianMaJiang)
        {
            GlobalClass.LoadLevelName = "YBMJMain";
            Application.LoadLevel("MJ_Loading");
        }
        else
        {
            GlobalClass.LoadLevelName = "DzmjMain";
            Application.LoadLevel("MJ_Loading");
        }
    }
    #endregion
}
