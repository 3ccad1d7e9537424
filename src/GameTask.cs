/*
 * Tracks a daily play-count mission with three reward tiers and keeps its button, its detail
 * panel, the in-game prompt labels on GameParent and a reward popup in step with server messages.
 * ResponseMissionCount stores the three game-count thresholds, and ResponseRoomConfig stores the
 * reward amounts and current count. ResponseRoomConfig compares the two, so the thresholds should
 * arrive first. ResponseGameCount then updates the count after each game. ResponsePrizeType
 * records which tier was earned and broadcasts a notice, and TaskPrizeTip later shows that reward
 * once in a popup. UpdateTaskContent is the shared refresh that chooses the tier and rewrites
 * every label.
 */
using UnityEngine;

public class GameTask
{
    /// <summary>
    /// Owner whose myMissionContent text meshes show the compact remaining-games prompt.
    /// </summary>
    private GameParent GameMain;
    /// <summary>
    /// Server room config: current game count, VIP percentage and the coin and lottery rewards for
    /// each tier (the _20, _40 and _80 fields).
    /// </summary>
    private MessageStruct.GameCountRoomConfig RoomConfig;
    /// <summary>
    /// The three thresholds. Tier one applies while gameCount is below taskOneCount, tier two below
    /// taskTwoCount, and tier three otherwise.
    /// </summary>
    private MessageStruct.TaskCount MissionDoneCount;

    public GameObject Mission_Button;
    public GameObject Mission_Content;

    /// <summary>
    /// First byte of the last prize message (2, 4 or 8). A value of 0 means no reward popup is
    /// pending.
    /// </summary>
    public int Mission_Type;

    /// <summary>
    /// Popup built by TaskPrizeTip and removed by DestroyMissionTip.
    /// </summary>
    private GameObject Mission_Tip;

    public GameTask(GameParent gameMain)
    { 
        GameMain = gameMain;
    }

    public void ResponseMissionCount(object message)
    {
        Debug.Log("==================ResponseMissionCount===============");
        // Replaces the thresholds. Later tier choices in every other method read these values.
        MissionDoneCount = DataParse.AnalysisData<MessageStruct.TaskCount>((byte[])message);
        Debug.Log("===========================================MissionDoneCount:" + MissionDoneCount.taskOneCount + "=====" + MissionDoneCount.taskTwoCount + "======" + MissionDoneCount.taskThreeCount);
    }

