/*
 * Plays the ending sequence when a player wins on a self-drawn tile, and builds the table at the
 * start of a hand. ZiMoTeXiao reveals the winner's hand, picks one of three presentations from the
 * ting flags and AllFanShu, and ends with the darkening screen mask and result music from
 * PlayEndMusic. CreatePaiQiang builds four 34-tile walls and hands off to PaiQaingDongHua, which
 * raises IsPlayPaiQaingstep1. PlayingPaiQiang then moves the walls and the portal_strips object
 * step by step until the dice object arrives, and then calls CreateShouPai once. CreateShouPai
 * deals the 13-tile hands and starts the dice. The wall, hand and rotation fields (MyRotation and
 * the others) are shared and overwritten by many of these methods, so their values depend on which
 * method ran last.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Main :GameParent   //游戏类
{
    /*这是页面交互特效*/
    private IEnumerator  ZiMoTeXiao(DeskDircetion direction,List<MaJiang> shoupai, MaJiang hupai,int deskindex)
    {
       // Gathers the winner's hand tile objects so the sorted tile values can be painted onto them
       // in order.
       List<GameObject> shouPaiObject = new List<GameObject>();  

        switch (direction)
        {
            case DeskDircetion.当前:
                shouPaiObject.AddRange(MyShouPai);
                break;
            case DeskDircetion.右边:
                shouPaiObject.AddRange(RightShouPai);
                break;
            case DeskDircetion.对面:
                shouPaiObject.AddRange(DmShouPai);
                break;
            case DeskDircetion.左边:
                shouPaiObject.AddRange(LeftShouPai);
                break;
        }
      
        // Sorting first means tile i in the value list is drawn onto object i, so the revealed
        // hand shows in sorted order. The loop indexes shouPaiObject by shoupai.Count, so the
        // chosen hand must hold at least that many objects.
        shoupai.Sort();
        for (int i = 0; i < shoupai.Count; i++)
        {
            // Layer 0 is the visible layer here, as the layer 0 comments further down state.
            shouPaiObject[i].layer = 0;
            if (direction != DeskDircetion.当前)
            {
                // Other players' tiles are drawn as backs, so their faces are painted now from the
                // tile values.
                MJCreater.Draw(shoupai[i], shouPaiObject[i], Texture_MaJiang);
            }
            else
            {
                  // The player's own tiles already show their faces. Instead, each takes the color
                  // and _Emission value of the left player's first tile, so at least one left tile
                  // must exist.
                  shouPaiObject[i].renderer.material.SetColor("_Color", LeftShouPai[0].renderer.materials[0].color);
                shouPaiObject[i].renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));
                // Removing MjAction and TingPaiAction leaves the revealed tiles without those
                // behaviours once the hand has ended.
                if (shouPaiObject[i].GetComponent<MjAction>() != null)
                {
                    Destroy(shouPaiObject[i].GetComponent<MjAction>());
                }
                if (shouPaiObject[i].GetComponent<TingPaiAction>() != null)
                {
                    Destroy(shouPaiObject[i].GetComponent<TingPaiAction>());
                }
            }
        }
  
        // Clears the winning-tile hint display before the reveal.
        RemoveHuPaiTiShi();

        MyRotation.eulerAngles = new Vector3(180f, 180f, 0f);
        bool JintouTexiao = false;
        // JintouTexiao selects the full camera effect. It becomes true only if the winner is in
        // ting. For the other three seats, that seat must also not be in PiaoTing.
        if ( IsTingPaiIng || DmPlayerTingPai || LeftPlayerTingPai || RightPlayerTingPai)
        {
            switch (direction)  //摸牌者出自于 左边  右边  对面
            {
                case DeskDircetion.当前:
                    if (IsTingPaiIng)
                    {
                        JintouTexiao = true;
                    }
                    break;
                case DeskDircetion.右边:
                    if (RightPlayerTingPai && !rightPlayerPiaoTing)
                    {
                        JintouTexiao = true;
                    }
                    break;
                case DeskDircetion.对面:
                    if (DmPlayerTingPai && !DmPlayerPiaoTing)
                    {
                        JintouTexiao = true;
                    }
                    break;
                case DeskDircetion.左边:
                    if (LeftPlayerTingPai && !leftPlayerPiaoTing)
                    {
                        JintouTexiao = true;                       
                    }
                    break;
            }
        }

        // The player's own last tile is thrown with ZiMoZaPai. For another seat, the winning tile
        // goes through HuPaiLaiZi instead.
        if (direction == DeskDircetion.当前)
        {
           // The drawn tile is the last entry of MyShouPai. It is made visible and flipped with
           // the 180/180 rotation set above.
           MyShouPai[MyShouPai.Count - 1].layer = 0;    //layer  = 0  是为了 显示出来 
            MyShouPai[MyShouPai.Count - 1].transform.localRotation = MyRotation;
            ZiMoZaPai(MyShouPai[MyShouPai.Count - 1], DeskDircetion.当前, JintouTexiao);
        }
        else
        {
            HuPaiLaiZi(hupai, direction, shouPaiObject, JintouTexiao);
            if (direction != DeskDircetion.当前)
            {
                // When another seat wins, the player's own hand is made visible as well.
                MyShouPai.ForEach(item => { item.layer = 0; });  //layer  = 0  是为了 显示出来 
            }
        }

        yield return new WaitForSeconds(1f);

        // Three outcomes follow. Ting with AllFanShu of at least 4 gets the close-up effect (about
        // 6.2 s more). At least 4 without ting gets a camera move (about 5 s). Any other case just
        // lays the hand down (about 3 s).
        if (JintouTexiao && AllFanShu >= 4)
        {
            // Takes the winner's sex from the chosen seat. This branch does not read it again.
            bool sex = false;
            switch (direction)
            {
                case DeskDircetion.当前:
                    sex = GlobalClass.CurrentPlayer.Sex;
                    MyRotation.eulerAngles = new Vector3(0f, 90f, 0f);
                    cameraEffect.WinDir = CameraEffect.WinDirection.Self;
                    // ZimoInt numbers the seats: 0 self, 1 right, 2 opposite, 3 left. The same
                    // number picks the camera below, the info panel to hide and the hand whose
                    // last tile is thrown.
                    ZimoInt = 0;
                    break;
                case DeskDircetion.右边:
                    sex = RightPlayer.Sex;
                    MyRotation.eulerAngles = new Vector3(0f, 0f, 0f);
                    cameraEffect.WinDir = CameraEffect.WinDirection.Right;
                    ZimoInt = 1;
                    break;
                case DeskDircetion.对面:
                    sex = DmPlayer.Sex;
                    MyRotation.eulerAngles = new Vector3(0f, 270f, 0f);
                    cameraEffect.WinDir = CameraEffect.WinDirection.Top;
                    ZimoInt = 2;
                    break;
                case DeskDircetion.左边:
                    sex = LeftPlayer.Sex;
                    MyRotation.eulerAngles = new Vector3(0f, 180f, 0f);
                    cameraEffect.WinDir = CameraEffect.WinDirection.Left;
                    ZimoInt = 3;
                    break;
            }



            GameObject zimoCam = null;

            // Aspect ratio as width over height. For example, 1920x1080 gives about 1.78 and
            // 1280x800 gives exactly 1.6.
            float width = (float)Screen.width / (float)Screen.height;

            // Self and opposite always use ZimoCamera02. Left and right use ZimoCamera13 only when
            // the ratio is 1.6 or more; narrower screens fall back to ZimoCamera02 and
            // RenderMaterial02.
            if (ZimoInt == 0 || ZimoInt == 2)
            {
                ZimoCamera02.SetActiveRecursively(true);
                cameraEffect.mat =  RenderMaterial02;
                // Depth 15 makes the effect camera render after lower-depth cameras, so its image
                // is drawn on top.
                ZimoCamera02.GetComponentInChildren<Camera>().depth = 15;

            }
            else
            {
                if (width >= 1.6f)
                {
                    if (ZimoInt == 3 || ZimoInt == 1) {
                        ZimoCamera13.SetActiveRecursively(true);
                        cameraEffect.mat = RenderMaterial13;
                        ZimoCamera13.GetComponentInChildren<Camera>().depth = 15; //当画面开启时 摄像机用来花 图片 的 深度 大于摄像机 深度 
                    }
                }
                else if (ZimoInt == 3 || ZimoInt == 1)
                {
                    ZimoCamera02.SetActiveRecursively(true);
                    cameraEffect.mat = RenderMaterial02;
                    ZimoCamera02.GetComponentInChildren<Camera>().depth = 15;

                }
              

            }


            // Hides the winner's head, level, money and name labels while the effect plays.
            ShowOrHideInfo(ZimoInt, false);
            // Alpha is set to 0 first so that ChangeAlpha fades the material in from fully
            // transparent.
            cameraEffect.mat.color = new Color(cameraEffect.mat.color.r, cameraEffect.mat.color.g, cameraEffect.mat.color.b, 0f);
            StartCoroutine(ChangeAlpha(cameraEffect.mat));//慢慢显示特效
            yield return new WaitForSeconds(0.2f);

            // Both effect cameras take the seat rotation chosen above, whichever of them is
            // active.
            ZimoCamera13.transform.rotation = MyRotation;
            
            ZimoCamera02.transform.rotation = MyRotation;

            JieSuanKuang["pingmuzhezhao"].gameObject.active = true;

            // Raises the flag that, per its comment, starts the camera zoom.
            Zimobright = true;//通知摄像机开始拉近
           
            StartCoroutine(ZaPaiSopund(true));

            // The winner's last hand tile is thrown with strength 1.2, heavier than the 0.8 used
            // by the DelyeAni methods.
            switch (ZimoInt)
            {
                case 0:
                    ZiMoZaPai(MyShouPai[MyShouPai.Count - 1], DeskDircetion.当前,1.2f);
                    break;
                case 1:
                    ZiMoZaPai(RightShouPai[RightShouPai.Count - 1], DeskDircetion.右边,1.2f);
                    break;
                case 2:
                    ZiMoZaPai(DmShouPai[DmShouPai.Count - 1], DeskDircetion.对面,1.2f);
                    break;
                case 3:
                    ZiMoZaPai(LeftShouPai[LeftShouPai.Count - 1], DeskDircetion.左边,1.2f);
                    break;
            }

            // The screen mask starts as transparent black before gradient_darken plays. The same
            // three steps run again at the end of every branch.
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
            print("gradient_darken");
            // The effect material stays fully shown for 4 s, then fades out.
            StartCoroutine(ChangeAlpha1(cameraEffect.mat, 4f));//4秒后画面代色消失

            Destroy(zimoCam, 7);
            // Schedules removal of the slam sound after 7 s, matching the delay used for zimoCam.
            DesZaPaiSound(7);

          // Lays the winner's hand down after a delay of 2, while this coroutine waits 6 s before
          // darkening and the result music.
          StartCoroutine(ZiMoTuiPai(direction, true,shoupai, 2));
            yield return new WaitForSeconds(6);
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
            PlayEndMusic(deskindex);
        }
        else if (AllFanShu >= 4 && !JintouTexiao)
        {
            // Stops the background music so that PlayEndMusic can later start a result clip.
            BGMusicObject.audio.Stop();
            switch (direction)
            {
                case DeskDircetion.当前:
                    // Each seat has its own camera position, but all four use the CurrNearRotate1
                    // rotation.
                    StartCoroutine(CameraMoveTo(CameraPos["CurrPos1"], CameraRotate["CurrNearRotate1"], 1f));   
                    break;
                case DeskDircetion.右边:
                    StartCoroutine(CameraMoveTo(CameraPos["RightPos1"], CameraRotate["CurrNearRotate1"], 1f));    
                    break;
                case DeskDircetion.对面:
                    StartCoroutine(CameraMoveTo(CameraPos["DmPos1"], CameraRotate["CurrNearRotate1"], 1f));
                    break;
                case DeskDircetion.左边:
                    StartCoroutine(CameraMoveTo(CameraPos["LeftPos1"], CameraRotate["CurrNearRotate1"], 1f)); //摄像机 效果
                 
                    break;
            }
            yield return new WaitForSeconds(1f);
            // The hand is laid down only after the 1 s camera move has had time to finish.
            StartCoroutine(ZiMoTuiPai(direction, true,shoupai, 1f));
            yield return new WaitForSeconds(4);

            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0,0,0,0);
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
            PlayEndMusic(deskindex);
        }
        else{ 
            // Plain win: no camera work; the hand is laid down and the screen darkens 3 s later.
            StartCoroutine(ZiMoTuiPai(direction, true, shoupai, 1));
            yield return new WaitForSeconds(3);
           
            JieSuanKuang["pingmuzhezhao"].active = true;
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);

            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
            PlayEndMusic(deskindex);
        }
    }

    /*播放摸牌时 扔的 声音*/
    private void DelyeAni1()
    {
        // Plays the throw sound with false, where the close-up effect passes true, then throws the
        // player's last hand tile with strength 0.8.
        StartCoroutine(ZaPaiSopund(false));//播发声音
        ZiMoZaPai(MyShouPai[MyShouPai.Count - 1], DeskDircetion.当前,0.8f);
    }
    /// <summary>
    /// Same as DelyeAni1 for the right player's last hand tile.
    /// </summary>
    private void DelyeAni2()
    {
        StartCoroutine(ZaPaiSopund(false));//播发声音
        ZiMoZaPai(RightShouPai[RightShouPai.Count - 1], DeskDircetion.右边,0.8f);
    }

    /// <summary>
    /// Same as DelyeAni1 for the opposite player's last hand tile.
    /// </summary>
    private void DelyeAni3()
    {
        StartCoroutine(ZaPaiSopund(false));//播发声音
        ZiMoZaPai(DmShouPai[DmShouPai.Count - 1], DeskDircetion.对面,0.8f);
    }
    /// <summary>
    /// Same as DelyeAni1 for the left player's last hand tile.
    /// </summary>
    private void DelyeAni4()
    {
        StartCoroutine(ZaPaiSopund(false));//播发声音
        ZiMoZaPai(LeftShouPai[LeftShouPai.Count - 1], DeskDircetion.左边,0.8f);
    }


    /*出牌者 翻牌动画*/
    private IEnumerator ShouPaiDown(List<GameObject> shouPaiObject, DeskDircetion direction)
    {
        // Waits half a second, then turns every given tile with one rotation chosen by seat. The
        // 180 on Z for the other seats, or on X for self, flips the tiles over.
        yield return new WaitForSeconds(0.5f);
        switch (direction)
        {
            case DeskDircetion.当前:
                MyRotation.eulerAngles = new Vector3(180f, 180f, 0f);
                break;
            case DeskDircetion.右边:
                MyRotation.eulerAngles = new Vector3(0f, 270f, 180f);
                break;
            case DeskDircetion.对面:
                MyRotation.eulerAngles = new Vector3(0f, 180f, 180f);
                break;
            case DeskDircetion.左边:
                MyRotation.eulerAngles = new Vector3(0f, 90f, 180f);
                break;
        }
        // Writes the shared MyRotation field, so a later reader of MyRotation sees this seat's
        // rotation.
        shouPaiObject.ForEach(item => {
            item.transform.localRotation = MyRotation;//碰杠后的牌立刻翻开
        });
    }

    
    private void PlayEndMusic(int deskindex)
    {
        // The result track depends on whether the given desk index is the local player's seat: a
        // lose clip if not, a win clip if it is.
        if (deskindex != (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            // Casting the random float in 1 to 3 to int picks a numbered clip such as lost1 or
            // lost2. The key must exist in BGClip.
            BGMusicObject.audio.clip = BGClip["lost" + (int)UnityEngine.Random.Range(1f, 3f)];
        }
        else
        {
            BGMusicObject.audio.clip = BGClip["win" + (int)UnityEngine.Random.Range(1f, 3f)];

        }
        BGMusicObject.audio.Play();
        // Loop is turned off so the result track plays once.
        BGMusicObject.audio.loop = false;
    }

   

    /*结算页面慢慢显示*/
    private IEnumerator ChangeAlpha(Material mr)
    {
        // Raises alpha by 0.05 per step, with at least 0.01 s between steps. From 0, that takes 20
        // steps to reach 1, at least 0.2 s. The loop stops once alpha reaches or passes 1.
        while (mr.color.a < 1)
        {
            yield return new WaitForSeconds(0.01f);
            mr.color = new Color(mr.color.r, mr.color.g, mr.color.b, mr.color.a + 0.05f);
        }
    }

    private IEnumerator ChangeAlpha1(Material mr,float deletime)
    {
        // Waits the given delay, then lowers alpha by 0.05 per step until it is 0 or below. This
        // mirrors ChangeAlpha.
        yield return new WaitForSeconds(deletime);
        while (mr.color.a > 0)
        {
            yield return new WaitForSeconds(0.01f);
            mr.color = new Color(mr.color.r, mr.color.g, mr.color.b, mr.color.a - 0.05f);
        }
    }


    ////****玩家的输赢界面等***************/
    public void ShowOrHideInfo(int Dir, bool show)
    {
        // Dir is appended to each key, with the same seat numbers as ZimoInt. All five keys must
        // exist in their dictionaries for that number.
        if (show)
        {
            PlayerInfo["head_" + Dir].active = true;
            PlayerInfo["level_" + Dir].active = true;
            UserMoney["moneynum_" + Dir].active = true;
            PlayerInfo["player_" + Dir].active = true;
            NickName["player_nickname_" + Dir].active = true;
        }
        else {
            PlayerInfo["head_" + Dir].active = false;
            PlayerInfo["level_" + Dir].active = false;
            UserMoney["moneynum_" + Dir].active = false;
            PlayerInfo["player_" + Dir].active = false;
            NickName["player_nickname_" + Dir].active = false;
        
        }
        
    }

    private void updateNick()
    {

                // Writes names into the result frame labels by compass seat. The local player's
                // seat gets their nickname. The other three seats follow from relative direction:
                // when the player is east, right is south, opposite is west and left is north. The
                // other cases rotate this mapping.
                switch (GlobalClass.CurrentPlayer.Eswn)
        {
            case ESWN.east:
                JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                // In match rooms the others show as 玩家 plus their desk direction number instead of
                // their nicknames.
                if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                {
                    JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;
                    JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;
                    JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;
                }
                else
                {

                    JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                    JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                    JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = LeftPlayer.NickName;

                }
                break;
            case ESWN.south:
                    JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                    {
                        JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;
                        JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;
                        JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;
                    }
                    else
                    {
                        JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                        JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                        JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                    }
                break;
            case ESWN.west:

                    JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                    {
                        JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;
                        JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;
                        JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;
                    }
                    else
                    {
                        JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                        JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                        JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                    }
                break;
            case ESWN.north:

                    JieSuanKuang["wanjia_North"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
                    if (GlobalClass.CurrentRoomInfo.bMatchRoom)
                    {
                        JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;
                        JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;
                        JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;
                    }
                    else
                    {
                        JieSuanKuang["wanjia_East"].GetComponent<TextMesh>().text = RightPlayer.NickName;
                        JieSuanKuang["wanjia_South"].GetComponent<TextMesh>().text = DmPlayer.NickName;
                        JieSuanKuang["wanjia_West"].GetComponent<TextMesh>().text = LeftPlayer.NickName;
                    }
                break;
        }


    }



   

    void CreatePaiQiang()
    {
        Debug.Log("==========================CreatePaiQiang=========================");
        // Start corners of the four walls. Each wall grows from its corner along one axis: +x for
        // the player's wall, -z for left, +z for right and -x for opposite.
        Vector3 mpost = new Vector3(-16.2f,-3.1f,-22.34f);
        Vector3 leftpost = new Vector3(-22.19f, -3.1f, 16.17f);
        Vector3 rightpost = new Vector3(22.19f, -3.1f,-16.17f);
        Vector3 dmpost = new Vector3(16.2f, -3.1f, 22.34f);


        // Wall rotations face each wall toward the centre: 0, 90, 270 and 180 degrees of yaw.
        // These write the shared rotation fields.
        MyRotation.eulerAngles = new Vector3(0f, 0f, 0f);
        LeftRotation.eulerAngles = new Vector3(0f, 90f, 0f);
        RightRotation.eulerAngles = new Vector3(0f, 270f, 0f);
        DmRotation.eulerAngles = new Vector3(0f, 180f, 0f);

        // 34 tiles make 17 stacks of two. Even i is the lower tile at y -3.1 and odd i is the
        // upper one at -1.68. The position moves 2 units before each new even tile, so i=2 and i=3
        // share the second stack.
        for (int i = 0; i < 34; i++)  //34张牌
        {
            if (i % 2 == 0)
            {   
                mpost.y = -3.1f ;

            }
            else
            {
                mpost.y = -1.68f ;
            }

            if (i > 0 && i % 2 == 0)
            {
                mpost.x += 2f;
            }

            // Inserting at the front reverses the order, and the name suffix 33-i matches that.
            // After the loop, the tile at index k is named MyMJ_k; for example, i=0 ends at index
            // 33 as MyMJ_33.
            MyPaiQiang.Insert(0,CreatePai(mpost, MyRotation, MyPQParent.transform, "MyMJ", "MyMJ_" + (33-i) ,true));
            
        }

        for (int i = 0; i < 34; i++)
        {
            if (i % 2 == 0)
            {
                leftpost.y = -3.1f;

            }
            else
            {
                leftpost.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                // The left wall steps along -z in 2-unit stacks. Otherwise it is built exactly
                // like the player's wall.
                leftpost.z = leftpost.z - 2;
            }

            LeftPaiQiang.Insert(0,CreatePai(leftpost, LeftRotation, LeftPQParent.transform, "LeftMJ", "LeftMJ_" + (33-i),true));

        }

        for (int i = 0; i < 34; i++)
        {
            if (i % 2 == 0)
            {
                rightpost.y = -3.1f;

            }
            else
            {
                rightpost.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                // The right wall steps along +z.
                rightpost.z = rightpost.z + 2;
            }
            RightPaiQiang.Insert(0, CreatePai(rightpost, RightRotation, RightPQParent.transform, "RightMJ", "RightMJ_" + (33-i),true));
        }


        for (int i = 0; i < 34; i++)
        {
            if (i % 2 == 0)
            {
                dmpost.y = -3.1f;

            }
            else
            {
                dmpost.y = -1.68f;
            }
            if (i > 0 && i % 2 == 0)
            {
                // The opposite wall steps along -x.
                dmpost.x -= 2;
            }
            DmPaiQiang.Insert(0,CreatePai(dmpost, DmRotation, DmPQParent.transform, "DmMJ", "DmMJ_" + (33-i),true));

        }
        // Starts the wall animation once all four walls exist, since ChangLittlePos reads 34
        // children from each wall parent.
        PaiQaingDongHua();
    }
        


    //第二次创建的牌
    GameObject CreatePai(Vector3 position, Quaternion rotation, Transform parent, string tag, string namePrefix,bool isPaiBei)
    {
        // Builds the tile, then tags it and parents it. The Transform.parent setter keeps the
        // world position and rotation just set, so the given values stay world coordinates.
        GameObject go = CreatePai(position, rotation, namePrefix,isPaiBei);
        go.tag = tag;
        go.transform.parent = parent;
        return go;
    }
    GameObject CreatePai(Vector3 position, Quaternion rotation, Transform parent, string tag, string namePrefix)
    {
        // Same as the overload above, but the tile comes from the overload without a back flag,
        // which passes false.
        GameObject go = CreatePai(position, rotation, namePrefix);
        go.tag = tag;
        go.transform.parent = parent;
        return go;
    }

    //第一次创建的牌
    GameObject CreatePai(Vector3 position, Quaternion rotation, string namePrefix,bool isPaiBei)
    {

        // Both flag values instantiate the same Mj prefab. It then gets its name, world position,
        // rotation, shared scale and Mj_Texture.
        GameObject temp=null;
        if (isPaiBei)
        {
           temp = (GameObject)GameObject.Instantiate(Mj);
        }
        else
        {
              temp = (GameObject)GameObject.Instantiate(Mj);
        }
       
        temp.name = namePrefix;
        temp.transform.position = position;
        temp.transform.rotation = rotation;
        temp.transform.localScale = ConstString.Scale;     //骨牌大小
        temp.gameObject.renderer.material.mainTexture = this.Mj_Texture;
       
        return temp;
    }


    //第一次创建的牌
    GameObject CreatePai(Vector3 position, Quaternion rotation, string namePrefix)
    {
        // Delegates with the flag set to false.
        return CreatePai(position, rotation, namePrefix,false);

   }

    void PaiQaingDongHua()
    {
        

       // Finds the object by name in the scene. If it is missing, Find returns null and the
       // position write below throws.
       PaiDian = GameObject.Find("portal_strips");
        // Start point of the dice object. PlayingPaiQiang later moves it toward (0, -0.5, 0).
        PaiDianEndPos = new Vector3(0,-4.34f,-7.63f);
     
        PaiDian.transform.position = PaiDianEndPos;

        Debug.Log("=====牌墙动画=111==PaiDian.transform.position="+ PaiDian.transform.position);

        // Jitters the walls before the animation starts.
        ChangLittlePos();
        // This flag is the hand-off to PlayingPaiQiang, which turns it into step 2 on its next
        // call.
        IsPlayPaiQaingstep1 = true;

        AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["chumj"]);

    }


    /*开始播放牌墙动画，第一步*/
    void PlayingPaiQiang()
    {
        // Step 1 lasts a single call: it only switches to step 2 and, in the first round of a
        // YiQuanSai game, starts FengJuAni.
        if (IsPlayPaiQaingstep1)
        {
                    Vector3 mpost = new Vector3(0.0f, 1.12f, 2.86f);
                    Vector3 leftpost = new Vector3(2.93f, 1.12f, -0.75f);
                    Vector3 rightpost = new Vector3(-3.23f, 1.12f, -0.75f);
                    Vector3 dmpost = new Vector3(0.0f, 1.12f, -4.2f);
			        IsPlayPaiQaingstep1 = false;
                    IsPlayPaiQaingstep2 = true;
                    if (GlobalClass.IsYiQuanSai)
                    {
                        FengJuAni();//第一盘开始之前奏风卷残云
                    }

                }
       
        if (IsPlayPaiQaingstep2)
        {
            // Target local positions of the four wall parents, 3.812 up on the table.
            Vector3 mpost = new Vector3(0f,3.812f,2.7f);
            Vector3 leftpost = new Vector3(2.8f,3.812f,0f);
            Vector3 rightpost = new Vector3(-3f, 3.812f, 0f);
            Vector3 dmpost = new Vector3(0f,3.812f,-2.9f);
         

            // Each call moves a fraction of the remaining distance, scaled by Time.deltaTime and
            // speedPaiQaing, so the motion slows as it nears the target.
            MyPQParent.transform.localPosition = Vector3.Lerp(MyPQParent.transform.position, mpost, Time.deltaTime*speedPaiQaing);
            DmPQParent.transform.localPosition = Vector3.Lerp(DmPQParent.transform.position, dmpost, Time.deltaTime * speedPaiQaing);

            LeftPQParent.transform.localPosition = Vector3.Lerp(LeftPQParent.transform.position, leftpost, Time.deltaTime * speedPaiQaing);
            RightPQParent.transform.localPosition = Vector3.Lerp(RightPQParent.transform.position, rightpost, Time.deltaTime * speedPaiQaing);

            Vector3 ppost = new Vector3(0.0f, -0.5f, 0f);
            PaiDian.transform.position = Vector3.Lerp(PaiDian.transform.position, ppost, Time.deltaTime * speedPaiQaing);

            // Lerp by a fraction never reaches the target exactly, so the position is snapped once
            // the squared distance is under 0.001 (about 0.03 units).
            if ((PaiDian.transform.position - ppost).sqrMagnitude < 0.001f)
            {
                PaiDian.transform.position = ppost;
            }


            // The exact equality holds only after the snap. It clears step 2 so the hands are
            // created once.
            if (PaiDian.transform.position == ppost)
            {
                   IsPlayPaiQaingstep2 = false;
                
                   CreateShouPai(MyListMajiang);
  
            }
        }

    }


    void ChangLittlePos()
    {

        // Each index i gets one random offset in [0, 0.1), shared by all four walls. It is added
        // along the axis facing the table centre: z for the player's and opposite walls, x for
        // left and right. The effect is a slightly uneven wall.
        System.Random theRandom = new System.Random();

        for (int i = 0; i < 34; i++)
        {
            float mX = (float)theRandom.NextDouble() /10f;

            // GetChild assumes each wall parent holds at least 34 children; fewer throws.
            Transform theTransForm = MyPQParent.transform.GetChild(i);
            theTransForm.position = new Vector3(theTransForm.position.x, theTransForm.position.y, theTransForm.position.z + mX);
            Transform lefttransform = LeftPQParent.transform.GetChild(i);
            lefttransform.position = new Vector3(lefttransform.position.x + mX, lefttransform.position.y, lefttransform.position.z);
            Transform righttransform = RightPQParent.transform.GetChild(i);
            righttransform.position = new Vector3(righttransform.position.x + mX, righttransform.position.y, righttransform.position.z);
            Transform dmtransform = DmPQParent.transform.GetChild(i);
            dmtransform.position = new Vector3(dmtransform.position.x, dmtransform.position.y, dmtransform.position.z + mX);
        }
    }

    
    void CreateShouPai(List<MaJiang> currentList)
    {

        Debug.Log("===========================CreateShouPai===========currentList.Count==="+currentList.Count);
        
        // Start points of the four hands, each stepping 2 units per tile along its table edge.
        Vector3 mpost = new Vector3(-20f, 1.35f, -25f);
        Vector3 leftpost = new Vector3(-25f, 1.35f, 12f);
        Vector3 rightpost = new Vector3(25f, 1.35f, -12f);
        Vector3 dmpost = new Vector3(12f, 1.35f, 25f);

        // X 360 is the same as 0; these yaws turn each hand toward its owner.
        MyRotation.eulerAngles = new Vector3(360f, 180f, 0f);
        LeftRotation.eulerAngles = new Vector3(360f, 270f, 0f);
        RightRotation.eulerAngles = new Vector3(360f, 90f, 0f);
        DmRotation.eulerAngles = new Vector3(360f, 0f, 0f);

        // currentList must hold at least 13 tiles. Only indices 0 to 12 are dealt and drawn
        // face-up onto the player's tiles.
        for (int i = 0; i < 13; i++)
        {
            GameObject temp = CreatePai(mpost, MyRotation, MySPParent.transform, "MySP", "MySp_" + i);
            
            MJCreater.Draw(currentList[i], temp, Texture_MaJiang);

            // Layer 10 keeps the tile hidden until a later step sets it to 0 to show it.
            // SetActive(false) also keeps it off until dealing.
            temp.layer = 10;
            temp.SetActive(false);

            MyShouPai.Add(temp);

            mpost.x += 2f;

            // The collider and the MjValueAttribute store the tile value on the object, so a later
            // lookup on the object can get it.
            temp.AddComponent<BoxCollider>();
            temp.AddComponent<MjValueAttribute>().MjAttribute = currentList[i]; 
        }

        for (int i = 0; i < 13; i++)
        {
            GameObject temp = CreatePai(leftpost, LeftRotation, LeftSPParent.transform, "LeftSP", "LeftSP_" + i,true);
            temp.SetActive(false);
            LeftShouPai.Add(temp);

            // After the 12th tile (i == 11), the step is 5.1416 instead of 2, so the 13th tile
            // sits apart from the rest of the hand.
            if (i == 11)
            {
                leftpost.z -= 5.1416f;
            }
            else
            {
                leftpost.z -= 2f;
            }

        }

        for (int i = 0; i < 13; i++)
        {
            GameObject temp = CreatePai(rightpost, RightRotation, RightSPParent.transform, "RightSP", "RightSP_" + i,true);
            temp.SetActive(false);
            RightShouPai.Add(temp);
            if (i == 11)
            {
                rightpost.z += 5.1416f;
            }
            else
            {
                rightpost.z += 2f;
            }

        }


        for (int i = 0; i < 13; i++)
        {
            GameObject temp = CreatePai(dmpost, DmRotation, DmSPParent.transform, "DmSP", "DmSP_" + i,true);
            temp.SetActive(false);
            DmShouPai.Add(temp);
            if (i == 11)
            {
                dmpost.x -= 5.1416f;
            }
            else
            {
                dmpost.x -= 2f;
            }

        }

        // Sets up the dice for the dealer seat, then plays the dice animation with ShaiZiNum.
        ZhiSaiZi(ZhuangJiaIndex);
        StartCoroutine(PlayDicesAnimation(ShaiZiNum));//模拟 骰子 摇晃 11-16
    }


    void ShouPaiAnimation()//发牌开始 的 动画
    {
        // Starts the first dealing step with the anclip animation.
        StartCoroutine(AnimationStep(1,anclip));//模拟发牌
    }
   
}
