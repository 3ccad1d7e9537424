/*
 * Shows the end-of-match ranking panel and the end-of-round result board for a four-seat tile
 * game, and runs the physics animation that clears the tiles off the table. ShowYiQuanSai writes
 * the four ranking rows from the FirstPlayer to ForthPlayer arrays while they are hidden, then
 * ShowPaiMing reveals them from fourth to first and finally enables the exit button. LiuJu strips
 * behaviours from the hand, fills the JieSuanKuang board with per-seat values arranged by wind,
 * and reveals its columns in steps. It also starts XiPaiDongHua, which makes every tile a falling
 * rigidbody and schedules ShouSuoBxo2, ShouSuoBxo3 and XiPaiShanHou at 2, 4 and 8 seconds. Those
 * three coroutines share the XiPaiBox collider entries and the AllMjInDesk list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Main : GameParent
{
    /// <summary>
    /// Each ranking array uses the same slots: [6] is the desk index handed to GetUserByDeskIndex,
    /// [1] and [2] are formatted with "N0", and [3] and [4] are printed as plain numbers. Every row
    /// is filled while hidden so that ShowPaiMing can reveal the rows one at a time.
    /// </summary>
    private void ShowYiQuanSai()
    {	
        // Hides info slots 0 through 3 inclusive, four slots in all.
        for (int i = 0; i <= 3; i++)
        {
            ShowOrHideInfo(i, false);
        }

        // Hides the YiquanInfoObject tree and every player info object, then switches on every
        // ranking object, so the lines below can hide each row again piece by piece.
        YiquanInfoObject.SetActiveRecursively(false);
        foreach (GameObject ob in PlayerInfoObject.Values)
        {
            ob.active = false;
        }
        foreach (GameObject ob in dicYiQuanSai.Values)
        {
            ob.gameObject.active = true;
        }
        // Head and level are hidden first; the level texture is still assigned below while hidden.
        dicYiQuanSai["first_level"].active = false;
        dicYiQuanSai["first_head"].active = false;

        UserInfo u = GetUserByDeskIndex(FirstPlayer[6]);
        // The texture key is built by concatenation, so a level of 3 looks up "level3";
        // ExpLevel_Textures needs an entry for every level GetExperienceLevel can return.
        int level = Common.GetExperienceLevel(20038400, u.Experience);
        dicYiQuanSai["first_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + level];
        dicYiQuanSai["first_name"].GetComponent<TextMesh>().text = u.NickName;

        dicYiQuanSai["first_name"].active = false;

        // "N0" adds group separators and drops decimals, so 1234567 shows as "1,234,567" under an
        // English culture; the separator follows the current culture.
        dicYiQuanSai["first_chouma"].GetComponent<SpriteText>().Text = FirstPlayer[1].ToString("N0");
        dicYiQuanSai["first_chouma"].active = false;

        dicYiQuanSai["first_gold"].GetComponent<SpriteText>().Text = FirstPlayer[2].ToString("N0");
        dicYiQuanSai["first_gold"].active = false;

        dicYiQuanSai["first_exp"].GetComponent<SpriteText>().Text = FirstPlayer[3].ToString();
        dicYiQuanSai["first_exp"].active = false;

        dicYiQuanSai["first_jiangquan"].GetComponent<SpriteText>().Text = FirstPlayer[4].ToString(); //user 奖券
        dicYiQuanSai["first_jiangquan"].active = false;

        // 第二名
        dicYiQuanSai["second_head"].active = false;
        dicYiQuanSai["second_level"].active = false;
        // The second, third and fourth rows repeat the first row's steps, each with its own array
        // and its own key prefix.
        UserInfo u1 = GetUserByDeskIndex(SecondPlayer[6]);
        int level1 = Common.GetExperienceLevel(20038400, u1.Experience);
        dicYiQuanSai["second_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + level1];
        dicYiQuanSai["second_name"].GetComponent<TextMesh>().text = u1.NickName;
        dicYiQuanSai["second_name"].active = false;
        dicYiQuanSai["second_chouma"].GetComponent<SpriteText>().Text = SecondPlayer[1].ToString("N0");
        dicYiQuanSai["second_chouma"].active = false;
        dicYiQuanSai["second_gold"].GetComponent<SpriteText>().Text = SecondPlayer[2].ToString("N0");
        dicYiQuanSai["second_gold"].active = false;
        dicYiQuanSai["second_exp"].GetComponent<SpriteText>().Text = SecondPlayer[3].ToString();
        dicYiQuanSai["second_exp"].active = false;
        dicYiQuanSai["second_jiangquan"].GetComponent<SpriteText>().Text = SecondPlayer[4].ToString();
        dicYiQuanSai["second_jiangquan"].active = false;
        //第三名
        dicYiQuanSai["third_head"].active = false;
        dicYiQuanSai["third_level"].active = false;
        UserInfo u2 = GetUserByDeskIndex(ThirdPlayer[6]);
        int level2 = Common.GetExperienceLevel(20038400, u2.Experience);
        dicYiQuanSai["third_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + level2];
        dicYiQuanSai["third_name"].GetComponent<TextMesh>().text = u2.NickName;
        dicYiQuanSai["third_name"].active = false;
        dicYiQuanSai["third_chouma"].GetComponent<SpriteText>().Text = ThirdPlayer[1].ToString("N0");
        dicYiQuanSai["third_chouma"].active = false;
        dicYiQuanSai["third_gold"].GetComponent<SpriteText>().Text = ThirdPlayer[2].ToString("N0");
        dicYiQuanSai["third_gold"].active = false;
        dicYiQuanSai["third_exp"].GetComponent<SpriteText>().Text = ThirdPlayer[3].ToString();
        dicYiQuanSai["third_exp"].active = false;
        dicYiQuanSai["third_jiangquan"].GetComponent<SpriteText>().Text = ThirdPlayer[4].ToString();
        dicYiQuanSai["third_jiangquan"].active = false;
        //第四名
        dicYiQuanSai["fourth_head"].active = false;
        dicYiQuanSai["fourth_level"].active = false;
        UserInfo u3 = GetUserByDeskIndex(ForthPlayer[6]);
        int level3 = Common.GetExperienceLevel(20038400, u3.Experience);
        dicYiQuanSai["fourth_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + level3];
        dicYiQuanSai["fourth_name"].GetComponent<TextMesh>().text = u3.NickName;
        dicYiQuanSai["fourth_name"].active = false;
        dicYiQuanSai["fourth_chouma"].GetComponent<SpriteText>().Text = ForthPlayer[1].ToString("N0");
        dicYiQuanSai["fourth_chouma"].active = false;
        dicYiQuanSai["fourth_gold"].GetComponent<SpriteText>().Text = ForthPlayer[2].ToString("N0");
        dicYiQuanSai["fourth_gold"].active = false;
        dicYiQuanSai["fourth_exp"].GetComponent<SpriteText>().Text = ForthPlayer[3].ToString();
        dicYiQuanSai["fourth_exp"].active = false;
        dicYiQuanSai["fourth_jiangquan"].GetComponent<SpriteText>().Text = ForthPlayer[4].ToString();
        dicYiQuanSai["fourth_jiangquan"].active = false;

        // The coroutine gets the dictionary field as its argument. gameStatus becomes Waiting as
        // soon as the coroutine is started, about 5.8 seconds before the reveal ends.
        StartCoroutine(ShowPaiMing(dicYiQuanSai));
        gameStatus = GameStatus.Waiting;
    }

    /// <summary>
    /// The delays add up: the fourth row appears at 0.5 s, the third at 1.3 s, the second at 2.4 s,
    /// the first at 3.8 s, and the exit button at 5.8 s.
    /// </summary>
    private IEnumerator ShowPaiMing(Dictionary<string, GameObject> dicYiQuanSai)
    {
        //粒子效果
        Instantiate(YiquanParticleSystem);

        yield return new WaitForSeconds(0.5f);
        //第四名
        dicYiQuanSai["fourth_head"].active = true;
        dicYiQuanSai["fourth_level"].active = true;
        dicYiQuanSai["fourth_name"].active = true;
        dicYiQuanSai["fourth_chouma"].active = true;
        dicYiQuanSai["fourth_gold"].active = true;
        dicYiQuanSai["fourth_exp"].active = true;
        dicYiQuanSai["fourth_jiangquan"].active = true;

        yield return new WaitForSeconds(0.8f);
        //第三名
        dicYiQuanSai["third_head"].active = true;
        dicYiQuanSai["third_level"].active = true;
        dicYiQuanSai["third_name"].active = true;
        dicYiQuanSai["third_chouma"].active = true;
        dicYiQuanSai["third_gold"].active = true;
        dicYiQuanSai["third_exp"].active = true;
        dicYiQuanSai["third_jiangquan"].active = true;

        yield return new WaitForSeconds(1.1f);
        //第二名
        dicYiQuanSai["second_head"].active = true;
        dicYiQuanSai["second_level"].active = true;
        dicYiQuanSai["second_name"].active = true;
        dicYiQuanSai["second_chouma"].active = true;
        dicYiQuanSai["second_gold"].active = true;
        dicYiQuanSai["second_exp"].active = true;
        dicYiQuanSai["second_jiangquan"].active = true;

        yield return new WaitForSeconds(1.4f);
        //第一名
        dicYiQuanSai["first_head"].active = true;
        dicYiQuanSai["first_level"].active = true;
        dicYiQuanSai["first_name"].active = true;
        dicYiQuanSai["first_chouma"].active = true;
        dicYiQuanSai["first_gold"].active = true;
        dicYiQuanSai["first_exp"].active = true;
        dicYiQuanSai["first_jiangquan"].active = true;

        yield return new WaitForSeconds(2);
        // The button is activated before its click handler is set, and only after all four rows
        // are visible.
        Button_LanPai["yiquantuichu_button"].active = true;
        Common.SetButtonEnable(Button_LanPai["yiquantuichu_button"],
            () =>
            {
                // The handler destroys the button's ButtonAction component, then clears
                // IsYiQuanSai so later LiuJu calls take the non-match branches.
                Destroy(Button_LanPai["yiquantuichu_button"].GetComponent<ButtonAction>());
                GlobalClass.IsYiQuanSai = false;
                // The resolution is reset to 1024x768 windowed only when the width differs;
                // ChangeRightPos is started, not awaited, before ProcessQuit runs.
                if (Screen.width != 1024)
                {
                    Screen.SetResolution(1024, 768, false);
                    StartCoroutine(ChangeRightPos());
                }
                // ShowExitDiag is passed by ref, so ProcessQuit can write to the field itself.
                ProcessQuit(ref ShowExitDiag, "Hall",false);
            }, true);
    }

    /// <summary>
    /// Timeline: 2 s of wait, then cleanup and hint removal, 4 s more, then the board is built. Its
    /// columns appear every 0.3 s, so gold shows at about 7.8 s, before JiXuClearData or
    /// ContinueButton takes over.
    /// </summary>
    private IEnumerator LiuJu()
    {
        UIwindows.ShowUserInfo = false;
        // The hosting object is destroyed only when one exists, so a null reference is skipped.
        if (TuoGuanGO != null)
        {
            Destroy(TuoGuanGO);
        }
        setAllPlayerReadyStatus(false);
        DestoryHuPaiTiShi();
        // The hint is destroyed before this wait and again after the 4 s wait below.
        yield return new WaitForSeconds(2);
        EnableTimer();
        LiuJuTiShi();
     
        RoomTaskInstance.TaskPrizeTip();

        // Removes MjAction and TingPaiAction from each tile in MyShouPai where present, so the
        // hand tiles lose these behaviours before the board appears.
        foreach (GameObject go in MyShouPai)
        {
            if (go.GetComponent<MjAction>() != null)
            {
                Destroy(go.GetComponent<MjAction>());

            }
            if (go.GetComponent<TingPaiAction>() != null)
            {
                Destroy(go.GetComponent<TingPaiAction>());
            }
        }
        RemoveHuPaiTiShi();
        yield return new WaitForSeconds(4);
        // When IsTingPaiIng is set, the last hand tile is reset to ConstString.Scale and put back
        // in the row at x = -20 + (Count-1)*2 + 1.8; with 14 tiles, that is -20 + 26 + 1.8 = 7.8.
        // MyShouPai must not be empty here, or index Count-1 is out of range.
        if (IsTingPaiIng)
        {
            MyShouPai[MyShouPai.Count - 1].transform.localScale = ConstString.Scale;
            MyShouPai[MyShouPai.Count - 1].transform.position = new Vector3(-20 + (MyShouPai.Count -1)* 2f + 1.8f, 1.35f, -25.0f);
        }
        DestoryHuPaiTiShi();
        // The clip is swapped and loop is turned off, so the "liuju" track plays once instead of
        // repeating.
        BGMusicObject.audio.clip = BGClip["liuju"];
        BGMusicObject.audio.Play();
        BGMusicObject.audio.loop = false;
        // Removes any Animation component from player_0 to player_3.
        for (int i = 0; i < 4; i++)
        {
            if (PlayerInfo["player_" + i].GetComponent<Animation>() != null)
            {
                Destroy(PlayerInfo["player_" + i].GetComponent<Animation>());
            }

        }
        StartCoroutine(RecoverNormalColor(0));
        // Switches every board object on, then the lines below turn selected parts off or reset
        // them. XiPaiDongHua(0) runs up to its first yield right here, so the ready lights change
        // in this frame.
        foreach (GameObject ob in JieSuanKuang.Values)
        {
            ob.active = true;
        }

        StartCoroutine(XiPaiDongHua(0));
        JieSuanKuang["js_light_dh"].gameObject.active = false;
        JieSuanKuang["jiesuan_light_down"].gameObject.active = false;
        JieSuanKuang["jiesuan_light_up"].gameObject.active = false;
        JieSuanKuang["biaoji"].active = false;
        // The screen mask starts fully transparent, then "gradient_darken" animates it.
        JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
        JieSuanKuang["pingmuzhezhao"].active = true;
        JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");

        // 188, 158 and 17 divided by 255 give about 0.737, 0.620 and 0.067, the colour in the hex
        // comment.
        var yellow = new Color((float)188 / 255, (float)158 / 255, (float)17 / 255); //#BC9E11ff
        JieSuanKuang["wanjia_East"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_South"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_West"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_North"].gameObject.renderer.material.color = yellow;

        JieSuanKuang["wanjia_self01"].gameObject.active = false;
        JieSuanKuang["hu_level"].gameObject.active = false;
        JieSuanKuang["wanjia_fengwei"].gameObject.active = false;
        JieSuanKuang["count"].gameObject.active = false;
        JieSuanKuang["hujia"].gameObject.active = false;
        // The label text is set while the label is hidden.
        JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = "流局";
        JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["jiesuanpaidian"].animation.Play();
     
        // 赛事模式不需要检测钱包状态
        if (GlobalClass.IsYiQuanSai)
        {
            // In match mode each player's ChouMa grows by the endwalletList entry at their
            // DeskIndex. This happens before the ShowPlayerInfo calls, so the panels show the new
            // totals.
            GlobalClass.CurrentPlayer.ChouMa += endwalletList[(int)(GlobalClass.CurrentPlayer.DeskIndex)];
            RightPlayer.ChouMa += endwalletList[(int)(RightPlayer.DeskIndex)];
            DmPlayer.ChouMa += endwalletList[(int)(DmPlayer.DeskIndex)];
            LeftPlayer.ChouMa += endwalletList[(int)(LeftPlayer.DeskIndex)];
        }
        ShowPlayerInfo(GlobalClass.CurrentPlayer);
        ShowPlayerInfo(RightPlayer);
        ShowPlayerInfo(DmPlayer);
        ShowPlayerInfo(LeftPlayer);

        int gold_East = 0;
        int gold_South = 0;
        int gold_West = 0;
        int gold_North = 0;
        // Places the banker marker over the dealer's wind column at x -11.94, -6.4, -1.0 or 4.5,
        // with y and z fixed. If Eswn matches no case, the marker stays where it was.
        switch (GetUserByDeskIndex(ZhuangJiaIndex).Eswn)
        {
            case ESWN.east:
                JieSuanKuang["zhuang"].transform.position = new Vector3(-11.94217F, 12, -34);
                break;
            case ESWN.south:
                JieSuanKuang["zhuang"].transform.position = new Vector3(-6.4F, 12, -34);
                break;
            case ESWN.west:
                JieSuanKuang["zhuang"].transform.position = new Vector3(-1.0055F, 12, -34);
                break;
            case ESWN.north:
                JieSuanKuang["zhuang"].transform.position = new Vector3(4.500929F, 12, -34);
                break;
        }

        updateNick();
        // Rotates the four seats into the East, South, West and North columns by where the East
        // seat sits relative to the current player. If East is on the right, RightPlayer goes to
        // East, DmPlayer to South, LeftPlayer to West, and the current player to North. If no case
        // matches, all four stay 0 and every column shows desk index 0.
        switch (getPlayerDirection(EastDeskIndex))
        {
            
            case DeskDircetion.当前:
                gold_East = (int)(GlobalClass.CurrentPlayer.DeskIndex);
                gold_South = (int)(RightPlayer.DeskIndex);
                gold_West = (int)(DmPlayer.DeskIndex);
                gold_North = (int)(LeftPlayer.DeskIndex);
                break;
            case DeskDircetion.右边:
                gold_East = (int)(RightPlayer.DeskIndex);
                gold_South = (int)(DmPlayer.DeskIndex);
                gold_West = (int)(LeftPlayer.DeskIndex);
                gold_North = (int)(GlobalClass.CurrentPlayer.DeskIndex);
                break;
            case DeskDircetion.对面:
                gold_East = (int)(DmPlayer.DeskIndex);
                gold_South = (int)(LeftPlayer.DeskIndex);
                gold_West = (int)(GlobalClass.CurrentPlayer.DeskIndex);
                gold_North = (int)(RightPlayer.DeskIndex);
                break;
            case DeskDircetion.左边:
                gold_East = (int)(LeftPlayer.DeskIndex);
                gold_South = (int)(GlobalClass.CurrentPlayer.DeskIndex);
                gold_West = (int)(RightPlayer.DeskIndex);
                gold_North = (int)(DmPlayer.DeskIndex);
                break;

        }

        // minggang, angang, endwalletList and endpointList are all indexed by desk index, so each
        // column reads the entry of the seat mapped to it.
        JieSuanKuang["mg_East"].GetComponent<SpriteText>().Text = minggang[gold_East].ToString();
        JieSuanKuang["mg_South"].GetComponent<SpriteText>().Text = minggang[gold_South].ToString();
        JieSuanKuang["mg_West"].GetComponent<SpriteText>().Text = minggang[gold_West].ToString();
        JieSuanKuang["mg_North"].GetComponent<SpriteText>().Text = minggang[gold_North].ToString();

        JieSuanKuang["ag_East"].GetComponent<SpriteText>().Text = angang[gold_East].ToString();
        JieSuanKuang["ag_South"].GetComponent<SpriteText>().Text = angang[gold_South].ToString();
        JieSuanKuang["ag_West"].GetComponent<SpriteText>().Text = angang[gold_West].ToString();
        JieSuanKuang["ag_North"].GetComponent<SpriteText>().Text = angang[gold_North].ToString();

        // Gold text is turned white only in match mode; otherwise it keeps whatever colour it
        // already had.
        if (GlobalClass.IsYiQuanSai)
        {
            JieSuanKuang["gold_East"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_South"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_West"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_North"].GetComponent<SpriteText>().color = Color.white;
        }
        JieSuanKuang["gold_East"].GetComponent<SpriteText>().Text = endwalletList[gold_East].ToString();
        JieSuanKuang["gold_South"].GetComponent<SpriteText>().Text = endwalletList[gold_South].ToString();
        JieSuanKuang["gold_West"].GetComponent<SpriteText>().Text = endwalletList[gold_West].ToString();
        JieSuanKuang["gold_North"].GetComponent<SpriteText>().Text = endwalletList[gold_North].ToString();

        JieSuanKuang["jy_East"].GetComponent<SpriteText>().Text = endpointList[gold_East].ToString();
        JieSuanKuang["jy_South"].GetComponent<SpriteText>().Text = endpointList[gold_South].ToString();
        JieSuanKuang["jy_West"].GetComponent<SpriteText>().Text = endpointList[gold_West].ToString();
        JieSuanKuang["jy_North"].GetComponent<SpriteText>().Text = endpointList[gold_North].ToString();

        // Every value column is hidden after being filled, so the timed steps below can reveal it
        // one group at a time.
        JieSuanKuang["wanjia_East"].gameObject.active = false;
        JieSuanKuang["wanjia_South"].gameObject.active = false;
        JieSuanKuang["wanjia_West"].gameObject.active = false;
        JieSuanKuang["wanjia_North"].gameObject.active = false;
        JieSuanKuang["huStyleEast"].gameObject.active = false;
        JieSuanKuang["huStyleSouth"].gameObject.active = false;
        JieSuanKuang["huStyleWest"].gameObject.active = false;
        JieSuanKuang["huStyleNorth"].gameObject.active = false;
        JieSuanKuang["mg_East"].gameObject.active = false;
        JieSuanKuang["mg_South"].gameObject.active = false;
        JieSuanKuang["mg_West"].gameObject.active = false;
        JieSuanKuang["mg_North"].gameObject.active = false;
        JieSuanKuang["ag_East"].gameObject.active = false;
        JieSuanKuang["ag_South"].gameObject.active = false;
        JieSuanKuang["ag_West"].gameObject.active = false;
        JieSuanKuang["ag_North"].gameObject.active = false;
        JieSuanKuang["jy_East"].gameObject.active = false;
        JieSuanKuang["jy_South"].gameObject.active = false;
        JieSuanKuang["jy_West"].gameObject.active = false;
        JieSuanKuang["jy_North"].gameObject.active = false;
        JieSuanKuang["gold_East"].gameObject.active = false;
        JieSuanKuang["gold_South"].gameObject.active = false;
        JieSuanKuang["gold_West"].gameObject.active = false;
        JieSuanKuang["gold_North"].gameObject.active = false;
        JieSuanKuang["mingganghu"].gameObject.active = false;
        JieSuanKuang["anganghu"].gameObject.active = false;
        JieSuanKuang["jingyanhu"].gameObject.active = false;

        // Each group appears 0.3 s after the previous one: names, then styles, minggang, angang,
        // jy, and gold last.
        yield return new WaitForSeconds(0.3F);
        JieSuanKuang["wanjia_East"].gameObject.active = true;
        JieSuanKuang["wanjia_South"].gameObject.active = true;
        JieSuanKuang["wanjia_West"].gameObject.active = true;
        JieSuanKuang["wanjia_North"].gameObject.active = true;

        yield return new WaitForSeconds(0.3F);
        JieSuanKuang["huStyleEast"].gameObject.active = true;
        JieSuanKuang["huStyleSouth"].gameObject.active = true;
        JieSuanKuang["huStyleWest"].gameObject.active = true;
        JieSuanKuang["huStyleNorth"].gameObject.active = true;
        yield return new WaitForSeconds(0.3F);
        JieSuanKuang["mg_East"].gameObject.active = true;
        JieSuanKuang["mg_South"].gameObject.active = true;
        JieSuanKuang["mg_West"].gameObject.active = true;
        JieSuanKuang["mg_North"].gameObject.active = true;
        yield return new WaitForSeconds(0.3F);
        JieSuanKuang["ag_East"].gameObject.active = true;
        JieSuanKuang["ag_South"].gameObject.active = true;
        JieSuanKuang["ag_West"].gameObject.active = true;
        JieSuanKuang["ag_North"].gameObject.active = true;
        yield return new WaitForSeconds(0.3F);
        JieSuanKuang["jy_East"].gameObject.active = true;
        JieSuanKuang["jy_South"].gameObject.active = true;
        JieSuanKuang["jy_West"].gameObject.active = true;
        JieSuanKuang["jy_North"].gameObject.active = true;
        yield return new WaitForSeconds(0.3F);
        JieSuanKuang["gold_East"].gameObject.active = true;
        JieSuanKuang["gold_South"].gameObject.active = true;
        JieSuanKuang["gold_West"].gameObject.active = true;
        JieSuanKuang["gold_North"].gameObject.active = true;
        // biaoji is hidden again here, after the reveal.
        JieSuanKuang["biaoji"].active = false;
        // Match mode hands off to JiXuClearData(8); otherwise ContinueButton(5) follows.
        if (GlobalClass.IsYiQuanSai)
        {
            StartCoroutine(JiXuClearData(8));
        }
        else
        {
            StartCoroutine(ContinueButton(5));
        }
    }

    /// <summary>
    /// Lights 0 to 3 stand for the current, right, opposite and left players, and each is on only
    /// while that player is ready. LiuJu passes 0 seconds, so the tile work follows at the next
    /// resume.
    /// </summary>
    private IEnumerator XiPaiDongHua(float seconds)
    {
        if (GlobalClass.CurrentPlayer.IsReady)
        {
            PlayerLights["lights_0"].active = true;
        }
        else
        {
            PlayerLights["lights_0"].active = false;
        }
        if (LeftPlayer.IsReady)
        {
            PlayerLights["lights_3"].active = true;
        }
        else
        {
            PlayerLights["lights_3"].active = false;
        }
        if (DmPlayer.IsReady)
        {
            PlayerLights["lights_2"].active = true;
        }
        else
        {
            PlayerLights["lights_2"].active = false;
        }
        if (RightPlayer.IsReady)
        {
            PlayerLights["lights_1"].active = true;
        }
        else
        {
            PlayerLights["lights_1"].active = false;
        }
        yield return new WaitForSeconds(seconds);
        // Each hand tile goes to layer 0 and copies _Emission and _Color from LeftShouPai[0],
        // which therefore must not be empty.
        MyShouPai.ForEach(item =>
        {
            item.layer = 0;
            //重置自己麻将的明度和颜色
            item.renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));
            item.renderer.material.SetColor("_Color",
                LeftShouPai[0].renderer.material.GetColor("_Color"));
            //防止出现 本来洗牌 牌到哪方的父物件下 重置回我的父物体
            if (item.transform.parent != MySPParent.transform)
            {
                item.transform.parent = MySPParent.transform;
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                item.transform.localPosition = new Vector3(item.transform.position.x, 0.74f, item.transform.position.z);
            }
        });

        // AddRange appends to the list; XiPaiShanHou empties it 8 seconds later.
        AllMjInDesk.AddRange(GetAllMJGameObject());
        Vector3 mjforce;
        // Ensures each non-null tile has a Rigidbody of mass 1, a BoxCollider and a ConstantForce.
        // Force y is reduced by 30 on each call, so a new component goes from (0,0,0) to
        // (0,-30,0), and one already at -30 goes to -60.
        AllMjInDesk.ForEach(item =>
        {
            if (item != null)
            {
                //麻将的刚体
                if (item.GetComponent<Rigidbody>() == null)
                {
                    item.AddComponent<Rigidbody>();
                }
                item.GetComponent<Rigidbody>().mass = 1;
                if (item.GetComponent<BoxCollider>() == null)
                {
                    item.AddComponent<BoxCollider>();
                }
                //额外的推力
                if (item.GetComponent<ConstantForce>() == null)
                {
                    item.AddComponent<ConstantForce>();
                }
                mjforce = item.GetComponent<ConstantForce>().force;
                item.GetComponent<ConstantForce>().force = new Vector3(mjforce.x, mjforce.y - 30, mjforce.z);
                // Turning kinematic off hands the tile to the physics engine, so gravity and the
                // constant force move it.
                item.rigidbody.isKinematic = false;
            }
        });
        // Adds and plays OpenDoor on the table and XiPaiClip on the first collider box, with its
        // sound, in the same frame.
        MJ_Table.animation.AddClip(OpenDoor, "OpenDoor");
        MJ_Table.animation.Play("OpenDoor");
        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["xipai"]);
        XiPaiBox["scalecube_collider"].animation.AddClip(XiPaiClip, "XiPaiDonghua");
        XiPaiBox["scalecube_collider"].animation.Play("XiPaiDonghua");
        // All three coroutines start now: the second box appears at 2 s, the third at 4 s, and
        // cleanup runs at 8 s.
        StartCoroutine(ShouSuoBxo2());
        StartCoroutine(ShouSuoBxo3());
        StartCoroutine(XiPaiShanHou());

        // YeSeObject is passed to DestroyMj only when it has entries.
        if (YeSeObject.Count > 0)
        {
            Common.Log("===========================销毁面片");
            DestroyMj(YeSeObject);
        }
    }

    /// <summary>
    /// After 8 s, destroys every tile in AllMjInDesk and clears the list. It then destroys and
    /// unregisters the three collider boxes, whose entries ShouSuoBxo2 and ShouSuoBxo3 must have
    /// added by then. A fresh EndCollider is registered under "scalecube_collider" so the next
    /// XiPaiDongHua call finds a box to animate.
    /// </summary>
    private IEnumerator XiPaiShanHou()
    {
        yield return new WaitForSeconds(8);
        AllMjInDesk.ForEach(item => { Destroy(item); });
        AllMjInDesk.Clear();
        Destroy(XiPaiBox["scalecube_collider"]);
        XiPaiBox.Remove("scalecube_collider");
        Destroy(XiPaiBox["scalecube_collider2"]);
        XiPaiBox.Remove("scalecube_collider2");
        Destroy(XiPaiBox["scalecube_collider3"]);
        XiPaiBox.Remove("scalecube_collider3");
        GameObject pengzhuang = (GameObject)Instantiate(EndCollider);
        pengzhuang.name = "scalecube_collider";
        pengzhuang.tag = "XiPaiBox";
        XiPaiBox.Add("scalecube_collider", pengzhuang);
    }

    /// <summary>
    /// After 2 s, creates the second box from EndCollider, tags and registers it, and plays
    /// XiPaiClip under the name "XiPaiDonghua2". The key must be free at this point; XiPaiShanHou
    /// frees it at 8 s.
    /// </summary>
    private IEnumerator ShouSuoBxo2()
    {
        yield return new WaitForSeconds(2);
        GameObject pengzhuang2 = (GameObject)Instantiate(EndCollider);
        pengzhuang2.name = "scalecube_collider2";
        pengzhuang2.tag = "XiPaiBox";
        XiPaiBox.Add("scalecube_collider2", pengzhuang2);
        pengzhuang2.animation.AddClip(XiPaiClip, "XiPaiDonghua2");
        pengzhuang2.animation.Play("XiPaiDonghua2");
    }

    /// <summary>
    /// Same as ShouSuoBxo2, but after 4 s, with key "scalecube_collider3" and clip name
    /// "XiPaiDonghua3".
    /// </summary>
    private IEnumerator ShouSuoBxo3()
    {
        yield return new WaitForSeconds(4);
        GameObject pengzhuang3 = (GameObject)Instantiate(EndCollider);
        pengzhuang3.name = "scalecube_collider3";
        pengzhuang3.tag = "XiPaiBox";
        XiPaiBox.Add("scalecube_collider3", pengzhuang3);
        pengzhuang3.animation.AddClip(XiPaiClip, "XiPaiDonghua3");
        pengzhuang3.animation.Play("XiPaiDonghua3");
    }
}
