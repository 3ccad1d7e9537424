/*
 * Shows and wires the claim prompts offered to the local player: peng, the gang variants, kouting
 * angang, ting, piaoting and hu. Each prompt method plays a prompt sound, shows an action button
 * next to a cancel button, and binds their click handlers through Common.SetButtonEnable. Most
 * confirm handlers run the matching action, then call SetAllButtonEnable and EnableTimer. Cancel
 * handlers undo highlights and drop or report the choice, and many then hand the turn back to the
 * discard countdown (ChuPaiTimer) or to hosted play (TuoGuan). When several four-tile groups are
 * possible, MoreAnGang shows a picker built from DuoXuan objects and DestoryMoreAnGang hides it.
 * The handlers share CanOutCard, CanTing, CanPiaoTing, MyShouPai, LastPlayerOutMj and MustOutPai.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Timers;

public partial class Main : GameParent
{
    // 提示碰牌
    private void PengPaiBefore(int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        // SetButton with a trailing float argument is started as a coroutine, while the
        // four-argument form used further down is called directly.
        StartCoroutine(SetButton("peng_button", "peng_flash", "peng_flash", true, 0.0f));
        // The x position is 5.831181 - lanPaiNum * 4.2, so each step of lanPaiNum moves the button
        // 4.2 units left; for example, lanPaiNum 2 gives x = -2.568819.
        Button_LanPai["peng_button"].transform.position = new Vector3(5.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        // 取消按钮
        StartCoroutine(SetButton("quxiao_button", "peng_flash", true, 0.0f));
        // 碰按钮
        Common.SetButtonEnable(Button_LanPai["peng_button"], (ButtonAction.BtnEvents)delegate ()
        {
            // Confirm clears the hu hint and performs the peng before the buttons and the timer
            // are reset.
            DestoryHuPaiTiShi();
            PengPaiAction();
            SetAllButtonEnable();
            EnableTimer();
        }, true);
        // 取消牌
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], (ButtonAction.BtnEvents)delegate ()
        {
            // Peng cancel only drops and restarts the timer; unlike the gang cancels below, it
            // does not touch CanOutCard or start ChuPaiTimer.
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            // 放下蓝牌
            LanPaiDropAction();
            //开始出牌倒计时
            EnableTimer();
        }, true);
        // The hover preview tints hand tiles equal to LastPlayerOutMj with LanPaiColor, but the
        // counter stops the loop after the second match, so a third copy stays untinted.
        Button_LanPai["peng_button"].GetComponent<ButtonAction>().OnMouseEntered = (ButtonAction.BtnEvents)delegate ()
        {
            var num = 0;
            foreach (var item in MyShouPai)
            {
                if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj))
                {
                    item.renderer.material.color = ConstString.LanPaiColor;
                    num++;
                    if (num == 2)
                    {
                        break;
                    }
                }
            }
        };
        // On exit, every matching tile, not just the two tinted ones, gets the material color of
        // LeftShouPai[0], which serves here as the normal tile color.
        Button_LanPai["peng_button"].GetComponent<ButtonAction>().OnMouseExited = (ButtonAction.BtnEvents)delegate ()
        {
            foreach (var item in MyShouPai)
            {
                if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj))
                {
                    item.renderer.material.color = LeftShouPai[0].renderer.material.color;
                }
            }
        };
    }
    //杠牌提示
    private void GangPaiActionBefore(int gangType, int lanPaiNum)
    {
        // Unlike the peng prompt, this shows the gang button by a direct SetButton call and plays
        // no prompt sound; the position uses the same 5.831181 base and 4.2 step.
        SetButton("gang_button", "gang_flash", "gang_flash", true);
        Button_LanPai["gang_button"].transform.position = new Vector3(5.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        // 取消按钮
        StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0.0f));
        // 杠按钮
        Common.SetButtonEnable(Button_LanPai["gang_button"], (ButtonAction.BtnEvents)delegate ()
        {
            DestoryHuPaiTiShi();
            // gangType 1 runs MingGangPaiActionOne without arguments; any other value runs
            // MingGangPaiActionTwo on MustOutPai as a coroutine with no delay.
            if (gangType == 1)
            {
                MingGangPaiActionOne();
            }
            else
            {
                StartCoroutine(MingGangPaiActionTwo(MustOutPai, 0.0f));
            }
            SetAllButtonEnable();
            EnableTimer();
        }, true);
        // 取消牌
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], (ButtonAction.BtnEvents)delegate ()
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            //放下蓝牌
            LanPaiDropAction();
            // 开始出牌倒计时
            EnableTimer();
            // Only for gangType 2 does cancel reopen discarding: CanOutCard is set, then
            // ChuPaiTimer starts if ting, piaoting (PiaoTingIngType other than -1) and hosting are
            // all off, and otherwise TuoGuan is started with MaJiang(0) after 0.5 seconds.
            if (gangType == 2)
            {
                CanOutCard = true;
                if (!IsTingPaiIng && PiaoTingIngType == -1 && !IsTuoGuanIng)
                {
                    ChuPaiTimer();
                }
                else
                {
                    StartCoroutine(TuoGuan(new MaJiang(0), 0.5f, false));//是否托管出牌
                }
            }
        }, true);

        // Hover tinting is bound only when PiaoTingIngType is -1, and unlike the peng preview it
        // tints every matching tile with no cap of two.
        if (PiaoTingIngType == -1)
        {
            Button_LanPai["gang_button"].GetComponent<ButtonAction>().OnMouseEntered = (ButtonAction.BtnEvents)delegate ()
            {
                foreach (var item in MyShouPai)
                {
                    if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj))
                    {
                        item.renderer.material.color = ConstString.LanPaiColor;
                    }
                }
            };
            Button_LanPai["gang_button"].GetComponent<ButtonAction>().OnMouseExited = (ButtonAction.BtnEvents)delegate ()
            {
                foreach (var item in MyShouPai)
                {
                    if (item.GetComponent<MjValueAttribute>().MjAttribute.Equals(LastPlayerOutMj))
                    {
                        item.renderer.material.color = LeftShouPai[0].renderer.material.color;
                    }
                }
            };
        }
    }
    // 尖杠
    private void JianGangAction(List<MaJiang> jianGangList, int lanPaiNum)
    {
        // Prompts a gang chosen from jianGangList and starts DelayCanOutP alongside; the gang
        // button's handler branches on how many entries the list holds.
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("gang_button", "gang_flash", "gang_flash", true);
        Button_LanPai["gang_button"].transform.position = new Vector3(5.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        // 取消按钮
        StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0.0f));
        StartCoroutine(DelayCanOutP());
        Debug.Log("===JianGangAction===JianGangAction====");
        // 杠按钮
        Common.SetButtonEnable(Button_LanPai["gang_button"], (ButtonAction.BtnEvents)delegate ()
        {
            // CanOutCard goes false first, and neither branch below sets it back.
            CanOutCard = false;
            jianGangList.ForEach(delegate (MaJiang item)
            {
                Common.Log("jianganglist:__" + item);
            });
            // With exactly one entry, that tile is ganged directly through MingGangPaiActionTwo,
            // and the buttons and timer are reset.
            if (jianGangList.Count == 1)
            {
                StartCoroutine(MingGangPaiActionTwo(jianGangList[0], 0.0f));
                SetAllButtonEnable();
                EnableTimer();
            }
            else
            {
                // With several entries, each value is repeated four times so MoreAnGang receives
                // blocks of four equal tiles; for example, [X, Y] becomes [X,X,X,X,Y,Y,Y,Y], which
                // is two groups. Type 3 is recorded on the picker for this path.
                var xList = new List<MaJiang>();
                foreach (var item in jianGangList)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        xList.Add(item);
                    }
                }
                MoreAnGang(xList, 3);

                // On the picker path, SetAllButtonEnable(true) runs and EnableTimer is not called.
                SetAllButtonEnable(true);

            }

        }, true);
        // 取消牌
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], (ButtonAction.BtnEvents)delegate ()
        {
            DestoryHuPaiTiShi();

            SetAllButtonEnable();

            //放下蓝牌
            LanPaiDropAction();
            //开始出牌倒计时
            EnableTimer();
            // This cancel always reopens discarding and picks ChuPaiTimer or TuoGuan with the same
            // three flags as in GangPaiActionBefore.
            CanOutCard = true;
            if (!IsTingPaiIng && PiaoTingIngType == -1 && !IsTuoGuanIng)
            {
                ChuPaiTimer();
            }
            else
            {
                StartCoroutine(TuoGuan(new MaJiang(0), 0.5f, false));//是否托管出牌
            }
            // Only a list of more than one entry reaches the MoreAnGang picker, so only then is
            // the picker hidden.
            if (jianGangList.Count > 1)
            {
                DestoryMoreAnGang();
            }
        }, true);
    }
    // 暗杠提示
    private void AnGangActionBefore(int lanPaiNum, List<MaJiang> listMj)
    {
        // Dark-gang prompt: listMj holds four tiles per group, so a count above 4 means more than
        // one group is offered.
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("angang_button", "angang_flash", "angang_flash", true);
        Button_LanPai["angang_button"].transform.position = new Vector3(5.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        // 取消按钮
        SetButton("quxiao_button", "quxiao_button", true);
        StartCoroutine(DelayCanOutP());
        Debug.Log("===AnGangActionBefore===AnGangActionBefore====");
        // 取消牌
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], (ButtonAction.BtnEvents)delegate ()
        {
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            //放下蓝牌
            LanPaiDropAction();
            CanOutCard = true;
            // In this cancel, EnableTimer runs only on the ting/piaoting/hosting branch; the
            // manual branch relies on ChuPaiTimer alone.
            if (!IsTingPaiIng && PiaoTingIngType == -1 && !IsTuoGuanIng)
            {
                ChuPaiTimer();
            }
            else
            {
                EnableTimer();
                StartCoroutine(TuoGuan(new MaJiang(0), 0.5f, false));//是否托管出牌
            }
            // More than four tiles means the picker may have been shown, so it is hidden.
            if (listMj.Count > 4)
            {
                DestoryMoreAnGang();
            }
        }, true);
        // 暗杠按钮
        Common.SetButtonEnable(Button_LanPai["angang_button"], (ButtonAction.BtnEvents)delegate ()
        {
            // CanOutCard is cleared and then set back to true on the picker branch, which leaves
            // discarding allowed while the picker is up; type 1 marks this source.
            CanOutCard = false;
            DestoryHuPaiTiShi();
            if (listMj.Count > 4)
            {
                CanOutCard = true;
                MoreAnGang(listMj, 1);
                SetAllButtonEnable(true);
            }
            else
            {
                // A single group of four goes straight to AnGangPaiAction with the whole list.
                AnGangPaiAction(listMj);
                SetAllButtonEnable();
                EnableTimer();

            }
        }, true);
    }

    /// <summary>
    /// Hides every DuoXuan object, including the frame and any slots left over from an earlier,
    /// larger picker.
    /// </summary>
    public void DestoryMoreAnGang()
    {
        foreach (var item in DuoXuan.Values)
        {
            item.active = false;
        }
        // Hand colors are reset to LeftShouPai[0]'s color only when neither ting nor hosting is
        // active, so tile colors set during those modes are left alone.
        if (!IsTingPaiIng && !IsTuoGuanIng)
        {
            MyShouPai.ForEach(delegate (GameObject item)
            {
                item.renderer.material.color = LeftShouPai[0].renderer.material.color;
            });
        }
    }
    // 咕听暗杠提示
    private void KouTingAnGangBefore(List<MaJiang> koutingList, int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("koutingangang_button", "kouting_ting_flash", "kouting_ting_flash", true);
        // The kouting angang button uses base x 4.831181, one unit right of the peng and gang
        // base, with the same 4.2 step per lanPaiNum.
        Button_LanPai["koutingangang_button"].transform.position = new Vector3(4.831181f - lanPaiNum * 4.2f, 5.499f, -34f);

        SetButton("quxiao_button", "quxiao_button", true);
        StartCoroutine(DelayCanOutP());
        Debug.Log("===KouTingAnGangBefore===KouTingAnGangBefore====");
        // 取消牌
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], (ButtonAction.BtnEvents)delegate ()
        {
            // Cancel clears IsHuPaiTiShi on every hand tile that has an MjAction but keeps the
            // components. It then drops, reopens discarding, clears CanTing and starts ChuPaiTimer
            // whether or not hosting is active.
            SetAllButtonEnable();
            foreach (var item in MyShouPai)
            {
                if (item.GetComponent<MjAction>() != null)
                {
                    var itemAction = item.GetComponent<MjAction>();
                    itemAction.IsHuPaiTiShi = false;
                }
            }
            LanPaiDropAction();
            CanOutCard = true;
            CanTing = false;
            ChuPaiTimer();
            if (koutingList.Count > 4)
            {
                DestoryMoreAnGang();
            }

        }, true);
        // The confirm handler is picked at setup time: more than four tiles binds the picker with
        // type 2, and otherwise KouTingAnGangPaiAction runs on the whole list.
        if (koutingList.Count > 4)
        {
            Common.SetButtonEnable(Button_LanPai["koutingangang_button"], (ButtonAction.BtnEvents)delegate ()
            {
                MoreAnGang(koutingList, 2);
                SetAllButtonEnable(true);
            }, true);
        }
        else
        {
            Common.SetButtonEnable(Button_LanPai["koutingangang_button"], (ButtonAction.BtnEvents)delegate ()
            {
                KouTingAnGangPaiAction(koutingList);
                SetAllButtonEnable();
                EnableTimer();
            }, true);
        }
    }
    //多张四个牌组成的组合
    private void MoreAnGang(List<MaJiang> anGangList, int type)
    {
        // The list must be a whole number of four-tile groups, and there must be at least two
        // groups, e.g. 8 or 12 tiles; 4 tiles (one group) or 6 tiles return without showing
        // anything, which leaves case 1 of the switch unreachable.
        if (anGangList.Count % 4 != 0 || anGangList.Count / 4 <= 1)
        {
            return;
        }
        var groups = anGangList.Count / 4;
        DuoXuan["duogang"].active = true;
        DuoXuan["duogang"].SetActiveRecursively(true);
        // duoPos holds slot positions for blocks of four equal tiles and teshuPos for mixed
        // blocks; both are filled for 2 to 5 groups, and the left and right frame pieces spread
        // wider as the group count grows.
        Vector3[] duoPos = new Vector3[5];
        Vector3[] teshuPos = new Vector3[5];

        //初始化的坐标
        switch (groups)
        {
            case 1:
                break;
            case 2:
                DuoXuan["left"].transform.localPosition = new Vector3(-20.03405f, 0f, 0f);
                DuoXuan["right"].transform.localPosition = new Vector3(20.03405f, 0f, 0f);
                duoPos[0] = new Vector3(-8.62f, 8.16f, -34.584f);
                duoPos[1] = new Vector3(-0.41f, 8.16f, -34.584f);
                teshuPos[0] = new Vector3(-12.67f, 6.81f, -34.584f);
                teshuPos[1] = new Vector3(-3.97f, 6.81f, -34.584f);
                break;
            case 3:
                DuoXuan["left"].transform.localPosition = new Vector3(-28.0681f, 0f, 0f);
                DuoXuan["right"].transform.localPosition = new Vector3(28.0681f, 0f, 0f);
                duoPos[0] = new Vector3(-12.6f, 8.16f, -34.584f);
                duoPos[1] = new Vector3(-4.58f, 8.16f, -34.584f);
                duoPos[2] = new Vector3(3.4f, 8.16f, -34.584f);
                teshuPos[0] = new Vector3(-16.1f, 6.88f, -34.584f);
                teshuPos[1] = new Vector3(-7.84f, 6.8f, -34.584f);
                teshuPos[2] = new Vector3(0.33f, 6.8f, -34.584f);
                break;
            case 4:
                DuoXuan["left"].transform.localPosition = new Vector3(-36.8698f, 0f, 0f);
                DuoXuan["right"].transform.localPosition = new Vector3(36.8698f, 0f, 0f);
                duoPos[0] = new Vector3(-16.558f, 8.16f, -34.584f);
                duoPos[1] = new Vector3(-8.59f, 8.16f, -34.584f);
                duoPos[2] = new Vector3(-0.64f, 8.16f, -34.584f);
                duoPos[3] = new Vector3(7.3f, 8.16f, -34.584f);
                teshuPos[0] = new Vector3(-20.28f, 6.8f, -34.584f);
                teshuPos[1] = new Vector3(-12.38f, 6.8f, -34.584f);
                teshuPos[2] = new Vector3(-4.3f, 6.8f, -34.584f);
                teshuPos[3] = new Vector3(3.7f, 6.8f, -34.584f);
                break;
            case 5:
                DuoXuan["left"].transform.localPosition = new Vector3(-47.34629f, 0f, 0f);
                DuoXuan["right"].transform.localPosition = new Vector3(47.34629f, 0f, 0f);
                duoPos[0] = new Vector3(-21f, 8.2f, -34.584f);
                duoPos[1] = new Vector3(-12.65f, 8.2f, -34.584f);
                duoPos[2] = new Vector3(-4.32f, 8.2f, -34.584f);
                duoPos[3] = new Vector3(3.92f, 8.2f, -34.584f);
                duoPos[4] = new Vector3(12.2f, 8.2f, -34.584f);
                teshuPos[0] = new Vector3(-24.5f, 6.84f, -34.584f);
                teshuPos[1] = new Vector3(-16.3f, 6.84f, -34.584f);
                teshuPos[2] = new Vector3(-8.121f, 6.84f, -34.584f);
                teshuPos[3] = new Vector3(-0.04f, 6.848f, -34.584f);
                teshuPos[4] = new Vector3(8f, 6.84f, -34.500f);
                break;
        }
        Debug.Log("==MoreAnGang===groups=" + groups);
        for (int i = 0; i < groups; i++)
        {
            // Take followed by Skip selects the i-th block of four; for i = 1, Take(8).Skip(4)
            // yields items 4 to 7.
            var itemList = anGangList.Take((i + 1) * 4).Skip(i * 4).ToList();//取出一份
            // A block whose first three tiles are equal uses the gangduoxuan_0N slot, and any
            // other block uses teshugang_0N, where N is i + 1, so the names run from 01 to 05.
            if (itemList[0].Equals(itemList[1]) && itemList[0].Equals(itemList[2]))
            {
                var gangDX = "gangduoxuan_0" + (i + 1).ToString();
                DuoXuan[gangDX].active = true;
                DuoXuan[gangDX].transform.position = duoPos[i];
                // The caller's type (1, 2 or 3 from the callers in this file) and the block's four
                // tiles are stored on the slot's MoreSelectAction and MjValueAttribute.
                DuoXuan[gangDX].GetComponent<MoreSelectAction>().MoreLanPaiType = type;
                DuoXuan[gangDX].GetComponent<MjValueAttribute>().MjAttributeList = itemList;
                // A texture scale of 1/9 by 0.2 shows one cell of a 9 by 5 grid. The offset picks
                // column Num - 1 and a row from Suite; for example, Num 3 and Suite 48 give x =
                // 2/9 ≈ 0.222 and y = (80 - 48) / 16 / 5 = 0.4.
                DuoXuan[gangDX].renderer.material.SetTextureScale("_MainTex", new Vector2(0.11111111f, 0.2f));
                DuoXuan[gangDX].renderer.material.SetTextureOffset("_MainTex", new Vector2((itemList[0].Num - 1) / 9f, (80 - itemList[0].Suite) / 16 / 5f));
            }
            else
            {
                string ggoTexuGang = string.Empty;
                ggoTexuGang = "teshugang_0" + (i + 1).ToString();
                DuoXuan[ggoTexuGang].active = true;
                DuoXuan[ggoTexuGang].transform.position = teshuPos[i];

                DuoXuan[ggoTexuGang].GetComponent<MoreSelectAction>().MoreLanPaiType = type;
                DuoXuan[ggoTexuGang].GetComponent<MjValueAttribute>().MjAttributeList = itemList;
                // Mixed blocks choose a texture by the first tile's Suite. Suite 64 keeps the
                // current material at offset (0, 0.5); 80 and every other suite load a shared
                // material and pick a quadrant by counting particular tile values.
                if (itemList[0].Suite == 64)
                {
                    DuoXuan[ggoTexuGang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
                }
                else if (itemList[0].Suite == 80)
                {
                    DuoXuan[ggoTexuGang].renderer.sharedMaterial = Resources.Load("MaJiang/materials/ZFB") as Material;
                    // Two tiles with value 81 select (0.5, 0.5); otherwise two with value 82
                    // select (0, 0); otherwise the offset is (0.5, 0). A block with two 81s and
                    // two 82s takes the first branch.
                    var count1 = itemList.FindAll(delegate (MaJiang item)
                    {
                        return item.ToInt() == 81;
                    }).Count;
                    var count2 = itemList.FindAll(delegate (MaJiang item)
                    {
                        return item.ToInt() == 82;
                    }).Count;
                    if (count1 == 2)
                    {
                        DuoXuan[ggoTexuGang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
                    }
                    else if (count2 == 2)
                    {
                        DuoXuan[ggoTexuGang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
                    }
                    else
                    {
                        DuoXuan[ggoTexuGang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
                    }
                }
                else
                {
                    DuoXuan[ggoTexuGang].renderer.sharedMaterial = Resources.Load("MaJiang/materials/MMD") as Material;
                    // The same quadrant rule as the 81/82 branch, but it counts values 17 and 33
                    // on the other loaded material.
                    var count1 = itemList.FindAll(delegate (MaJiang item)
                    {
                        return item.ToInt() == 17;
                    }).Count;
                    var count2 = itemList.FindAll(delegate (MaJiang item)
                    {
                        return item.ToInt() == 33;
                    }).Count;
                    if (count1 == 2)
                    {
                        DuoXuan[ggoTexuGang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
                    }
                    else if (count2 == 2)
                    {
                        DuoXuan[ggoTexuGang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
                    }
                    else
                    {
                        DuoXuan[ggoTexuGang].renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
                    }
                }
            }
        }
    }
    // 提示听牌-预听
    private void TingPaiActionBefore(List<MaJiang> tingPaiList, int lanPaiNum)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("kouting_button", "ting_flash", "ting_flash", true);
        Button_LanPai["kouting_button"].transform.position = new Vector3(4.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        SetButton("quxiao_button", "quxiao_button", true);
        // CanTing stays false until the kouting button is pressed, and DelayCanOutTP runs in the
        // meantime.
        CanTing = false;
        StartCoroutine(DelayCanOutTP());
        Debug.Log("===TingPaiActionBefore===TingPaiActionBefore====");
        // 咕听按钮
        Common.SetButtonEnable(Button_LanPai["kouting_button"], (ButtonAction.BtnEvents)delegate ()
        {
            // SetAllButtonEnable(true) runs here, as on the picker paths, before the hand is
            // recolored.
            SetAllButtonEnable(true);
            CanTing = true;
            EnableTimer();
            //咕听使用颜色区分
            var momoList = new List<MaJiang>();
            foreach (var item in MyShouPai)
            {
                // If the last hand tile is itself in tingPaiList, it is flagged and the loop ends;
                // because it is the final element, the break only skips recoloring it, so it keeps
                // its current color.
                if (item.Equals(MyShouPai[MyShouPai.Count - 1]) && tingPaiList.Contains(item.GetComponent<MjValueAttribute>().MjAttribute))
                {
                    if (item.GetComponent<MjAction>() == null)
                    {
                        item.AddComponent<MjAction>();
                    }
                    var itemAction = item.GetComponent<MjAction>();
                    itemAction.IsHuPaiTiShi = true;
                    break;
                }
                // Only the first tile of each value is judged, because later duplicates, tracked
                // in momoList, are tinted KouTingColor and lose their MjAction. For example, with
                // values [A, A, B] and tingPaiList {A}, the first A stays normal and is flagged,
                // while the second A and the B are tinted.
                var mj = item.GetComponent<MjValueAttribute>().MjAttribute;
                if (momoList.Contains(mj))
                {
                    item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    if (item.GetComponent<MjAction>() != null)
                        Destroy(item.GetComponent<MjAction>());

                }
                else
                {
                    if (tingPaiList.Contains(mj))
                    {
                        if (item.GetComponent<MjAction>() == null)
                        {
                            item.AddComponent<MjAction>();
                        }
                        var itemAction = item.GetComponent<MjAction>();
                        itemAction.IsHuPaiTiShi = true;
                        item.renderer.material.SetColor("_Color", ConstString.MjNormalColor);
                    }
                    else
                    {
                        item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                        if (item.GetComponent<MjAction>() != null)
                            Destroy(item.GetComponent<MjAction>());
                    }
                    momoList.Add(mj);
                }
            }
            // ChuPaiTimer starts and discarding is re-enabled only after the whole hand has been
            // marked.
            ChuPaiTimer();
            CanOutCard = true;
        }, true);

        // 取消牌
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], (ButtonAction.BtnEvents)delegate ()
        {
            // Cancel clears IsHuPaiTiShi on every tile that has an MjAction, so no tile stays
            // flagged as a ting discard.
            foreach (var item in MyShouPai)
            {
                if (item.GetComponent<MjAction>() != null)
                {
                    var itemAction = item.GetComponent<MjAction>();
                    itemAction.IsHuPaiTiShi = false;
                }
            }
            SetAllButtonEnable();
            CanTing = false;
            // Instead of LanPaiDropAction, this reports a declined ting through SendTingPaiAction
            // with MaJiang(0), then uses DelayeSetUpAnOtherTimer to start a timer after 0.5
            // seconds.
            SendTingPaiAction(false, new MaJiang(0));
            EnableTimer();
            StartCoroutine(DelayeSetUpAnOtherTimer(0.5f));
            // DestoryMoreAnGang also resets the hand colors when neither ting nor hosting is
            // active, which undoes any partial tinting.
            DestoryMoreAnGang();
        }, true);
    }
    // 提示飘听
    private void PiaoTingActionBefore(List<MaJiang> tingPaiList, int lanPaiNum)
    {
        // Follows the same layout and flow as TingPaiActionBefore, but confirm sets CanPiaoTing
        // instead of CanTing, and DelayCanOutPTP is the coroutine started.
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
        SetButton("piaoting_button", "piaoting_flash", "piaoting_flash", true);
        Button_LanPai["piaoting_button"].transform.position = new Vector3(4.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        SetButton("quxiao_button", "quxiao_button", true);
        CanTing = false;
        Common.Log("=================++++++++==+++++++>>>>444444444444444444");
        StartCoroutine(DelayCanOutPTP());
        Debug.Log("===PiaoTingActionBefore===PiaoTingActionBefore====");
        // 飘听按钮
        Common.SetButtonEnable(Button_LanPai["piaoting_button"], (ButtonAction.BtnEvents)delegate ()
        {
            SetAllButtonEnable(true);
            CanPiaoTing = true;
            EnableTimer();
            var momoList = new List<MaJiang>();
            // Uses the same marking walk as the kouting confirm; tiles that can be discarded also
            // get their _Emission reset to MjNormalEmission.
            foreach (var item in MyShouPai)
            {
                if (item.Equals(MyShouPai[MyShouPai.Count - 1]) && tingPaiList.Contains(item.GetComponent<MjValueAttribute>().MjAttribute))
                {
                    if (item.GetComponent<MjAction>() == null)
                    {
                        item.AddComponent<MjAction>();
                    }
                    var itemAction = item.GetComponent<MjAction>();
                    itemAction.IsHuPaiTiShi = true;
                    break;
                }
                var mj = item.GetComponent<MjValueAttribute>().MjAttribute;
                if (momoList.Contains(mj))
                {
                    item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    if (item.GetComponent<MjAction>() != null)
                        Destroy(item.GetComponent<MjAction>());
                }
                else
                {
                    if (tingPaiList.Contains(mj))
                    {
                        if (item.GetComponent<MjAction>() == null)
                        {
                            item.AddComponent<MjAction>();
                        }
                        var itemAction = item.GetComponent<MjAction>();
                        itemAction.IsHuPaiTiShi = true;
                        item.renderer.material.SetColor("_Color", ConstString.MjNormalColor);
                        item.renderer.material.SetFloat("_Emission", ConstString.MjNormalEmission);
                    }
                    else
                    {
                        item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                        if (item.GetComponent<MjAction>() != null)
                            Destroy(item.GetComponent<MjAction>());
                    }
                    momoList.Add(mj);
                }
            }
            ChuPaiTimer();
            CanOutCard = true;
        }, true);

        // 取消牌
        Common.SetButtonEnable(Button_LanPai["quxiao_button"], (ButtonAction.BtnEvents)delegate ()
        {
            foreach (var item in MyShouPai)
            {
                if (item.GetComponent<MjAction>() != null)
                {
                    var itemAction = item.GetComponent<MjAction>();
                    itemAction.IsHuPaiTiShi = false;
                }
            }
            SetAllButtonEnable();
            // Cancel clears CanPiaoTing and drops through LanPaiDropAction rather than sending a
            // ting message.
            CanPiaoTing = false;
            LanPaiDropAction();
            EnableTimer();
            StartCoroutine(DelayeSetUpAnOtherTimer(0.5f));
            DestoryMoreAnGang();
        }, true);
    }
    // 胡牌提示自摸或点炮
    private void HuPaiActionBefore(bool isZiMo, int lanPaiNum, bool isTing)
    {
        TishiMusicObject.audio.PlayOneShot(TishiMusicClip["hutishi"]);
        // For a self-draw the buttons are shown by direct calls; otherwise the delayed overloads
        // run as coroutines.
        if (isZiMo)
        {
            SetButton("hu_button", "hu_anima", "hu_flash", true);
            SetButton("quxiao_button", "quxiao_button", true);
        }
        else
        {
            StartCoroutine(SetButton("hu_button", "hu_anima", "hu_flash", true, 0.0f));
            StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0.0f));
        }
        // isTing moves the hu button one unit further left, with base x 3.831181 instead of
        // 4.831181; for example, lanPaiNum 1 gives -0.368819 instead of 0.631181.
        if (isTing)
        {
            Button_LanPai["hu_button"].transform.position = new Vector3(3.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        }
        else
        {
            Button_LanPai["hu_button"].transform.position = new Vector3(4.831181f - lanPaiNum * 4.2f, 5.499f, -34f);
        }
        Common.SetButtonEnable(Button_LanPai["hu_button"], (ButtonAction.BtnEvents)delegate ()
        {
            DestoryHuPaiTiShi();
            // A self-draw wins on MustOutPai; otherwise the win is on LastPlayerOutMj, the tile
            // the last player put out.
            if (isZiMo)
            {
                ZiMoAction(MustOutPai);
            }
            else
            {
                HuPaiAction(LastPlayerOutMj);
            }
            SetAllButtonEnable();
            EnableTimer();
        }, true);
        // When isTing is true, this method binds no cancel handler.
        if (!isTing)
        {
            Common.SetButtonEnable(Button_LanPai["quxiao_button"], (ButtonAction.BtnEvents)delegate ()
            {
                DestoryHuPaiTiShi();
                SetAllButtonEnable();
                //放下蓝牌
                LanPaiDropAction();
                EnableTimer();
                // Only a declined self-draw resumes the turn, through ChuPaiTimer when neither
                // ting nor hosting is active and otherwise through TuoGuan; this check ignores
                // PiaoTingIngType. A declined win on a discard only drops and restarts the timer.
                if (isZiMo)
                {
                    if (!IsTingPaiIng && !IsTuoGuanIng)
                    {
                        ChuPaiTimer();
                    }
                    else
                    {
                        StartCoroutine(TuoGuan(new MaJiang(0), 0.5f, false));//是否托管出牌
                    }
                }



            }, true);
        }
    }
}
