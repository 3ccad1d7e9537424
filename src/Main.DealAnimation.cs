/*
 * Animates the opening deal of the local hand, shrinks the tile walls after the dice roll, fills
 * or clears a seat's on-screen player panel, and converts strings and arrays into tile or number
 * lists. The hand is dealt as three groups of four tiles in MyShouPai and then tile 12, either
 * through clip-driven coroutines that chain themselves or through the SpDhStep1–4 flags, which
 * ShopPlayStep hands from one group to the next. PaiQiangReduce must fill DicPaiQaing before
 * RemovePaiQiang reads it, and RemovePaiQiang keeps its progress in the shared pos and
 * PaiQiangIndex fields. AddUserInfo sets the player's DeskDirection before DisPlayerInfo and
 * ShowPlayerInfo use it to pick the UI set.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;

//遍历场上角色的游戏逻辑
public partial class Main : GameParent
{
    /// <summary>
    /// 摸牌动画
    /// </summary>
    /// <param name="step"></param>
    /// <param name="clip"></param>
    /// <returns></returns>
    IEnumerator AnimationStep(int step, AnimationClip clip)
    {
        // Steps 1 to 3 each reveal four tiles: step 1 covers tiles 0–3, step 2 covers 4–7 and step
        // 3 covers 8–11. Step 4 reveals only tile 12. Steps 1 and 3 play the "fanpai1" sound, and
        // steps 2 and 4 play "fanpai2".
        if(step < 4)
        {
            if(step==1 || step==3)
            {
               AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["fanpai1"]);
            }
            else
            {
               AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["fanpai2"]);
            }
            // For example, step 2 gives i from 4 up to but not including 8. The clip is registered
            // under a name built from the tile index, so every tile plays its own copy of the
            // clip.
            for (int i = (step - 1) * 4; i < ((step - 1) * 4 + 4); i++)
            {
                MyShouPai[i].active = true;
                MyShouPai[i].AddComponent<Animation>();
                MyShouPai[i].animation.AddClip(clip, "animation" + i);
                MyShouPai[i].animation.Play("animation" + i);
                SetZheZhao(i);
            }
        }
        else
        {
            AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["fanpai2"]);
            MyShouPai[12].active = true;
            MyShouPai[12].AddComponent<Animation>();
            MyShouPai[12].animation.AddClip(clip, "animation12");
            MyShouPai[12].animation.Play("animation12");
            SetZheZhao(12);
        }
        // The masks are kept for 0.8 seconds, while the clip plays, and are then destroyed for the
        // same tiles that this step revealed.
        yield return new WaitForSeconds(0.8f);
        if(step < 4)
        {
            for(int i=(step-1)*4; i<((step-1)*4+4); i++)
            {
                RemoveZheZhao(i);
            }
        }
        else
        {
            RemoveZheZhao(12);
        }
        // Instead of looping, each step starts the next step as a new coroutine. A run from step 1
        // therefore passes through four 0.8-second waits, about 3.2 seconds in total, before the
        // finishing branch runs.
        step++;
        if (step < 5)
        {
            StartCoroutine(AnimationStep(step,clip));
        }
        else
        {
            // The finishing work only happens after tile 12 has been revealed: the two digit
            // objects are shown, the hand is sorted, and IsEndTouzi is cleared.
            ShiWei.active = true;
            GeWei.active = true;
            ShouPaiPaiXu(false);
            IsEndTouzi = false;
            // Only the client whose own desk index matches the dealer seat requests the first
            // card.
            if(ZhuangJiaIndex == (int)GlobalClass.CurrentPlayer.DeskIndex)
            {
                RequestSendCard();
            }
        }
    }
    /// <summary>
    /// 开局牌遮罩控制
    /// </summary>
    /// <param name="index"></param>
    private void SetZheZhao(int index)
    {
        GameObject zheZhao = GameObject.Find("zhezhao_" + MyShouPai[index].name) as GameObject;
        if (zheZhao != null)
        {
            return;
        }
    }
    /// <summary>
    /// 移除遮罩
    /// </summary>
    /// <param name="index"></param>
    private void RemoveZheZhao(int index)
    {
        GameObject zheZhao = GameObject.Find("zhezhao_" + MyShouPai[index].name) as GameObject;
        Destroy(zheZhao);
    }
    private void ShouPaiDonghua()
    {
        // Each call starts a fresh ShopPlayStep coroutine for every flag that is set. Each of
        // those coroutines applies only one rotation increment, so the hand turns over through
        // repeated calls. ShopPlayStep moves the flag forward once a group has finished turning.
        if (IsPlayShopPai)
        {
            if(SpDhStep1)
            {
               StartCoroutine(ShopPlayStep(1));
            }
            if(SpDhStep2)
            {
               StartCoroutine(ShopPlayStep(2));
            }
            if(SpDhStep3)
            {
               StartCoroutine(ShopPlayStep(3));
            }
            if(SpDhStep4)
            {
              StartCoroutine(ShopPlayStep(4));
            }
        }
    }
    /// <summary>
    /// 开局摸牌动画
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    IEnumerator ShopPlayStep(int step)
    {
        // The tiles are shown and masked first, and the coroutine then waits half a second before
        // applying one Slerp increment to each tile in the group.
        if (step < 4)
        {
            for (int i = (step - 1) * 4; i < ((step - 1) * 4 + 4); i++)
            {
                SetShopPaiActiveTrue(i);
                SetZheZhao(i);
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = (step - 1) * 4; i < ((step - 1) * 4 + 4); i++)
            {
                FourShouPai(i);
                
            }
            // ChaneRotation moves only part of the way per call, so the step only advances on the
            // call where the last tile of the group reads close to 270 degrees on x. The
            // comparison allows a small tolerance because Slerp only approaches that value.
            Quaternion nowRotation = MyShouPai[step * 4 - 1].transform.rotation;
            Vector3 nowEuler = nowRotation.eulerAngles;
            if (Mathf.Abs(nowEuler.x - 270.0f) < 0.5f)
            {
                for (int i = (step - 1) * 4; i < ((step - 1) * 4 + 4); i++)
                {
                    RemoveZheZhao(i);
                }
                // Each finished group clears its own flag and sets the flag for the next group, so
                // the next call to ShouPaiDonghua works on the next four tiles.
                switch (step)
                {
                    case 1:
                        SpDhStep1 = false;
                        SpDhStep2 = true;
                        break;
                    case 2:
                        SpDhStep2 = false;
                        SpDhStep3 = true;
                        break;
                    case 3:
                        SpDhStep3 = false;
                        SpDhStep4 = true;
                        break;

                }
            }
        }
        else
        {
            // Tile 12 follows the same check as the other groups. When it finishes, it ends the
            // whole animation by clearing IsPlayShopPai and doing the same finishing work as
            // AnimationStep. This path does not request a card.
            SetShopPaiActiveTrue(12);
            SetZheZhao(12);
            yield return new WaitForSeconds(0.5f);
            FourShouPai(12);
            if(Mathf.Abs(MyShouPai[12].transform.rotation.eulerAngles.x - 270.0f) < 0.5f)
            {
                RemoveZheZhao(12);
                SpDhStep4 = false;
                IsPlayShopPai = false;
                ShiWei.active = true;
                GeWei.active = true;
                ShouPaiPaiXu(false);
                IsEndTouzi = false;
            }
        }
    }
    private void SetShopPaiActiveTrue(int index)
    {
        MyShouPai[index].active = true;
    }
    private void FourShouPai(int index)
    {
         // (270, 180, 0) is the target orientation for every hand tile. The 270-degree x value is
         // what ShopPlayStep compares against.
         ChaneRotation(MyShouPai[index],new Vector3(270,180,0));
    }
    //进行旋转
    private void ChaneRotation(GameObject mj, Vector3 endRotation)
    {
        // Slerp is given t = speedShouPaiRotation × Time.deltaTime, which Unity clamps to the
        // range 0 to 1. Each call closes that fraction of the remaining angle. For example, with t
        // = 0.1 the gap shrinks by 10% per call, so the rotation only approaches the target. A t
        // of 1 or more snaps straight to the target.
        Quaternion end = Quaternion.identity;
        end.eulerAngles = endRotation;
        Transform mjTransform = mj.transform;
        mjTransform.rotation = Quaternion.Slerp(mjTransform.rotation,end, speedShouPaiRotation * Time.deltaTime);
    }
    //进行移动
    private void ChangePosition(GameObject mj,Vector3 endPos)
    {
        // MoveTowards moves at most 4 units per second, scaled by the frame time, and never goes
        // past endPos.
        float speedPosition = 4.0f;
        mj.transform.position = Vector3.MoveTowards(mj.transform.position, endPos, speedPosition * Time.deltaTime);
    }
    /// <summary>
    /// 扔骰子之后牌墙减少
    /// </summary>
    private void PaiQiangReduce()
    {
        // Works out which seat's wall starts losing tiles from the dice total and the dealer seat.
        // Seats are numbered 0–3 and wrap around.
        int deskDirection = (int)GlobalClass.CurrentPlayer.DeskIndex;
        int zhuanJiaDirection = ZhuangJiaIndex;
        int shaiZi = ShaiZiNum;
        Direction = 0;
        // A total of 5 or 9 picks the dealer's own seat. A total of 3, 7 or 11 picks the seat two
        // away. A total of 2, 6 or 10 picks the next seat. A total of 4, 8 or 12 picks the
        // previous seat. For example, dealer 3 with a total of 6 gives seat 0, and dealer 1 with a
        // total of 7 gives seat 3. Any other total leaves Direction at 0.
        switch (shaiZi)
        {
            case 5:
            case 9:
                Direction = zhuanJiaDirection;
                break;

            case 3:
            case 7:
            case 11:
                if (zhuanJiaDirection - 2 >= 0)
                    Direction = zhuanJiaDirection - 2;
                else
                    Direction = zhuanJiaDirection + 2;
                break;

            case 2:
            case 6:
            case 10:
                if (zhuanJiaDirection == 3)
                    Direction = 0;
                else
                    Direction = zhuanJiaDirection + 1;

                break;

            case 4:
            case 8:
            case 12:
                if (zhuanJiaDirection == 0)
                    Direction = 3;
                else
                    Direction = zhuanJiaDirection - 1;

                break;
        }

        // Dictionary.Add throws on a key that already exists, so the map must be cleared before it
        // is rebuilt for this roll.
        DicPaiQaing.Clear();
        // Maps each absolute seat to the wall object as drawn from the local player's view. The
        // local seat always gets MyPaiQiang, the next seat gets RightPaiQiang, the seat two away
        // gets DmPaiQiang, and the previous seat gets LeftPaiQiang. PaiQiangReduceDirection
        // records the chosen seat in the same view-relative terms.
        switch (deskDirection)
        {
            case 0:
                DicPaiQaing.Add(0, MyPaiQiang);
                DicPaiQaing.Add(1, RightPaiQiang);
                DicPaiQaing.Add(2, DmPaiQiang);
                DicPaiQaing.Add(3, LeftPaiQiang);
                if (Direction == 0)
                    PaiQiangReduceDirection = DeskDircetion.当前;
                else if (Direction == 1)
                    PaiQiangReduceDirection = DeskDircetion.右边;
                else if (Direction == 2)
                    PaiQiangReduceDirection = DeskDircetion.对面;
                else
                    PaiQiangReduceDirection = DeskDircetion.左边;
                break;

            case 1:
                DicPaiQaing.Add(0, LeftPaiQiang);
                DicPaiQaing.Add(1, MyPaiQiang);
                DicPaiQaing.Add(2, RightPaiQiang);
                DicPaiQaing.Add(3, DmPaiQiang);
                if (Direction == 0)
                    PaiQiangReduceDirection = DeskDircetion.左边;
                else if (Direction == 1)
                    PaiQiangReduceDirection = DeskDircetion.当前;
                else if (Direction == 2)
                    PaiQiangReduceDirection = DeskDircetion.右边;
                else
                    PaiQiangReduceDirection = DeskDircetion.对面;
                break;

            case 2:
                DicPaiQaing.Add(0, DmPaiQiang);
                DicPaiQaing.Add(1, LeftPaiQiang);
                DicPaiQaing.Add(2, MyPaiQiang);
                DicPaiQaing.Add(3, RightPaiQiang);
                if (Direction == 0)
                    PaiQiangReduceDirection = DeskDircetion.对面;
                else if (Direction == 1)
                    PaiQiangReduceDirection = DeskDircetion.左边;
                else if (Direction == 2)
                    PaiQiangReduceDirection = DeskDircetion.当前;
                else
                    PaiQiangReduceDirection = DeskDircetion.右边;
                break;
            case 3:
                DicPaiQaing.Add(0, RightPaiQiang);
                DicPaiQaing.Add(1, DmPaiQiang);
                DicPaiQaing.Add(2, LeftPaiQiang);
                DicPaiQaing.Add(3, MyPaiQiang);
                if (Direction == 0)
                    PaiQiangReduceDirection = DeskDircetion.右边;
                else if (Direction == 1)
                    PaiQiangReduceDirection = DeskDircetion.对面;
                else if (Direction == 2)
                    PaiQiangReduceDirection = DeskDircetion.左边;
                else
                    PaiQiangReduceDirection = DeskDircetion.当前;
                break;

        }
        StartCoroutine(RemovePaiQiang(Direction, shaiZi));
    }
    IEnumerator RemovePaiQiang(int direction,int touzinum)
    {
        // pos is not reset in this method, so it continues from its value before the call.
        // Starting from 0, the method runs twelve batches of four removals (pos 0–47) and then
        // four single removals, reaching 52.
        List<GameObject> reducePaiqiang = DicPaiQaing[direction];
        if (pos < 48)
        {
            for (int i = 0; i < 4; i++)
            {
                // While the chosen wall still has more than touzinum × 2 tiles, the tile at index
                // touzinum × 2 is removed, skipping that many tiles at the front. For example,
                // with touzinum 6 and a 14-tile wall, index 12 is removed at counts 14 and 13. At
                // count 12, removal switches to the front of the previous seat's wall.
                if (DicPaiQaing[direction].Count <= touzinum * 2)
                {
                    if (direction == 0)
                    {
                        reducePaiqiang = DicPaiQaing[3];
                        PaiQiangIndex = 3;
                    }
                    else
                    {
                        reducePaiqiang = DicPaiQaing[direction - 1];
                        PaiQiangIndex = direction - 1;
                    }
                    // If the previous seat's wall is already empty, removal moves back one more
                    // seat, wrapping 1 to 3 and 0 to 2. PaiQiangIndex records which wall the
                    // fallback used, so the single-tile phase can carry on from it.
                    if (reducePaiqiang.Count == 0)
                    {
                        if (direction == 1)
                        {
                            reducePaiqiang = DicPaiQaing[3];
                            PaiQiangIndex = 3;
                        }
                        else if (direction == 0)
                        {
                            reducePaiqiang = DicPaiQaing[2];
                            PaiQiangIndex = 2;
                        }
                        else
                        {
                            reducePaiqiang = DicPaiQaing[direction - 2];
                            PaiQiangIndex = direction - 2;
                        }
                    }
                    Destroy(reducePaiqiang[0]);
                    reducePaiqiang.RemoveAt(0);
                }
                else
                {
                    Destroy(reducePaiqiang[touzinum * 2]);
                    reducePaiqiang.RemoveAt(touzinum * 2);
                }
                pos++;

            }
        }
        else
        {
            // After 48 removals, one tile per call is taken from the front of the wall at
            // PaiQiangIndex. When that wall is empty, removal steps back one seat, wrapping 0 to
            // 3.
            if (DicPaiQaing[PaiQiangIndex].Count > 0)
            {
                reducePaiqiang = DicPaiQaing[PaiQiangIndex];
            }
            else
            {
                if (PaiQiangIndex == 0)
                {
                    reducePaiqiang = DicPaiQaing[3];
                    PaiQiangIndex = 3;
                }
                else
                {
                    PaiQiangIndex--;
                    reducePaiqiang = DicPaiQaing[PaiQiangIndex];
                }
            }
            Destroy(reducePaiqiang[0]);
            reducePaiqiang.RemoveAt(0);
            pos ++;
        }
        // Removals are spaced 0.2 seconds apart. Each call schedules the next until pos reaches
        // 52.
        yield return new WaitForSeconds(0.2f);
        if (pos < 52)
        {
            StartCoroutine(RemovePaiQiang(direction,touzinum));
        }
    }
    /// <summary>
    /// 将UserInfo添加到场上
    /// </summary>
    /// <param name="user"></param>
    private void AddUserInfo(UserInfo user)
    {
        int index = (int)user.DeskIndex;

        // A user whose ID already sits in the right, opposite or left slot is logged and ignored.
        // The local player's slot is not part of this check.
        if (user.UserID == this.RightPlayer.UserID || user.UserID == DmPlayer.UserID || user.UserID == LeftPlayer.UserID)
        {
            Debug.Log("重复进入：userID:" +user.UserID);
            return;
        }

        // The direction is relative to the local player and is derived from the absolute desk
        // index. Every UI lookup in DisPlayerInfo and ShowPlayerInfo is keyed by it, so it must be
        // set before those calls.
        user.DeskDirection = this.getPlayerDirection(index);

        user.Head = LogoLoad.GetLogo(user.LogoName, user.UserID, user.Sex);

        switch (user.DeskDirection)
        {
            case DeskDircetion.当前:
                GlobalClass.CurrentPlayer = user;
                break;
            case DeskDircetion.右边:
                RightPlayer = user;
                break;
            case DeskDircetion.对面:
                DmPlayer = user;
                break;
            case DeskDircetion.左边:
                LeftPlayer = user;
                break;
        }

        // The voice slot is indexed by absolute desk index, not by direction. UserLeave resets the
        // same slot.
        this.YuYinShound[index] = Common.InitHumenSound(user.Sex, this.YuYinShound);

        //初始化手牌 目前是在添加玩家的时候初始化
        InitHand(user);
        //显示玩家背景信息
        this.DisPlayerInfo(user);
    }
    /// <summary>
    ///  显示指定玩家的详细信息
    /// </summary>
    /// <param name="user">要显示的玩家</param>
    private void DisPlayerInfo(UserInfo user)
    {
        // The seat light is switched off first and only switched back on at the end if the user is
        // ready, so a user who is not ready never stays lit.
        LightColor((int)user.DeskIndex, false);

        string sexStr = (user.Sex == false) ? "girl_" : "boy_";

        int index = (int)user.DeskDirection;
        Debug.Log("====在游戏界面上显示玩家信息=11111=index==" + index);
        if (index == 0)
        {
            NGUITools.SetActive(player_0, true);
            NGUITools.SetActive(Moneynum_0, true);
            NGUITools.SetActive(VIP_0, true);
        }
        if (index == 1)
        {

            NGUITools.SetActive(player_1, true);
            NGUITools.SetActive(Moneynum_1, true);
            NGUITools.SetActive(VIP_1, true);
        }

        if (index == 2)
        {
            NGUITools.SetActive(player_2, true);
            NGUITools.SetActive(Moneynum_2, true);
            NGUITools.SetActive(VIP_2, true);
        }

        if (index == 3)
        {
            NGUITools.SetActive(player_3, true);
            NGUITools.SetActive(Moneynum_3, true);
            NGUITools.SetActive(VIP_3, true);
        }

        Debug.Log("====在游戏界面上显示玩家信息=222222=index==");
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            NickName["player_nickname_" + index].GetComponent<GUI_Text>().Text = user.NickName;
        }
        else
        {
            // In match rooms, other players are shown a generic label followed by their direction
            // number instead of their nickname. The local player still sees their own name.
            if (!user.Equals(GlobalClass.CurrentPlayer))
            {
                NickName["player_nickname_" + index].GetComponent<GUI_Text>().Text = "比赛玩家" + ((int)user.DeskDirection);

            }
            else
            {
                NickName["player_nickname_" + index].GetComponent<GUI_Text>().Text = user.NickName;
            }
        }

        ShowPlayerInfo(user);
        // The name colour is chosen by absolute desk index rather than by direction, so a seat
        // keeps the same colour on every client.
        switch ((int)user.DeskIndex)
        {
            case 0:
                NickName["player_nickname_" + index].GetComponent<GUI_Text>().color = new Color(1f, 174f / 255f, 134f / 255f);
                PlayerInfo["name_player_"+index].renderer.material.color = new Color(1f, 174f / 255f, 134f / 255f);
                break;

            case 1:
                 NickName["player_nickname_" + index].GetComponent<GUI_Text>().color = new Color(199f / 255f, 166f / 255f, 98f / 255f);
                PlayerInfo["name_player_" + index].renderer.material.color = new Color(199f / 255f, 166f / 255f, 98f / 255f);
                break;
            case 2:
                NickName["player_nickname_" + index].GetComponent<GUI_Text>().color = new Color(105f / 255f, 194f / 255f, 231f / 255f);
                PlayerInfo["name_player_" + index].renderer.material.color = new Color(105f / 255f, 194f / 255f, 231f / 255f);
                break;

            case 3:
                NickName["player_nickname_" + index].GetComponent<GUI_Text>().color = new Color(162f / 255f, 199f / 255f, 98f / 255f);
                PlayerInfo["name_player_" + index].renderer.material.color = new Color(162f / 255f, 199f / 255f, 98f / 255f);
                break;
        }

        //如果玩家已经准备。就让他亮起来
        if (user.IsReady)
        {
            LightColor((int)user.DeskIndex, true);
        }
    }

    void User0_Press(GameObject go, bool state)
    {
        // The press state is forwarded to the window's hover handlers: true calls OnMouseEnter and
        // false calls OnMouseExit.
        if (state)
        {
            go.GetComponent<UIwindows>().OnMouseEnter();
        }
        else
        {
            go.GetComponent<UIwindows>().OnMouseExit();
        }
    }
    
    void SoundBtn_event(GameObject go, bool state)
    {

        // The toggle's current value decides the result, not the state argument. Background and
        // effect volumes are both set to 1 or 0 together with the voice flag, saved, and then
        // applied through SetGameSetting(true).
        if (go.GetComponent<UIToggle>().value)
        {
            IsOpenSound = true;
            ConstString.Bgvolume = 1f;
            ConstString.Effectvolume = 1f;
            ConstString.HumanSound = true;
        }
        else
        {
            IsOpenSound = false;
            ConstString.Bgvolume = 0f;
            ConstString.Effectvolume = 0f;
            ConstString.HumanSound = false;
        }
        SaveGameSetting();
        SetGameSetting(true);
    }
    // 在玩家头像那显示个人信息
    private void ShowPlayerInfo(UserInfo user)
    {

        int index = (int)user.DeskDirection;
        UserMoney["moneynum_" + index].gameObject.active = true;

        // In the mode selected by GlobalClass.IsYiQuanSai, the panel shows ChouMa in white instead
        // of the wallet balance. "N0" formats the number with thousands separators and no
        // decimals.
        if (GlobalClass.IsYiQuanSai)
        {
            UserMoney["moneynum_" + index].GetComponent<GUI_Text>().Text = user.ChouMa.ToString("N0");
            UserMoney["moneynum_" + index].GetComponent<GUI_Text>().color = Color.white;
           

        }
        else
        {
             // In match rooms, other players' GUI_Text money field is blanked, but the NGUI label
             // still shows their wallet balance.
             if (GlobalClass.CurrentRoomInfo.bMatchRoom && !object.ReferenceEquals(GlobalClass.CurrentPlayer, user))
             {  
                UserMoney["moneynum_" + index].GetComponent<GUI_Text>().Text = "";
                GameObject.Find("Moneynum_" + index).GetComponent<UILabel>().text = user.WalletMoney.ToString("N0");
             }
             else 
             {
               UserMoney["moneynum_" + index].GetComponent<GUI_Text>().Text = user.WalletMoney.ToString("N0");
               GameObject.Find("Moneynum_" + index).GetComponent<UILabel>().text = user.WalletMoney.ToString("N0");
             }
            
           
        }

      PlayerInfo["informoney_" + index].GetComponent<SpriteText>().Text = user.WalletMoney.ToString("N0");
        // A value of 1 only swaps the material and sprite. Values 2 and 3 also play the shared
        // button clip and add a UV scroller at 0.01 speed. The Animation component is added only
        // when it is missing, while the scroller is added on every call.
        if (user.IsVIP > 0)
        {
            PlayerInfo["money_infor_" + index].renderer.enabled = true;
            if(user.IsVIP==1)
            {
                PlayerInfo["money_infor_" + index].renderer.sharedMaterial = Resources.Load("Common/Materials/vip1") as Material;
                    GameObject.Find("VIP_" + index.ToString()).GetComponent<UISprite>().spriteName = "lanzhuan";

            }
            else if(user.IsVIP==2)
            {

                AnimationClip vipAni = Resources.Load("Common/Spare1/button_animation_new") as AnimationClip;
          
                if (PlayerInfo["money_infor_"+index].GetComponent<Animation>() == null)
                {
                    PlayerInfo["money_infor_"+index].AddComponent<Animation>();
                    
                }
                PlayerInfo["money_infor_"+index].animation.AddClip(vipAni, "button_animation_new");
                PlayerInfo["money_infor_"+index].animation.clip = vipAni;
                PlayerInfo["money_infor_"+index].animation.Play("button_animation_new");
                UVScroller_DecalTex tempUV= PlayerInfo["money_infor_"+index].AddComponent<UVScroller_DecalTex>();
                tempUV.scrollSpeed = 0.01f;
                tempUV.OldSpeed = 0.01f;
                PlayerInfo["money_infor_"+index].renderer.sharedMaterial = Resources.Load("Common/Materials/vip2") as Material;
                GameObject.Find("VIP_" + index.ToString()).GetComponent<UISprite>().spriteName = "hongzhuan";

            }
            else if(user.IsVIP==3)
            {
                GameObject.Find("VIP_" + index.ToString()).GetComponent<UISprite>().spriteName = "huangguan";
                AnimationClip vipAni = Resources.Load("Common/Spare1/button_animation_new") as AnimationClip;
                PlayerInfo["money_infor_" + index].renderer.sharedMaterial = Resources.Load("Common/Materials/vip3") as Material;
                if (PlayerInfo["money_infor_"+index].GetComponent<Animation>() == null)
                {
                    PlayerInfo["money_infor_"+index].AddComponent<Animation>();
                    
                }
                PlayerInfo["money_infor_"+index].animation.AddClip(vipAni, "button_animation_new");
                PlayerInfo["money_infor_"+index].animation.clip = vipAni;
                PlayerInfo["money_infor_"+index].animation.Play("button_animation_new");
                UVScroller_DecalTex tempUV = PlayerInfo["money_infor_"+index].AddComponent<UVScroller_DecalTex>();
                tempUV.scrollSpeed = 0.01f;
                tempUV.OldSpeed = 0.01f;
            }
        }
        else
        {
            PlayerInfo["money_infor_" + index].renderer.enabled = false;

            GameObject.Find("VIP_" + index.ToString()).GetComponent<UISprite>().enabled = false;
        }
 
        NickName["player_nickname_" + index].active = true;
        PlayerInfo["head_" + index].active = true;
        // The level badge is hidden for other players in match rooms, in the same way as their
        // money text.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom && !object.ReferenceEquals(GlobalClass.CurrentPlayer, user))
        {
            PlayerInfo["level_" + index].active = false;
        }
        else
        {
            PlayerInfo["level_" + index].active = true;
        }

        PlayerInfo["name_player_" + index].GetComponent<TextMesh>().text = user.NickName;
        if (user.Sex)
        {
            PlayerInfo["renwu_" + index].renderer.material.mainTexture = Resources.Load(@"MaJiang/images/ui/boynew") as Texture;
          
            PlayerInfo["head_" + index].GetComponent<Gui_Texture_Anchor>().Texture=Texture_UserLogo["boy"] as Texture;
        }
        else
        {
            PlayerInfo["renwu_"+index].renderer.material.mainTexture = Resources.Load(@"MaJiang/images/ui/girlnew") as Texture;
            PlayerInfo["head_" + index].GetComponent<Gui_Texture_Anchor>().Texture =Texture_UserLogo["girl"] as Texture;
        }
        PlayerInfo["informoney_" + index].GetComponent<SpriteText>().Text = user.WalletMoney.ToString("N0");
        int level = 0;
        int expcost = 0;
	    // GetExperienceLevelHelp fills in level and expcost. The level picks the "level"+level
	    // texture, and expcost is shown as the denominator in "(experience/expcost)".
	    Common.GetExperienceLevelHelp(20038400, user.Experience, ref level, ref expcost);
        //显示个人资料
        PlayerInfo["level_" + index].GetComponent<Gui_Texture_Anchor>().Texture = ExpLevel_Textures["level"+level];
        PlayerInfo["dengji_" + index].renderer.material.mainTexture = ExpLevel_Textures["level" + level];
        PlayerInfo["exp_" + index].GetComponent<TextMesh>().text = "(" + user.Experience + "/" + expcost + ")";
        PlayerInfo["loss_" + index].GetComponent<TextMesh>().text = user.LoseCount.ToString("N0");
        PlayerInfo["lp_" + index].GetComponent<TextMesh>().text = user.EscapeCount.ToString("N0");
        PlayerInfo["ping_" + index].GetComponent<TextMesh>().text = user.MidCount.ToString("N0");
        PlayerInfo["win_" + index].GetComponent<TextMesh>().text = user.WinCount.ToString("N0");

        // The divisor falls back to 1 when no games have been counted, which avoids dividing by
        // zero: 0 / 1 shows "0%". The "0%" format multiplies by 100 and rounds. For example, 3
        // wins out of 8 counted games gives 0.375, shown as "38%".
        int count = user.LoseCount + user.MidCount + user.WinCount;

        PlayerInfo["wp_" + index].GetComponent<TextMesh>().text = string.Format("{0:0%}",  (float)user.WinCount / ((count != 0) ? count : 1));
    }
    /// <summary>
    /// 用户离开房间
    /// </summary>
    /// <param name="deskIndex"></param>
    private void UserLeave(int deskIndex)
    {
        // deskIndex is the absolute seat. The UI is cleared through the direction computed from
        // it, but the voice slot is reset by the desk index itself.
        DeskDircetion direction = this.getPlayerDirection(deskIndex);
       
        Debug.Log("userleave deskIndex:" + deskIndex);
        int index = (int)direction;
        NickName["player_nickname_"+index].GetComponent<GUI_Text>().Text = "";

        PlayerLights["lights_" + index].SetActiveRecursively(false);

        ShowOrHideInfo(index, false);
        PlayerInfoObject["information_float" + index].SetActiveRecursively(false);
        if (index == 0)
        {
            NGUITools.SetActive(player_0, false);
            NGUITools.SetActive(Moneynum_0, false);
            NGUITools.SetActive(VIP_0, false);
        }
        if (index == 1)
        {

            NGUITools.SetActive(player_1, false);
            NGUITools.SetActive(Moneynum_1, false);
            NGUITools.SetActive(VIP_1, false);
        }

        if (index == 2)
        {
            NGUITools.SetActive(player_2, false);
            NGUITools.SetActive(Moneynum_2, false);
            NGUITools.SetActive(VIP_2, false);
        }

        if (index == 3)
        {
            NGUITools.SetActive(player_3, false);
            NGUITools.SetActive(Moneynum_3, false);
            NGUITools.SetActive(VIP_3, false);
        }
        YuYinShound[deskIndex] = HuMenSoundEnum.未初始化;

        //清空数据
        if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
        {
            switch (direction)
            {
                case DeskDircetion.对面:
                    PublicChat.AddSystemMessage(DmPlayer.NickName + "已离开");
                    if (vipDM != null)
                        Destroy(vipDM);
                    break;
                case DeskDircetion.右边:
                    PublicChat.AddSystemMessage(RightPlayer.NickName + "已离开");
                     if (vipright != null)
                        Destroy(vipright);
                    break;
                case DeskDircetion.左边:
                    PublicChat.AddSystemMessage(LeftPlayer.NickName + "已离开");
                    if (vipleft != null)
                        Destroy(vipleft);
                    break;
            }
        }
        // The slot is replaced by whatever Clone returns, and that value's UserID is set to -1.
        // The slot therefore no longer matches the departed user in AddUserInfo's duplicate check,
        // so they can join again. The local player's direction has no case, so that slot is left
        // as it is.
        switch (direction)
        {
            case DeskDircetion.对面:
                DmPlayer = (UserInfo)DmPlayer.Clone();
                DmPlayer.UserID = -1;
                if (vipDM != null)
                    Destroy(vipDM);
                break;
            case DeskDircetion.右边:
                RightPlayer = (UserInfo)RightPlayer.Clone();
                RightPlayer.UserID = -1;
                if (vipright != null)
                    Destroy(vipright);
                break;
            case DeskDircetion.左边:
                LeftPlayer = (UserInfo)LeftPlayer.Clone();
                LeftPlayer.UserID = -1;
                if (vipleft != null)
                    Destroy(vipleft);
                break;
        }
        TishiMusicObject.audio.PlayOneShot(Resources.Load("Login/Sounds/ssg_fx_User_out") as AudioClip);
    }
    /// <summary>
    /// 开始牌墙动画
    /// </summary>
    /// <param name="secondes"></param>
    /// <returns></returns>
    IEnumerator StartPaiQiangDonghua(float secondes)
    {
        Debug.Log("======================SendCard===========55555555======");
          // The wall is built only after the given delay has passed.
          yield return new WaitForSeconds(secondes);
          CreatePaiQiang();
    }
    private void SendMessage(string cmd, System.Collections.Hashtable hashtable)
    {
    }
    private List<MaJiang> StringToMaJiangList(string mjStr)
    {
        List<MaJiang> mjList = new List<MaJiang>();
        // A null or empty string returns an empty list, and so does any string whose trimmed
        // length is 1 or less, such as "5". Pieces that are empty or not integers are skipped. For
        // example, "11,12,,x,13" gives three tiles: 11, 12 and 13.
        if (string.IsNullOrEmpty(mjStr) || mjStr.Trim().Length <= 1)
            return mjList;

        string[] mjStrList = mjStr.Split(',');
        foreach (string item in mjStrList)
        {
            if (item.Length > 0)
            {
                int intValue = 0;
                if (int.TryParse(item, out intValue))
                    mjList.Add(new MaJiang(intValue));
            }
        }

        return mjList;
    }
    private List<int> StringToIntList(string intStr)
    {
        List<int> mjList = new List<int>();

        // Unlike StringToMaJiangList, a single-character string is parsed here, so "5" gives [5].
        // int.TryParse accepts surrounding spaces, so " 7" gives 7.
        if (string.IsNullOrEmpty(intStr) || intStr.Trim().Length <= 0)
            return mjList;

        string[] mjStrList = intStr.Split(',');
        foreach (string item in mjStrList)
        {
            if (item.Length > 0)
            {
                int intValue = 0;
                if (int.TryParse(item, out intValue))
                    mjList.Add(intValue);
            }
        }

        return mjList;
    }
    private List<byte> CharArrayToByteList(char[] intStr)
    {
        List<byte> mjList = new List<byte>();

        // Arrays with one element or none return an empty list. Each digit character becomes its
        // digit value as a byte, and any other character is skipped. For example, {'1','x','3'}
        // gives [1, 3].
        if (intStr.Length <= 1)
            return mjList;

        foreach (char item in intStr)
        {
            if (item.ToString().Length > 0)
            {
                int intValue = 0;
                if (int.TryParse(item.ToString(), out intValue))
                    mjList.Add(System.Convert.ToByte(intValue));
            }
        }

        return mjList;
    }
    private List<int> IntArrayToList(int size, int[] array)
    {
        List<int> mjList = new List<int>();
        // Copies the first size elements in order. A size larger than the array's length throws
        // IndexOutOfRangeException.
        for (int i = 0; i < size; i++)
        {
            mjList.Add(array[i]);
        }
        return mjList;
    }
    private List<byte> ByteArrayToList(int size, byte[] array)
    {
        List<byte> mjList = new List<byte>();
        for (int i = 0; i < size; i++)
        {
            mjList.Add(array[i]);
        }
        return mjList;
    }

    private List<byte> ByteArrayToList(byte[] array)
    {
        List<byte> mjList = new List<byte>();
        // Zero bytes are dropped and the order of the rest is kept. For example, {3,0,5} gives
        // [3,5]. ByteArrayToMjList applies the same rule, creating one MaJiang per non-zero byte.
        foreach (byte item in array)
        {
            if (item > 0)
            {
                mjList.Add(item);
            }
        }
        return mjList;
    }
    private List<MaJiang> ByteArrayToMjList(byte[] array)
    {
        List<MaJiang> mjList = new List<MaJiang>();
        foreach (byte item in array)
        {
            if (item > 0)
            {
                mjList.Add(new MaJiang(item));
            }
        }
        return mjList;
    }

    private void ChuPaiTimer()
    {
        // Forwards to the MaJiang overload with a tile built from 0.
        ChuPaiTimer(new MaJiang(0));
    }
}