    public void ResponseRoomConfig(object message)
    {
        Debug.Log("==================ResponseRoomConfig===============");
        RoomConfig = DataParse.AnalysisData<MessageStruct.GameCountRoomConfig>((byte[])message);

        // The button and panel prefabs are created only once, and only for game ID 20038400. Later
        // calls reuse the existing objects.
        int gamdId = 0;
        if(Mission_Button == null)
        {
            gamdId = GlobalClass.CurrentRoomInfo.GameID;
            switch (gamdId)
            {
                case 20038400:
                    Mission_Button = (GameObject)GameObject.Instantiate(Resources.Load("MaJiang/spare1/mision_btn"));
                    break;
            }
        }

        if(Mission_Content == null)
        {
            gamdId = GlobalClass.CurrentRoomInfo.GameID;
            switch (gamdId)
            {
                case 20038400:
                    Mission_Content = (GameObject)GameObject.Instantiate(Resources.Load("MaJiang/spare1/mision_content"));
                    break;
            }
        }
       
        
        if(Mission_Content.active)
        {
            var vipPercents = Common.FindChild(Mission_Content, "VIP_percent");
            var jumpHall = Common.FindChild(Mission_Content, "mision_jump");
            var blueMemberjump = Common.FindChild(Mission_Content, "mision_bluedaiament_jump");
            var blueMemberjumpURL = Common.FindChild(Mission_Content, "mision_bluediament_jumpURL");

            vipPercents.GetComponent<SpriteText>().Text = (RoomConfig.vipProPor).ToString();
            jumpHall.GetComponent<ButtonAction>().OnClicked = delegate
            {
                Application.OpenURL(Config.GetInstance().GetNodeValue("Config/Hall/MissionUrl"));
            };
            blueMemberjump.GetComponent<ButtonAction>().OnClicked = delegate
            {
                LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/BlueDiamondMemberUrl"));
            };
            blueMemberjumpURL.GetComponent<ButtonAction>().OnClicked = delegate
            {
                LoginSite.JumpUrl(UrlConfig.Instance.GetNode("URlConfig/IndexUrl") + Config.GetInstance().GetNodeValue("Config/Hall/BlueDiamondMemberUrl"));
            };
        }
        // Fills the labels before the completion check below, which may overwrite the prompt with
        // the all-done message.
        UpdateTaskContent();
        Debug.Log("RoomConfig.gameCount:" + RoomConfig.gameCount + "_____"+MissionDoneCount.taskThreeCount);
        // Uses the final threshold. While the count is below it the button toggles the panel, and
        // once it is reached the mission is treated as finished for the day.
        if(RoomConfig.gameCount < MissionDoneCount.taskThreeCount)
        {
            Common.FindChild(Mission_Button,"mision_compleat").GetComponent<MeshRenderer>().enabled = false;
            var missionBtnAction = Mission_Button.GetComponent<ButtonAction>();
            // The ButtonAction may have been removed by an earlier all-done branch, so it is added
            // back before its handler is assigned.
            if(missionBtnAction== null)
            {
                Mission_Button.AddComponent<ButtonAction>();
            }
            Mission_Button.GetComponent<ButtonAction>().OnClicked = delegate
            {
                // Opening the panel refreshes it first so the numbers match the current count.
                // Closing it does not refresh.
                if(Mission_Content.active)
                {
                    Mission_Content.SetActiveRecursively(false);
                }
                else
                {
                    Mission_Content.SetActiveRecursively(true);
                    UpdateTaskContent();
                }

            };
            Debug.Log("RoomConfig.gameCount:111111");
        }
        else
        {
            // Replaces the prompt with the all-done text in orange and hides the count, coin and
            // lottery labels.
            GameMain.myMissionContent.GetComponent<TextMesh>().text = "今日任务已全部完成";
            GameMain.myMissionContent.GetComponent<TextMesh>().color = new Color(244f/255, 145f/255, 0);
            GameMain.myMissionContent_jushu.GetComponent<TextMesh>().renderer.enabled = false;
            GameMain.myMissionContent_jinbi.GetComponent<TextMesh>().renderer.enabled = false;
            GameMain.myMissionContent_jiangquan.GetComponent<TextMesh>().renderer.enabled = false;
            // Removing ButtonAction makes the button stop responding to clicks.
            var missionBtnAction= Mission_Button.GetComponent<ButtonAction>();
            if (missionBtnAction != null)
            {
                GameObject.Destroy(missionBtnAction);
            }
            Debug.Log("RoomConfig.gameCount:22222");
        }
        // The panel always starts hidden after a config update. The button reopens it.
        Mission_Content.SetActiveRecursively(false);
        
    }
    public void ResponsePrizeType(object message)
    {
        byte[] data = (byte[])message;
        // Mission type 2 selects tier one (money_20, jiangquan_20, taskOneCount), 4 selects tier
        // two and 8 selects tier three. Any other value leaves every reward at 0.
        Mission_Type = data[0];
        Debug.Log("==============+++++++++++++++++++++mission_type:" + Mission_Type);
        MessageStruct.taskSystemTip system;
        system = default(MessageStruct.taskSystemTip);
        var NickName = GlobalClass.CurrentPlayer.NickName;
        var GameName = string.Empty;
        var Coin = string.Empty;
        int playCount = 0;
        int getMoney = 0;
        int getLottery = 0;
        int gameId = GlobalClass.CurrentRoomInfo.GameID;
        switch (gameId)
        {
            case 20038400:
                GameName = "延边麻将";
                break;
            case 10101010:
                GameName = "延边红十";
                break;

        }
        // Reuses gameId to hold the room's coin level, which is printed in the notice.
        gameId = GlobalClass.CurrentRoomInfo.Coin;
        Coin = gameId.ToString();
        switch (Mission_Type)
            {
                case 2:
                    getMoney = RoomConfig.money_20;
                    getLottery = RoomConfig.jiangquan_20;
                    playCount = MissionDoneCount.taskOneCount;
                    break;
                case 4:
                    getMoney = RoomConfig.money_40;
                    getLottery = RoomConfig.jiangquan_40;
                    playCount = MissionDoneCount.taskTwoCount;
                    break;
                case 8:
                    getMoney = RoomConfig.money_80;
                    getLottery = RoomConfig.jiangquan_80;
                    playCount = MissionDoneCount.taskThreeCount;
                    break;
            }

            
            var content = string.Empty;
            // With an unknown mission type, playCount stays 0. The method then returns here
            // without sending unless some threshold is also 0.
            if (!(playCount == MissionDoneCount.taskOneCount || playCount == MissionDoneCount.taskTwoCount || playCount == MissionDoneCount.taskThreeCount))
            {
                return;
            }
            // A reward kind of 0 is left out of the notice. If both are non-zero, both are listed,
            // for example "…500金币 + 3张奖券."
            if (getLottery == 0)
            {
                content = "【任务】恭喜【" + NickName + "】在" + GameName + Coin + "金币场完成" + playCount + "局,奖励:" + getMoney + "金币.";
            }
            else if (getMoney == 0)
            {
                content = "【任务】恭喜【" + NickName + "】在" + GameName + Coin + "金币场完成" + playCount + "局,奖励:" + getLottery + "张奖券.";
            }
            else
            {
                content = "【任务】恭喜【" + NickName + "】在" + GameName + Coin + "金币场完成" + playCount + "局,奖励:" + getMoney + "金币 + " + getLottery + "张奖券.";
            }

            system.Content = content;
            SmartFox sendSystemTip = new SmartFox();
            // Sends the notice as a taskSystemTip struct through a new SmartFox instance, with the
            // two numeric arguments as given.
            sendSystemTip.SendData<MessageStruct.taskSystemTip>(system, 200, 600);
    }
    public void ResponseGameCount(object message)
    {
        MessageStruct.PlayCount playCount = DataParse.AnalysisData<MessageStruct.PlayCount>((byte[])message);
        Debug.Log("======================update game count:" + playCount.playCount);
        // Only the count is updated here. The labels are refreshed when the panel is next opened
        // or when UpdateTaskContent is otherwise called.
        RoomConfig.gameCount = playCount.playCount;

        // Equality means the final tier was just reached, so the all-done prompt replaces the
        // counters and the button stops working, as in ResponseRoomConfig.
        if (RoomConfig.gameCount == MissionDoneCount.taskThreeCount)
        {
            GameMain.myMissionContent.GetComponent<TextMesh>().text = "今日任务已全部完成";
            GameMain.myMissionContent.GetComponent<TextMesh>().color = new Color(244f / 255, 145f / 255, 0);
            GameMain.myMissionContent_jushu.GetComponent<TextMesh>().renderer.enabled = false;
            GameMain.myMissionContent_jinbi.GetComponent<TextMesh>().renderer.enabled = false;
            GameMain.myMissionContent_jiangquan.GetComponent<TextMesh>().renderer.enabled = false;
            var missionBtnAction = Mission_Button.GetComponent<ButtonAction>();
            if (missionBtnAction != null)
            {
                GameObject.Destroy(missionBtnAction);
            }
        }
        else if(RoomConfig.gameCount == 1)
        {
            Common.FindChild(Mission_Button, "mision_compleat").GetComponent<MeshRenderer>().enabled = false;
            var missionBtnAction = Mission_Button.GetComponent<ButtonAction>();
            if (missionBtnAction == null)
            {
                Mission_Button.AddComponent<ButtonAction>();
                Mission_Button.GetComponent<ButtonAction>().OnClicked = delegate
                {
                    if (Mission_Content.active)
                    {
                        Mission_Content.SetActiveRecursively(false);
                    }
                    else
                    {
                        Mission_Content.SetActiveRecursively(true);
                        UpdateTaskContent();
                    }

                };
            }
        }

    }

