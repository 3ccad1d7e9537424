/*
 * Runs the end-of-round settlement board. ShowPlayerWinLost fills per-seat labels and counts from
 * the round's result lists, matching each compass seat to a desk index, and then reveals the board
 * in timed steps. After that it hands off either to ContinueButton, which waits for the player to
 * continue or leave, or, in IsYiQuanSai mode, straight to JiXuClearData. JiXuClearData empties the
 * shared per-round lists (minggang, angang, endpointList, endwalletList and the fan collections),
 * tears down the board through HidenJieSuanKuang and calls SendReady. The board reads those lists
 * by desk index, so the clear must happen only after the reveal has read them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Main GameObject
/// </summary>
public partial class Main : GameParent
{
    /// <summary>
    /// Coroutine that shows one round's result. winindex and loseindex are desk indexes resolved
    /// through GetUserByDeskIndex, and loseindex is read only when isZiMo is false. From the first
    /// yield to the last, the waits add up to 0.3 + 0.3 + 0.3 + 0.3 + 0.3 + 0.5 + 0.5 = 2.5
    /// seconds, and the closing hand-off then adds its own delay.
    /// </summary>
    private IEnumerator ShowPlayerWinLost(int winindex, int loseindex, bool isZiMo)
    {
        // The gold-coin animation and highlight start first, and the 0.3 second wait below lets
        // them play before any table content appears.
        JieSuanKuang["jiesuanjinbi"].gameObject.SetActive(true);
        JieSuanKuang["jiesuan_yellowlight3"].gameObject.SetActive(true);
        JieSuanKuang["jiesuanjinbi"].gameObject.animation.Play();

        yield return new WaitForSeconds(0.3f);

        // The direction headers, jiesuanxinxi and zhuang stay on for the rest of the coroutine.
        // The per-seat cells and the three winner total fields switched on here are turned off
        // again further down, before the staged reveal.
        JieSuanKuang["f_east"].gameObject.SetActive(true);
        JieSuanKuang["f_north"].gameObject.SetActive(true);
        JieSuanKuang["f_south"].gameObject.SetActive(true);
        JieSuanKuang["f_west"].gameObject.SetActive(true);
        JieSuanKuang["jiesuanxinxi"].gameObject.SetActive(true);

        JieSuanKuang["wanjia_East"].gameObject.SetActive(true);
        JieSuanKuang["wanjia_South"].gameObject.SetActive(true);
        JieSuanKuang["wanjia_West"].gameObject.SetActive(true);
        JieSuanKuang["wanjia_North"].gameObject.SetActive(true);
        JieSuanKuang["huStyleEast"].gameObject.SetActive(true);
        JieSuanKuang["huStyleSouth"].gameObject.SetActive(true);
        JieSuanKuang["huStyleWest"].gameObject.SetActive(true);
        JieSuanKuang["huStyleNorth"].gameObject.SetActive(true);

        JieSuanKuang["mg_East"].gameObject.SetActive(true);
        JieSuanKuang["mg_South"].gameObject.SetActive(true);
        JieSuanKuang["mg_West"].gameObject.SetActive(true);
        JieSuanKuang["mg_North"].gameObject.SetActive(true);
        JieSuanKuang["ag_East"].gameObject.SetActive(true);
        JieSuanKuang["ag_South"].gameObject.SetActive(true);
        JieSuanKuang["ag_West"].gameObject.SetActive(true);
        JieSuanKuang["ag_North"].gameObject.SetActive(true);
        JieSuanKuang["jy_East"].gameObject.SetActive(true);
        JieSuanKuang["jy_South"].gameObject.SetActive(true);
        JieSuanKuang["jy_West"].gameObject.SetActive(true);
        JieSuanKuang["jy_North"].gameObject.SetActive(true);
        JieSuanKuang["gold_East"].gameObject.SetActive(true);
        JieSuanKuang["gold_South"].gameObject.SetActive(true);
        JieSuanKuang["gold_West"].gameObject.SetActive(true);
        JieSuanKuang["gold_North"].gameObject.SetActive(true);
        JieSuanKuang["mingganghu"].gameObject.SetActive(true);
        JieSuanKuang["anganghu"].gameObject.SetActive(true);
        JieSuanKuang["jingyanhu"].gameObject.SetActive(true);
        JieSuanKuang["zhuang"].gameObject.SetActive(true);

        // Colour channels are given as 0–255 values divided by 255, so blue is about (0.12, 0.83,
        // 0.98). Every name and result label is reset to yellow here, and only the winner's column
        // is turned blue below.
        Color blue = new Color(31.0f / 255.0f, 211.0f / 255.0f, 249.0f / 255.0f);
        Color yellow = new Color(188.0f / 255.0f, 158.0f / 255.0f, 17.0f / 255.0f);
        JieSuanKuang["wanjia_East"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_South"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_West"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["wanjia_North"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["huStyleEast"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["huStyleSouth"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["huStyleWest"].gameObject.renderer.material.color = yellow;
        JieSuanKuang["huStyleNorth"].gameObject.renderer.material.color = yellow;

        //hu字型；
        JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = string.Empty;
        // The winner's Eswn value picks the column in every switch that follows: label colour, the
        // winner total fields, and which per-seat cells get hidden during the reveal.
        UserInfo winUser = GetUserByDeskIndex(winindex);

        // On a self-draw only the winner gets a label. Otherwise the winner gets one label and the
        // player who fed the win gets another.
        if (isZiMo) // 如果自摸,不用显示点炮
        {
            switch (winUser.Eswn)
            {
                case ESWN.east:
                    JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = "自摸";
                    JieSuanKuang["huStyleEast"].gameObject.renderer.material.color = blue;
                    break;
                case ESWN.south:
                    JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = "自摸";
                    JieSuanKuang["huStyleSouth"].gameObject.renderer.material.color = blue;
                    break;
                case ESWN.west:
                    JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = "自摸";
                    JieSuanKuang["huStyleWest"].gameObject.renderer.material.color = blue;
                    break;
                case ESWN.north:
                    JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = "自摸";
                    JieSuanKuang["huStyleNorth"].gameObject.renderer.material.color = blue;
                    break;
            }
        }
        else // 否则,需要显示谁胡了且谁点炮了;
        {
            switch (winUser.Eswn)
            {
                case ESWN.east:
                    JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = "胡牌";
                    JieSuanKuang["huStyleEast"].renderer.material.color = blue;
                    break;
                case ESWN.south:
                    JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = "胡牌";
                    JieSuanKuang["huStyleSouth"].renderer.material.color = blue;
                    break;
                case ESWN.west:
                    JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = "胡牌";
                    JieSuanKuang["huStyleWest"].renderer.material.color = blue;
                    break;
                case ESWN.north:
                    JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = "胡牌";
                    JieSuanKuang["huStyleNorth"].renderer.material.color = blue;
                    break;
            }
            // The loser's label is written after the winner's. If both resolve to the same seat,
            // the loser's text replaces the winner's, while the colour stays blue. A loser's label
            // keeps the yellow set above.
            UserInfo loseUser = GetUserByDeskIndex(loseindex);
            switch (loseUser.Eswn)
            {
                case ESWN.east:
                    JieSuanKuang["huStyleEast"].GetComponent<TextMesh>().text = "点炮";
                    break;
                case ESWN.south:
                    JieSuanKuang["huStyleSouth"].GetComponent<TextMesh>().text = "点炮";
                    break;
                case ESWN.west:
                    JieSuanKuang["huStyleWest"].GetComponent<TextMesh>().text = "点炮";
                    break;
                case ESWN.north:
                    JieSuanKuang["huStyleNorth"].GetComponent<TextMesh>().text = "点炮";
                    break;
            }
        }

        updateNick();//调用刷新方法

        //---------------------------------------------------------------------------
        //为wanjiaxinxi赋值；
        int gold_East = 0;
        int gold_South = 0;
        int gold_West = 0;
        int gold_North = 0;

        // getPlayerDirection reports where the east seat sits relative to the local player, and
        // the other seats follow in order. Example: if east is the right-hand player, then east =
        // RightPlayer, south = DmPlayer, west = LeftPlayer and north = the current player.
        switch (getPlayerDirection(EastDeskIndex))
        {
            case DeskDircetion.当前:
                gold_East = (int)GlobalClass.CurrentPlayer.DeskIndex;
                gold_South = (int)RightPlayer.DeskIndex;
                gold_West = (int)DmPlayer.DeskIndex;
                gold_North = (int)LeftPlayer.DeskIndex;
                break;
            case DeskDircetion.右边:
                gold_East = (int)RightPlayer.DeskIndex;
                gold_South = (int)DmPlayer.DeskIndex;
                gold_West = (int)LeftPlayer.DeskIndex;
                gold_North = (int)GlobalClass.CurrentPlayer.DeskIndex;
                break;
            case DeskDircetion.对面:
                gold_East = (int)DmPlayer.DeskIndex;
                gold_South = (int)LeftPlayer.DeskIndex;
                gold_West = (int)GlobalClass.CurrentPlayer.DeskIndex;
                gold_North = (int)RightPlayer.DeskIndex;
                break;
            case DeskDircetion.左边:
                gold_East = (int)LeftPlayer.DeskIndex;
                gold_South = (int)GlobalClass.CurrentPlayer.DeskIndex;
                gold_West = (int)RightPlayer.DeskIndex;
                gold_North = (int)DmPlayer.DeskIndex;
                break;
        }
        // 到一拳赛比赛场的时候要在结果界面直接更新筹码值
        if (GlobalClass.IsYiQuanSai)
        {
            // In this mode each player's ChouMa has this round's endwalletList entry added before
            // ShowPlayerInfo runs, so the displayed chip totals already include the round. The
            // lookups use each player's DeskIndex directly, not the clamped seat values below.
            GlobalClass.CurrentPlayer.ChouMa += endwalletList[(int)GlobalClass.CurrentPlayer.DeskIndex];
            RightPlayer.ChouMa += endwalletList[(int)RightPlayer.DeskIndex];
            DmPlayer.ChouMa += endwalletList[(int)DmPlayer.DeskIndex];
            LeftPlayer.ChouMa += endwalletList[(int)LeftPlayer.DeskIndex];
        }

        // A desk index of -1 is turned into 0 so the list lookups below stay in range. Such a seat
        // then shows the entries stored at index 0.
        if (gold_East == -1) 
        {
            gold_East = 0;
        }
        if (gold_South == -1)
        {
            gold_South = 0;
        }
        if (gold_West == -1)
        {
            gold_West = 0;
        }
        if (gold_North == -1)
        {
            gold_North = 0;
        }
        ShowPlayerInfo(GlobalClass.CurrentPlayer);
        ShowPlayerInfo(RightPlayer);
        ShowPlayerInfo(DmPlayer);
        ShowPlayerInfo(LeftPlayer);

        Common.Log("gold_East:" + gold_East + "     gold_South:" + gold_South + "       gold_West:" + gold_West + "        gold_North:" + gold_North);
        Common.Log("庄家Deskindex：     " + ZhuangJiaIndex);

        //-------------------------------------
        // mingganghu
        JieSuanKuang["mg_East"].GetComponent<SpriteText>().Text = minggang[gold_East].ToString();
        JieSuanKuang["mg_South"].GetComponent<SpriteText>().Text = minggang[gold_South].ToString();
        JieSuanKuang["mg_West"].GetComponent<SpriteText>().Text = minggang[gold_West].ToString();
        JieSuanKuang["mg_North"].GetComponent<SpriteText>().Text = minggang[gold_North].ToString();
        Common.Log("庄家Deskindex：111     " + ZhuangJiaIndex);
        // anganghu
        JieSuanKuang["ag_East"].GetComponent<SpriteText>().Text = angang[gold_East].ToString();
        JieSuanKuang["ag_South"].GetComponent<SpriteText>().Text = angang[gold_South].ToString();
        JieSuanKuang["ag_West"].GetComponent<SpriteText>().Text = angang[gold_West].ToString();
        JieSuanKuang["ag_North"].GetComponent<SpriteText>().Text = angang[gold_North].ToString();

        // 筹码赢得输掉的数量；
        JieSuanKuang["gold_East"].GetComponent<SpriteText>().Text = endwalletList[gold_East].ToString("N0");
        JieSuanKuang["gold_South"].GetComponent<SpriteText>().Text = endwalletList[gold_South].ToString("N0");
        JieSuanKuang["gold_West"].GetComponent<SpriteText>().Text = endwalletList[gold_West].ToString("N0");
        JieSuanKuang["gold_North"].GetComponent<SpriteText>().Text = endwalletList[gold_North].ToString("N0");

        // jy_point
        JieSuanKuang["jy_East"].GetComponent<SpriteText>().Text = endpointList[gold_East].ToString();
        JieSuanKuang["jy_South"].GetComponent<SpriteText>().Text = endpointList[gold_South].ToString();
        JieSuanKuang["jy_West"].GetComponent<SpriteText>().Text = endpointList[gold_West].ToString();
        JieSuanKuang["jy_North"].GetComponent<SpriteText>().Text = endpointList[gold_North].ToString();

        switch (winUser.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["wanjia_East"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["huStyleEast"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = JieSuanKuang["mg_East"].GetComponent<SpriteText>().text;
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = JieSuanKuang["ag_East"].GetComponent<SpriteText>().text;
                // 设置明杠，暗杠，经验获得赢的字体；
                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = minggang[gold_East].ToString();
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = angang[gold_East].ToString();
                JieSuanKuang["jingyanhu"].GetComponent<SpriteText>().Text = endpointList[gold_East].ToString();
                JieSuanKuang["mingganghu"].transform.localPosition = new Vector3(-12.5f, 8.925362f, -34.1f);
                JieSuanKuang["anganghu"].transform.localPosition = new Vector3(-12.5f, 7.549219f, -34.1f);
                JieSuanKuang["jingyanhu"].transform.localPosition = new Vector3(-12.5f, 6.138205f, -34.1f); 
                break;
            case ESWN.south:
                JieSuanKuang["wanjia_South"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["huStyleSouth"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = JieSuanKuang["mg_East"].GetComponent<SpriteText>().text;
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = JieSuanKuang["ag_East"].GetComponent<SpriteText>().text;
                // 设置明杠，暗杠，经验获得赢的字体；
                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = minggang[gold_South].ToString();
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = angang[gold_South].ToString();
                JieSuanKuang["jingyanhu"].GetComponent<SpriteText>().Text = endpointList[gold_South].ToString();
                JieSuanKuang["mingganghu"].transform.localPosition = new Vector3(-7.095084f, 8.925362f, -34.1f);
                JieSuanKuang["anganghu"].transform.localPosition = new Vector3(-7.095084f, 7.549219f, -34.1f);
                JieSuanKuang["jingyanhu"].transform.localPosition = new Vector3(-7.095084f, 6.138205f, -34.1f); 
                break;
            case ESWN.west:
                JieSuanKuang["wanjia_West"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["huStyleWest"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = JieSuanKuang["mg_East"].GetComponent<SpriteText>().text;
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = JieSuanKuang["ag_East"].GetComponent<SpriteText>().text;
                // 设置明杠，暗杠，经验获得赢的字体；
                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = minggang[gold_West].ToString();
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = angang[gold_West].ToString();
                JieSuanKuang["jingyanhu"].GetComponent<SpriteText>().Text = endpointList[gold_West].ToString();
                JieSuanKuang["mingganghu"].transform.localPosition = new Vector3(-1.609861f, 8.925362f, -34.1f);
                JieSuanKuang["anganghu"].transform.localPosition = new Vector3(-1.609861f, 7.549219f, -34.1f);
                JieSuanKuang["jingyanhu"].transform.localPosition = new Vector3(-1.609861f, 6.138205f, -34.1f); 
                break;
            case ESWN.north:
                JieSuanKuang["wanjia_North"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["huStyleNorth"].GetComponent<MeshRenderer>().material.color = blue;
                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = JieSuanKuang["mg_East"].GetComponent<SpriteText>().text;
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = JieSuanKuang["ag_East"].GetComponent<SpriteText>().text;
                // 设置明杠，暗杠，经验获得赢的字体；
                JieSuanKuang["mingganghu"].GetComponent<SpriteText>().Text = minggang[gold_North].ToString();
                JieSuanKuang["anganghu"].GetComponent<SpriteText>().Text = angang[gold_North].ToString();
                JieSuanKuang["jingyanhu"].GetComponent<SpriteText>().Text = endpointList[gold_North].ToString();
                JieSuanKuang["mingganghu"].transform.localPosition = new Vector3(3.802235f, 8.925362f, -34.1f);
                JieSuanKuang["anganghu"].transform.localPosition = new Vector3(3.802235f, 7.549219f, -34.1f);
                JieSuanKuang["jingyanhu"].transform.localPosition = new Vector3(3.802235f, 6.138205f, -34.1f);
                break;
        }
        // Every table cell is hidden here so the lines below can bring the rows back one at a
        // time, with a short wait between rows: names, result labels, exposed-kong counts,
        // concealed-kong counts, points, and finally chip amounts.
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
        yield return new WaitForSeconds(.3f);
        JieSuanKuang["wanjia_East"].gameObject.active = true;
        JieSuanKuang["wanjia_South"].gameObject.active = true;
        JieSuanKuang["wanjia_West"].gameObject.active = true;
        JieSuanKuang["wanjia_North"].gameObject.active = true;
        yield return new WaitForSeconds(.3f);
        JieSuanKuang["huStyleEast"].gameObject.active = true;
        JieSuanKuang["huStyleSouth"].gameObject.active = true;
        JieSuanKuang["huStyleWest"].gameObject.active = true;
        JieSuanKuang["huStyleNorth"].gameObject.active = true;
        yield return new WaitForSeconds(.3f);
        JieSuanKuang["mg_East"].gameObject.active = true;
        JieSuanKuang["mg_South"].gameObject.active = true;
        JieSuanKuang["mg_West"].gameObject.active = true;
        JieSuanKuang["mg_North"].gameObject.active = true;

        // 将 明杠 ,暗杠 庄底隐藏;这三个分值是 单个玩家赢的；
        switch (winUser.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["mg_East"].gameObject.active = false;
                break;
            case ESWN.south:
                JieSuanKuang["mg_South"].gameObject.active = false;
                break;
            case ESWN.west:
                JieSuanKuang["mg_West"].gameObject.active = false;
                break;
            case ESWN.north:
                JieSuanKuang["mg_North"].gameObject.active = false;
                break;
        }
        // The winner's own mg cell was hidden just above, and mingganghu now appears at the
        // position set earlier, so the winner's column shows the total field in place of the
        // per-seat cell.
        JieSuanKuang["mingganghu"].active = true;
        //mg_over

        yield return new WaitForSeconds(.3f);
        JieSuanKuang["ag_East"].gameObject.active = true;
        JieSuanKuang["ag_South"].gameObject.active = true;
        JieSuanKuang["ag_West"].gameObject.active = true;
        JieSuanKuang["ag_North"].gameObject.active = true;

        
        // The same swap as for the mg row: the winner's ag cell is hidden and anganghu is shown in
        // its place.
        switch (winUser.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["ag_East"].gameObject.active = false;
                break;
            case ESWN.south:
                JieSuanKuang["ag_South"].gameObject.active = false;
                break;
            case ESWN.west:
                JieSuanKuang["ag_West"].gameObject.active = false;
                break;
            case ESWN.north:
                JieSuanKuang["ag_North"].gameObject.active = false;
                break;
        }
        JieSuanKuang["anganghu"].gameObject.active = true;
        yield return new WaitForSeconds(.5f);
        JieSuanKuang["jy_East"].gameObject.active = true;
        JieSuanKuang["jy_South"].gameObject.active = true;
        JieSuanKuang["jy_West"].gameObject.active = true;
        JieSuanKuang["jy_North"].gameObject.active = true;
        
        
        
        // The same swap for the points row: the winner's jy cell is hidden and jingyanhu takes its
        // place.
        switch (winUser.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["jy_East"].gameObject.active = false;
                break;
            case ESWN.south:
                JieSuanKuang["jy_South"].gameObject.active = false;
                break;
            case ESWN.west:
                JieSuanKuang["jy_West"].gameObject.active = false;
                break;
            case ESWN.north:
                JieSuanKuang["jy_North"].gameObject.active = false;
                break;
        }
        JieSuanKuang["jingyanhu"].gameObject.active = true;
      
        yield return new WaitForSeconds(.5f);
        // The chip row has no winner total field, so all four cells stay visible.
        JieSuanKuang["gold_East"].gameObject.active = true;
        JieSuanKuang["gold_South"].gameObject.active = true;
        JieSuanKuang["gold_West"].gameObject.active = true;
        JieSuanKuang["gold_North"].gameObject.active = true;
        /*
         * 一拳赛需要先关闭结算界面，再显示大结算界面
         */
        if (GlobalClass.IsYiQuanSai)
        {
            // In IsYiQuanSai mode the board is cleared on its own after 4 seconds and the
            // continue/exit buttons are never shown. Otherwise ContinueButton shows them after 0.7
            // seconds.
            StartCoroutine(JiXuClearData(4));
        }
        else
        {
            StartCoroutine(ContinueButton(0.7f));
        }        
    }

    /// <summary>
    /// Coroutine that returns control to the player after the board is shown. Leave events queued
    /// during the round are applied before the buttons appear, and enter events only one second
    /// later, so seats are vacated before new arrivals take them.
    /// </summary>
    private IEnumerator ContinueButton(float secondes)
    {
        yield return new WaitForSeconds(secondes);

        // The status is set back to Waiting before the queued leaves are applied and the buttons
        // come up.
        gameStatus = GameStatus.Waiting;

        if (isGamingTip)
        {
            MatchTip_isGaming(false);
        }

        // Every queued leave is handled once, and the list is then emptied so none is replayed
        // after the next round.
        foreach (var item in UserLeaveList)
        {
            UserLeaveHelp(item);
        }
        UserLeaveList.Clear();

        Button_LanPai["jixu_button"].active = true;
        Button_LanPai["tuichu_button"].active = true;

        // Continue does the following: EnableTimer, NoMoneyQuitRoom, then JiXuClearData with no
        // added delay, which clears the round data and sends ready. Any JumpObject is destroyed,
        // and isMMD is reset to false.
        Common.SetButtonEnable(Button_LanPai["jixu_button"], () =>
        {
            EnableTimer();

            NoMoneyQuitRoom("YbmjRoom");

            StartCoroutine(JiXuClearData(0));

            if (JumpObject != null)
            {
                Destroy(JumpObject);
            }

            GlobalClass.isMMD = false;
        }, true);
        // Exit calls NoMoneyQuitRoom and then SendUserLeave.
        Common.SetButtonEnable(Button_LanPai["tuichu_button"], () =>
        {
            Debug.Log("============tuichu===111111111===");
            NoMoneyQuitRoom("YbmjRoom");
            Debug.Log("============tuichu===22222222===");
            SendUserLeave();
            Debug.Log("============tuichu===333333333===");
        }, true);

        SetTimeOutTimer(false);

        // Queued enter events wait this extra second, then each is handled once and the list is
        // emptied.
        yield return new WaitForSeconds(1.0f);

        foreach (var item in UserEnterList)
        {
            UserEnterHelp(item);
        }
        UserEnterList.Clear();
    }

    /// <summary>
    /// Coroutine that waits the given number of seconds and then resets everything the settlement
    /// board used. It is reached through the continue button with a 0 second delay, or straight
    /// from ShowPlayerWinLost with 4 seconds in IsYiQuanSai mode.
    /// </summary>
    private IEnumerator JiXuClearData(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        // These are the per-round lists that ShowPlayerWinLost indexes by desk index. Clearing
        // them while the board is still being filled would make those lookups throw.
        fanXings.Clear();
        fanShus.Clear();
        minggang.Clear();
        angang.Clear();
        endpointList.Clear();
        endwalletList.Clear();

        // Each object in Tempfanxings is destroyed before the dictionary is cleared, so no scene
        // object is left without a reference.
        foreach (GameObject go in Tempfanxings.Values)
        {
            Destroy(go);
        }
        Tempfanxings.Clear();
        ClearData();

        HidenJieSuanKuang();

        // SendReady runs only after the board is hidden and the data cleared.
        SendReady();
        UIwindows.ShowUserInfo = true;

        // Random.Range with float arguments returns a float, and the int cast truncates it. For
        // example, a draw of 2.7 gives 2, which selects the clip keyed "background2". The chosen
        // clip then loops.
        BGMusicObject.audio.clip = BGClip["background" + (int)(UnityEngine.Random.Range(1f, 4f))];
        BGMusicObject.audio.loop = true;
        BGMusicObject.audio.Play();

        // In IsYiQuanSai mode, ShowYiQuanSai runs when FirstPlayer is set; otherwise the four
        // player lights are switched back on. DestroyJiaBei runs in every case.
        if (GlobalClass.IsYiQuanSai && FirstPlayer != null)
        {
            ShowYiQuanSai();
        }
        else if (GlobalClass.IsYiQuanSai)
        {
            PlayerLights["lights_0"].active = true;
            PlayerLights["lights_1"].active = true;
            PlayerLights["lights_2"].active = true;
            PlayerLights["lights_3"].active = true;
        }

        DestroyJiaBei();
    }
    /// <summary>
    /// 隐藏结算框染色
    /// </summary>
    private void HidenJieSuanKuang()
    {
        // 清除一些数值
        JieSuanKuang["zongdianshu"].GetComponent<SpriteText>().Text = string.Empty;
        //the box of nicknames
        JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = string.Empty;
        // The nickname cells, including wanjia_self01, and the chip cells are blanked so the next
        // round's board does not start with old text.
        JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = string.Empty;
        JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = string.Empty;

        JieSuanKuang["gold_West"].GetComponent<SpriteText>().Text = string.Empty;
        JieSuanKuang["gold_South"].GetComponent<SpriteText>().Text = string.Empty;
        JieSuanKuang["gold_North"].GetComponent<SpriteText>().Text = string.Empty;
        JieSuanKuang["gold_East"].GetComponent<SpriteText>().Text = string.Empty;

        // The fan rows are created in pairs as fanxing_i and fanshu_i, numbered from 1 up to at
        // most 80. The loop stops at the first missing fanxing key. For example, with fanxing_1 to
        // fanxing_5 present, it destroys and removes five pairs and stops at i = 6. Each fanxing_i
        // is expected to have a matching fanshu_i, because the dictionary indexer throws on a
        // missing key.
        for (int i = 1; i < 81; i++)
        {
            if (!JieSuanKuang.ContainsKey("fanxing_" + i))
            {
                break;
            }
            Destroy(JieSuanKuang["fanxing_" + i]);
            JieSuanKuang.Remove("fanxing_" + i);
            Destroy(JieSuanKuang["fanshu_" + i]);
            JieSuanKuang.Remove("fanshu_" + i);
        }

        // Both dictionaries are handed to SetObjectFalse once the fan rows have been removed from
        // JieSuanKuang, so the destroyed objects are no longer part of it.
        SetObjectFalse(JieSuanKuang);
        SetObjectFalse(Button_LanPai);

        DestroyMj(HuPaiList);
        HuPaiList.Clear();

        // The screen overlay is switched on after SetObjectFalse has run over JieSuanKuang, so
        // that call does not turn it off again. It is set to black at alpha 0.6509, about 65%
        // opaque, and then plays its "gradient_brighten" animation. Zimobright is reset to false
        // here.
        JieSuanKuang["pingmuzhezhao"].gameObject.active = true;
        Zimobright = false;
        JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0f, 0f, 0f, 0.6509f);
        JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_brighten");
    }
}