    /// <summary>
    /// Rewrites the panel (if visible), the GameParent prompt labels and the button counters from
    /// RoomConfig.gameCount and the thresholds. The tier is the first threshold above the count.
    /// For example, with thresholds 20/40/80 and a count of 25, the target is 40 with the _40
    /// rewards, and the prompt shows 15局.
    /// </summary>
    public void UpdateTaskContent()
    {
       
        // Nothing has been created before the first room config for a supported game, so there is
        // nothing to update.
        if(Mission_Button == null)
        {
            return;
        }

        if (Mission_Content.active)
        {
            var duiju1 = Common.FindChild(Mission_Content, "duiju1");
            var duiju1_ = Common.FindChild(Mission_Content, "duiju1_");
            var prizent_money = Common.FindChild(Mission_Content, "prizent_money");
            var prizent_lottery = Common.FindChild(Mission_Content, "prizent_lottery");
            duiju1.GetComponent<SpriteText>().Text = RoomConfig.gameCount.ToString();
            // The panel shows the current count, the next target and that tier's rewards.
            if (RoomConfig.gameCount < MissionDoneCount.taskOneCount)
            {
                duiju1_.GetComponent<SpriteText>().Text = MissionDoneCount.taskOneCount.ToString();
                prizent_money.GetComponent<SpriteText>().Text = RoomConfig.money_20.ToString();
                prizent_lottery.GetComponent<SpriteText>().Text = RoomConfig.jiangquan_20.ToString();
            }

            else if (RoomConfig.gameCount < MissionDoneCount.taskTwoCount)
            {
                duiju1_.GetComponent<SpriteText>().Text = MissionDoneCount.taskTwoCount.ToString();
                prizent_money.GetComponent<SpriteText>().Text = RoomConfig.money_40.ToString();
                prizent_lottery.GetComponent<SpriteText>().Text = RoomConfig.jiangquan_40.ToString();
            }
            else
            {
                duiju1_.GetComponent<SpriteText>().Text = MissionDoneCount.taskThreeCount.ToString();
                prizent_money.GetComponent<SpriteText>().Text = RoomConfig.money_80.ToString();
                prizent_lottery.GetComponent<SpriteText>().Text = RoomConfig.jiangquan_80.ToString();
            }
        }
        
        // In tier one, a zero reward hides its label and swaps in a spaced template so the
        // remaining labels line up. When coins are zero, the lottery label moves to a fixed
        // position in the coin slot. Tiers two and three do not hide zero rewards.
        if (RoomConfig.gameCount < MissionDoneCount.taskOneCount)
        {
            GameMain.myMissionContent_jushu.GetComponent<TextMesh>().text = (MissionDoneCount.taskOneCount - RoomConfig.gameCount).ToString() + "局";
            GameMain.myMissionContent_jinbi.GetComponent<TextMesh>().text = RoomConfig.money_20.ToString() + "金币";
            GameMain.myMissionContent_jiangquan.GetComponent<TextMesh>().text = RoomConfig.jiangquan_20.ToString() + "奖券";
            Debug.Log("=============RoomConfig.money_20======" + RoomConfig.money_20 + "===RoomConfig.jiangquan_20==" + RoomConfig.jiangquan_20);
            if (RoomConfig.money_20 == 0)
            {
                GameMain.myMissionContent_jinbi.GetComponent<TextMesh>().renderer.enabled = false;
                GameMain.myMissionContent_jiangquan.transform.localPosition = new Vector3(0.6f, 3.22f, 0.172f);
                GameMain.myMissionContent.GetComponent<TextMesh>().text = "再完成         ,可获                   ";
            }
            if (RoomConfig.jiangquan_20 == 0)
            {
                GameMain.myMissionContent_jiangquan.GetComponent<TextMesh>().renderer.enabled = false;
                GameMain.myMissionContent.GetComponent<TextMesh>().text = "再完成         ,可获                   ";
            }
        }

        else if (RoomConfig.gameCount < MissionDoneCount.taskTwoCount)
        {
            GameMain.myMissionContent_jushu.GetComponent<TextMesh>().text = (MissionDoneCount.taskTwoCount - RoomConfig.gameCount).ToString() + "局";
            GameMain.myMissionContent_jinbi.GetComponent<TextMesh>().text = RoomConfig.money_40.ToString() + "金币";
            GameMain.myMissionContent_jiangquan.GetComponent<TextMesh>().text = RoomConfig.jiangquan_40.ToString() + "奖券";
        }
        else
        {
            // At or beyond the final threshold the subtraction can reach 0 or go negative.
            GameMain.myMissionContent_jushu.GetComponent<TextMesh>().text = (MissionDoneCount.taskThreeCount - RoomConfig.gameCount).ToString() + "局";
            GameMain.myMissionContent_jinbi.GetComponent<TextMesh>().text = RoomConfig.money_80.ToString() + "金币";
            GameMain.myMissionContent_jiangquan.GetComponent<TextMesh>().text = RoomConfig.jiangquan_80.ToString() + "奖券";
        }

        // The button's own counters show current/target. The remaining-games prompt is written
        // again with the same value computed above.
        var missionText = Common.FindChild(Mission_Button, "duiju");
        var misionDone = Common.FindChild(Mission_Button, "duiju_");
        missionText.GetComponent<SpriteText>().Text = RoomConfig.gameCount.ToString();
        if (RoomConfig.gameCount < MissionDoneCount.taskOneCount)
        {
            misionDone.GetComponent<SpriteText>().Text = MissionDoneCount.taskOneCount.ToString();
            GameMain.myMissionContent_jushu.GetComponent<TextMesh>().text = (MissionDoneCount.taskOneCount - RoomConfig.gameCount).ToString()+"局";
        }

        else if (RoomConfig.gameCount < MissionDoneCount.taskTwoCount)
        {
            misionDone.GetComponent<SpriteText>().Text = MissionDoneCount.taskTwoCount.ToString();
            GameMain.myMissionContent_jushu.GetComponent<TextMesh>().text = (MissionDoneCount.taskTwoCount - RoomConfig.gameCount).ToString() + "局";
        }
        else
        {
            misionDone.GetComponent<SpriteText>().Text = MissionDoneCount.taskThreeCount.ToString();
            GameMain.myMissionContent_jushu.GetComponent<TextMesh>().text = (MissionDoneCount.taskThreeCount - RoomConfig.gameCount).ToString() + "局";
        }
        
    }

    public void DestroyMissionTip()
    {
        if(Mission_Tip != null)
        {
            GameObject.Destroy(Mission_Tip);
        }
    }
    /// <summary>
    /// 奖励提示
    /// </summary>
    public void TaskPrizeTip()
    {
        
        Debug.Log("奖励提示——————————————-");
        // Mission_Type is cleared first, so each prize message yields at most one popup.
        if (Mission_Type != 0)
        {
            Mission_Type = 0;
            int gamdId = GlobalClass.CurrentRoomInfo.GameID;
            switch (gamdId)
            {
                case 20038400:
                    // Only game ID 20038400 creates the popup. The object named "Effect" is
                    // destroyed 4 seconds later.
                    Mission_Tip = (GameObject)GameObject.Instantiate(Resources.Load("MaJiang/spare1/MIssionTip"));
                    GameObject.Destroy(GameObject.Find("Effect"), 4);
                    break;

            }
            var mission_money = Common.FindChild(Mission_Tip, "mision_money");
            var mission_prizent = Common.FindChild(Mission_Tip, "mision_prizent");
            var mission_persent = Common.FindChild(Mission_Tip, "mision_persent");
            var mission_persent_ = Common.FindChild(Mission_Tip, "mision_persent_");

            // Non-VIP players see 0 instead of the VIP bonus percentage.
            if (GlobalClass.CurrentPlayer.IsVIP > 0)
            {
                mission_persent.GetComponent<SpriteText>().Text = RoomConfig.vipProPor.ToString();
                mission_persent_.GetComponent<SpriteText>().Text = RoomConfig.vipProPor.ToString();
            }
            else
            {
                mission_persent.GetComponent<SpriteText>().Text = "0";
                mission_persent_.GetComponent<SpriteText>().Text = "0";
            }
            // The reward is picked by exact match of the count with a threshold. If none match,
            // the popup keeps its prefab text.
            if (RoomConfig.gameCount == MissionDoneCount.taskOneCount)
            {
                mission_money.GetComponent<SpriteText>().Text = RoomConfig.money_20.ToString();
                mission_prizent.GetComponent<SpriteText>().Text = RoomConfig.jiangquan_20.ToString();
            }
            if (RoomConfig.gameCount == MissionDoneCount.taskTwoCount)
            {
                mission_money.GetComponent<SpriteText>().Text = RoomConfig.money_40.ToString();
                mission_prizent.GetComponent<SpriteText>().Text = RoomConfig.jiangquan_40.ToString();
            }
            if (RoomConfig.gameCount == MissionDoneCount.taskThreeCount)
            {
                mission_money.GetComponent<SpriteText>().Text = RoomConfig.money_80.ToString();
                mission_prizent.GetComponent<SpriteText>().Text = RoomConfig.jiangquan_80.ToString();
            }
        }
    }
}
