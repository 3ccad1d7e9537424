/*
 * Runs the countdown-driven turn flow for the local seat and the table effects around it.
 * ChuPaiTimer, LanPaiTimer, ZiDongHuTimer and DuoChiLanPaiTimer all share the one Countdowntimer
 * on TimeCount. Each assigns (not adds) its own OnTimeStop callback, so starting one replaces the
 * expiry action the previous one installed; EnableTimer stops the countdown and detaches the
 * callback. When a discard countdown expires, TuoGuan picks a tile from MyShouPai and plays it
 * through MjAction.ChuPai. Each drawn tile lowers PaiQiangNum through PaiQiangJiShuQi, and the
 * ReducePaiQiang methods remove wall objects from the DicPaiQaing lists. getPlayerDirection turns
 * absolute seat numbers into positions relative to the local player, and the light, hint and badge
 * methods use those positions to place their effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;


public partial class Main : GameParent
{

    /// <summary>
    /// Starts the 9-second discard countdown for the local player. outPai is the tile to play
    /// automatically on expiry; a tile whose ToInt() is 0 lets TuoGuan choose the tile itself.
    /// </summary>
    void ChuPaiTimer(MaJiang outPai)
    {
       
        // The timer is only armed on the local player's own turn, when OutCardIndex equals this
        // client's seat; on any other turn the running timer is left untouched.
        if (OutCardIndex != (int)GlobalClass.CurrentPlayer.DeskIndex)
        {
            return;
        } 
        // Stops any running countdown and drops its callback before a new one is installed.
        EnableTimer();
        // Tiles are made clickable by attaching MjAction. That is skipped while listening, under
        // auto-play, or while a CanTing choice is pending, so the player cannot discard by hand in
        // those states.
        if (!IsTingPaiIng && !IsTuoGuanIng &&!CanTing)
        {
            foreach (GameObject ob in MyShouPai)
            {
                if (ob.GetComponent<MjAction>() == null)
                {
                    ob.AddComponent<MjAction>(); 
                }
            }

        }
        CanOutCard = true;
        TimeCount.GetComponent<Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<Countdowntimer>().WaitTime = 9;
        // The expiry action plays a tile automatically after a 1-second delay with isTimeUp true,
        // then strips MjAction from every hand tile so no manual discard can follow. TuoGuan
        // re-attaches MjAction to its chosen tile before calling ChuPai, so that removal does not
        // block the automatic play.
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate()
        {
            if (outPai.ToInt() == 0)
            {
                StartCoroutine(TuoGuan(new MaJiang(0), 1, true));
            }
            else
            {
                StartCoroutine(TuoGuan(outPai, 1,true));
            }

            foreach (GameObject ob in MyShouPai)
            {
                if (ob.GetComponent<MjAction>() != null)
                {
                    Destroy(ob.GetComponent<MjAction>());
                }
            }
            TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;//還原沒發牌之前的代理，計時器走完過後，清楚代理
            DestoryMoreAnGang();
        };
    }
    /// <summary>
    /// Coroutine wrapper that arms the discard timer only after the given delay.
    /// </summary>
    IEnumerator  DelayeChuPaiTimer(MaJiang ouPai,float secondes)
    {
        yield return new WaitForSeconds(secondes);
        ChuPaiTimer(ouPai);
    }

    void LanPaiTimer()
    {
        LanPaiTimer(false);
    }

    /// <summary>
    /// Gives the player 5 seconds to act on a winning tile. If nothing stops the countdown first,
    /// the win is claimed automatically as self-drawn (isZimo) or as won off another player's
    /// discard.
    /// </summary>
    void ZiDongHuTimer(MaJiang mj, bool isZimo)
    {
        TimeCount.GetComponent<Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<Countdowntimer>().WaitTime = 5;
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate()
        {
            // The win hint and all claim buttons are cleared before the action runs, so the player
            // cannot also click a button during the automatic claim.
            DestoryHuPaiTiShi();
            SetAllButtonEnable();
            if (isZimo)//自摸
            {
                ZiMoAction(mj);
            }
            else
            {
                HuPaiAction(mj);
            }
            TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;//還原沒發牌之前的代理，計時器走完過後，清楚代理
        };
    }

    /// <summary>
    /// 5-second window for answering a claim prompt (the Button_LanPai buttons). isMyOutPai true
    /// means the prompt came up during the local player's own turn, so on expiry hand tiles are
    /// made clickable again and discarding is re-allowed.
    /// </summary>
    void LanPaiTimer(bool isMyOutPai)
    {
        Debug.Log("===============LanPaiTimer=======0000=============");
        TimeCount.GetComponent<Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<Countdowntimer>().WaitTime =5;
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate()
        {
            if (isMyOutPai)
            {
                foreach (GameObject ob in MyShouPai)
                {
                    if (ob.GetComponent<MjAction>() == null)
                    {
                        ob.AddComponent<MjAction>();
                    }
                }
                CanOutCard = true;
            }

            DestoryHuPaiTiShi();//計時器走到時刪除胡牌的顏色
            SetAllButtonEnable();
            // The discard timer is restarted only when the player is free to discard by hand: not
            // listening, no PiaoTingIngType choice active (-1), CanOutCard set, and not under
            // auto-play. Only the other branch clears OnTimeStop here.
            if (!IsTingPaiIng && PiaoTingIngType == -1 && CanOutCard && !IsTuoGuanIng)
            {
                ChuPaiTimer();

            }
            else
            {
                TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;//還原沒發牌之前的代理，計時器走完過後，清楚代理
                // If it is still the local player's turn but a manual discard is not allowed, a
                // tile is played automatically after 0.5 s. Tile value 0 lets TuoGuan pick the
                // tile, and isTimeUp is false.
                if (OutCardIndex == (int)GlobalClass.CurrentPlayer.DeskIndex) //出牌玩家的牌的索引
                {
                    StartCoroutine(TuoGuan(new MaJiang(0), 0.5f, false));
                }
            }
            //process operation flow
            if (CanTing)
            {
                // Any pending CanTing offer lapses with the window, so a later ChuPaiTimer call is
                // no longer held back by it.
                CanTing = false;
            }
            DestoryMoreAnGang();
            LanPaiDropAction();
        };
    }

    /// <summary>
    /// Countdown for choosing among several possible chow combinations. It uses 9 seconds instead
    /// of the 5 of LanPaiTimer.
    /// </summary>
    void DuoChiLanPaiTimer()
    {
        TimeCount.GetComponent<Countdowntimer>().BeginToCount();
        TimeCount.GetComponent<Countdowntimer>().WaitTime = 9;//多吃的時間設置稍微長一點
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = delegate()
        {
			// On expiry, the buttons are hidden, the hand is re-sorted, the claim-drop handling
			// runs, and the discard timer starts, in that order.
			SetAllButtonEnable();
			ShouPaiPaiXu(true);//進行排序
			LanPaiDropAction();
			ChuPaiTimer();
            DestoryMoreAnGang();
        };
    }

    /// <summary>
    /// Despite its name, this stops the shared countdown and clears OnTimeStop, leaving no expiry
    /// action attached. Every timer-starting path relies on it to avoid a stale callback.
    /// </summary>
    public void EnableTimer()
    {
        TimeCount.GetComponent<Countdowntimer>().StopToCount();
        TimeCount.GetComponent<Countdowntimer>().OnTimeStop = null;
    }

    /// <summary>
    /// Unlike ChuPaiTimer(MaJiang), this attaches MjAction to every hand tile unconditionally,
    /// ignoring the listening and auto-play flags, before restarting the discard timer.
    /// </summary>
    public void SetUpAnOtherTimer()
    {
        EnableTimer();
        foreach (GameObject ob in MyShouPai)
        {
            if (ob.GetComponent<MjAction>() == null)
            {

                ob.AddComponent<MjAction>();
            }
        }

        ChuPaiTimer();
    }

    /// <summary>
    /// Only waits and restarts the discard timer; it neither stops the old countdown nor attaches
    /// MjAction to the hand.
    /// </summary>
    public IEnumerator DelayeSetUpAnOtherTimer(float secondes)
    {
        yield return new WaitForSeconds(secondes);
        ChuPaiTimer();
    }

    public void SetAllButtonEnable()
    {
        SetAllButtonEnable(false);
    }

    //传入一个false 代表不做任何的操作
    //传入一个true 代表只能点击取消button，不让点击其他的button
    public void SetAllButtonEnable(bool cancleButton)
    {
        // Every claim button is hidden. With cancleButton true, the one named "quxiao_button" is
        // shown instead, so cancel stays the only available choice.
        foreach (GameObject ob in Button_LanPai.Values)
        {
            if (cancleButton && ob.name.Equals("quxiao_button"))
            {
                ob.active = true;
            }
            else
            {
                ob.active = false;
            }
        }
    }
    //堆藍牌Button設置可操作
    IEnumerator SetButton(string buttonName1,string buttonName2,bool enable,float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (enable && gameStatus != GameStatus.Ending)
        {
            Button_LanPai[buttonName1].active = true;
            Button_LanPai[buttonName2].active = true;
        }
        else
        {
            Button_LanPai[buttonName1].active = false;
            Button_LanPai[buttonName2].active = false;
        }
    }

    /// <summary>
    /// Three-button variant that delegates the first two names to the two-button coroutine and
    /// applies the same enable and Ending rule to the third.
    /// </summary>
    IEnumerator SetButton(string buttonName1, string buttonName2, string buttonName3, bool enable,float seconds)
    {
        yield return new WaitForSeconds(seconds);
        StartCoroutine(SetButton(buttonName1,buttonName2,enable,0f));
        if (enable && gameStatus != GameStatus.Ending)
        {
            Button_LanPai[buttonName3].active = true;
        }
        else
        {
            Button_LanPai[buttonName3].active = false;
        }
    }

    /*
	 * 牌的點擊事件是 此顏色按鈕爲可操作
	 */
    void SetButton(string buttonName1, string buttonName2, string buttonName3, bool enable)
    {
        // Immediate form: starts the coroutine with zero delay.
        StartCoroutine(SetButton(buttonName1, buttonName2, buttonName3,enable,0f));
    }

    void SetButton(string buttonName1, string buttonName2, bool enable)
    {
        StartCoroutine(SetButton(buttonName1, buttonName2, enable,0f));
    }
    /*
	 * 發牌或抓牌時減縮一个牌墙
	 */
    private void ReducePaiQiangByOne()
    {
        // Runs first, so PaiQiangNum is already decremented when the threshold below is tested.
        PaiQiangJiShuQi();
            try 
            {
                List<GameObject> reducePaiqiang;
                // Walks the wall lists backwards. If the current list is empty, it moves to the
                // previous index, wrapping from 0 to 3; for example, index 0 empty selects list 3
                // and stores 3 in PaiQiangIndex. Only one step is taken per call, so if that list
                // is also empty nothing is removed.
                if (DicPaiQaing[PaiQiangIndex].Count > 0)
                {
                    reducePaiqiang = DicPaiQaing[PaiQiangIndex];
                }
                else if (PaiQiangIndex == 0)
                {
                    reducePaiqiang = DicPaiQaing[3];
                    PaiQiangIndex = 3;
                }
                else
                {
                    PaiQiangIndex -= 1;
                    reducePaiqiang = DicPaiQaing[PaiQiangIndex];
                }



                if (reducePaiqiang.Count > 0)
                {
                    // With 4 or fewer tiles left on the counter, the tile is destroyed and
                    // unlisted at once. Otherwise it plays the removal animation and is unlisted
                    // 0.2 s later.
                    if (PaiQiangNum <= 4)
                    {
                        GameObject.Destroy(reducePaiqiang[0]);
                        reducePaiqiang.Remove(reducePaiqiang[0]);
                    }
                    else
                    {
                        StartCoroutine(DestoryPaiQiang(reducePaiqiang[0],reducePaiqiang,0.2f));
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as a PaiQiangIndex key missing from DicPaiQaing, is logged
                // and the call ends without removing a tile; the counter has already been
                // decremented.
                Debug.Log("===牌墙减少一个麻将(顺时针，正常抓牌时==="+ex);
            }
    }


            /// <summary>
            /// Plays the "destory" clip on a wall tile, then destroys it after the delay. The tile
            /// remains in ReducePaiqiang until the wait ends, and removing it triggers a recount
            /// through updatepaiqiang.
            /// </summary>
            IEnumerator DestoryPaiQiang(GameObject signMj, List<GameObject> ReducePaiqiang,float secondes)
            {
                if (signMj.GetComponent<Animation>() == null)
                {
                    signMj.AddComponent<Animation>();
                }
                // The legacy animation property needs an Animation component, which is why one is
                // added above when absent.
                signMj.animation.AddClip(DestoryClip,"destory");
                signMj.animation.Play("destory");
                yield return new WaitForSeconds(secondes);
                GameObject.Destroy(signMj);
                ReducePaiqiang.Remove(signMj);
                updatepaiqiang();
            }

            /// <summary>
            /// Re-syncs the visible wall with the counter. When the four wall lists together hold
            /// more objects than PaiQiangNum (capped at 84), it removes one more tile using the
            /// same selection as ReducePaiQiangByOne. Because the animated path calls back into
            /// this method, removal repeats every 0.2 s; for example, 30 objects with PaiQiangNum
            /// 28 takes two passes. The immediate-destroy path (PaiQiangNum ≤ 4) does not call
            /// back.
            /// </summary>
            private void updatepaiqiang()
            {
                int pailiangcount = MyPaiQiang.Count + LeftPaiQiang.Count + DmPaiQiang.Count + RightPaiQiang.Count;
                    if (pailiangcount > PaiQiangNum && pailiangcount <= 84)
                    {
                        Debug.Log("=====error===error===errorerrorerrorerrorerror=");
                        List<GameObject> reducePaiqiang;
                        if (DicPaiQaing[PaiQiangIndex].Count > 0)
                        {
                            reducePaiqiang = DicPaiQaing[PaiQiangIndex];
                        }
                        else if (PaiQiangIndex == 0)
                        {
                            reducePaiqiang = DicPaiQaing[3];
                            PaiQiangIndex = 3;
                        }
                        else
                        {
                            PaiQiangIndex -= 1;
                            reducePaiqiang = DicPaiQaing[PaiQiangIndex];
                        }



                        if (reducePaiqiang.Count > 0)
                        {
                            if (PaiQiangNum <= 4)
                            {
                                GameObject.Destroy(reducePaiqiang[0]);
                                reducePaiqiang.Remove(reducePaiqiang[0]);
                            }
                            else
                            {
                                StartCoroutine(DestoryPaiQiang(reducePaiqiang[0], reducePaiqiang, 0.2f));
                            }
                        }
                        Debug.Log("=====error===error===errorerrorerrorerrorerror==2222=");
                    }
            }

            /// <summary>
            /// Removes a wall tile for a replacement draw after a kong. It walks Direction forward
            /// through the lists, wrapping from 3 to 0, the opposite way from ReducePaiQiangByOne.
            /// </summary>
            private void ReducePaiQiangByOneBuPai()
            {
                PaiQiangJiShuQi();
                List<GameObject> reducePaiqiang;
                if (DicPaiQaing[Direction].Count > 0)
                {
                    reducePaiqiang = DicPaiQaing[Direction];
                }
                else if (Direction == 3)
                {
                    reducePaiqiang = DicPaiQaing[0];
                    Direction = 0;
                }
                else
                {
                    Direction += 1;
                    reducePaiqiang = DicPaiQaing[Direction];
                }

                // With GangNum odd, the inner test reduces to PaiQiangNum ≤ 4 and the tile taken
                // otherwise is the second-to-last. With GangNum even, it reduces to PaiQiangNum ≤
                // 3 and the last tile is taken. Near the end of the wall, the first tile is taken
                // in both cases.
                if(GangNum%2==1)
                {
                    if (reducePaiqiang.Count > 0)
                    {
                        if(GangNum%2==0&&PaiQiangNum<=3||GangNum%2==1&&PaiQiangNum<=4)
                        {
                            StartCoroutine(DestoryPaiQiang(reducePaiqiang[0],reducePaiqiang,0.2f));
							GameObject.Destroy(reducePaiqiang[0],0.3f);
                            GameObject.Destroy(reducePaiqiang[0], 0.3f);
							GameObject.Destroy(reducePaiqiang[0],0.3f);
                            GameObject.Destroy(reducePaiqiang[0], 0.3f);
                        }
                        else
                        {
						    try{
                            // A list holding a single tile makes the index -1. The resulting
                            // ArgumentOutOfRangeException is caught and logged, and no tile is
                            // removed.
                            StartCoroutine(DestoryPaiQiang(reducePaiqiang[reducePaiqiang.Count - 2], reducePaiqiang, 0.2f));
							GameObject.Destroy(reducePaiqiang[reducePaiqiang.Count - 2],0.3f);
                            GameObject.Destroy(reducePaiqiang[reducePaiqiang.Count - 2], 0.3f);
							GameObject.Destroy(reducePaiqiang[reducePaiqiang.Count - 2],0.3f);
                            GameObject.Destroy(reducePaiqiang[reducePaiqiang.Count - 2], 0.3f);
						}catch(Exception){
							Debug.Log("===="+"reducePaiqiang.Count=3333333333333===="+reducePaiqiang.Count);
						}
				}


                    }
                }
                else
                {
                    if (reducePaiqiang.Count > 0)
                    {
                        if (GangNum % 2 == 0 && PaiQiangNum <= 3 || GangNum % 2 == 1 && PaiQiangNum <= 4)
                        {
                            StartCoroutine(DestoryPaiQiang(reducePaiqiang[0], reducePaiqiang, 0.2f));

							GameObject.Destroy(reducePaiqiang[0],0.3f);
                            GameObject.Destroy(reducePaiqiang[0], 0.3f);
							GameObject.Destroy(reducePaiqiang[0],0.3f);
                            GameObject.Destroy(reducePaiqiang[0], 0.3f);
						}
						else
						{
                            try
                            {
                                // Same removal using the last tile; exceptions here are discarded
                                // without logging.
                                StartCoroutine(DestoryPaiQiang(reducePaiqiang[reducePaiqiang.Count - 1], reducePaiqiang, 0.2f));
								GameObject.Destroy(reducePaiqiang[reducePaiqiang.Count - 1],0.3f);
                                GameObject.Destroy(reducePaiqiang[reducePaiqiang.Count - 1], 0.3f);
								GameObject.Destroy(reducePaiqiang[reducePaiqiang.Count - 1],0.3f);
                                GameObject.Destroy(reducePaiqiang[reducePaiqiang.Count - 1], 0.3f);

							}catch(Exception){}
						}
					
					
				    }
                }
			
            }
    
        


     /*
	   * 在多人游戏中座位号与其他玩家的方位关系会发生变化
	   * parama playIndex 玩家的座位号
	   * return 该玩家相对于当前玩家的方位
	   */
    private DeskDircetion getPlayerDirection(int playIndex) {

            // The local seat is resolved lazily. While DeskIndex is still DeskPosition.Init, it is
            // copied from this user's entry in the current desk's UserList, skipping null slots.
            if (GlobalClass.CurrentPlayer.DeskIndex == DeskPosition.Init) 
            {
                foreach(UserInfo user in GlobalClass.CurrenDeskInfo.UserList)
                { //循环当前的桌牌信息 里面的用户信息
					if(user==null){
						continue;
					}
                    if (user.UserID == GlobalClass.CurrentPlayer.UserID)
                     {//获取当前的用户桌子的信息 
                         GlobalClass.CurrentPlayer.DeskIndex = user.DeskIndex;
                     }
                }
            }
        // Seats run 0–3. Relative to the local seat s, seat s+1 is 右边, s+2 is 对面 and s+3 is 左边,
        // all modulo 4. For example, local seat 2 maps seat 0 to 对面 and seat 1 to 左边.
        if ((int)(GlobalClass.CurrentPlayer.DeskIndex) == playIndex) 
        {//传入的值与目前的玩家的值相等（自己跟自己） 
            return DeskDircetion.当前;
        }

        switch ((int)(GlobalClass.CurrentPlayer.DeskIndex)) 
        {
            case 0:
            if (playIndex == 1)
            {
                    return DeskDircetion.右边;
            }
            else if (playIndex == 2)
            {
                    return DeskDircetion.对面;
            }
            else if (playIndex == 3)
            {
                    return DeskDircetion.左边;
            }
                break;
        case 1:
            if (playIndex == 2)
            {
                return DeskDircetion.右边;
            }
            else if (playIndex == 3)
            {
                return DeskDircetion.对面;
            }
            else if ((int)playIndex == 0)
            {
                    return DeskDircetion.左边;
            }
                break;
        case 2:
            if (playIndex == 3)
            {
                return DeskDircetion.右边;
            }
            else if (playIndex == 0)
            {
                return DeskDircetion.对面;
            }
            else if (playIndex == 1)
            {
                    return DeskDircetion.左边;
            }
                break;
        case 3:
            if (playIndex == 0)
            {
                return DeskDircetion.右边;
            }
            else if (playIndex == 1)
            {
                return DeskDircetion.对面;
            }
            else if (playIndex == 2)
            {
                    return DeskDircetion.左边;
            }
                break;
        }

        // Also reached for any playIndex outside 0–3, so invalid seats resolve to the local
        // position 当前.
        return DeskDircetion.当前;
    }

    //显示牌墙计数器  这个方法是让自己的画面的牌墙变少
    private void PaiQiangJiShuQi() 
    {
        //传入牌墙的数量减一  这个方法一次传一张牌  每次抓牌的时候都会调用这个方法 
        PaiQiangNum--;
        if (PaiQiangNum < 0)
        { 
            return;
        }
        string strPaiQiang = PaiQiangNum.ToString();
        int GeWeiNum  = 9;
        int ShiWeiNum;
        if (strPaiQiang.Length < 2) 
        {
            char sr = strPaiQiang[0];
            GeWeiNum = int.Parse(sr.ToString());
            ShiWei.renderer.material.SetTexture("_MainTex", this.jishuqi[0]);
            GeWei.renderer.material.SetTexture("_MainTex", this.jishuqi[GeWeiNum]);
        }
        else 
        {
            char sr = strPaiQiang[1];
            GeWeiNum = int.Parse(sr.ToString());
            ShiWeiNum = int.Parse(strPaiQiang[0].ToString());
            ShiWei.renderer.material.SetTexture("_MainTex", this.jishuqi[ShiWeiNum]);
            GeWei.renderer.material.SetTexture("_MainTex", this.jishuqi[GeWeiNum]);
        }
}
    /*
     * 点亮不同颜色的光源 
	 * param deskIndex
	 * param isReady
	 */	
    private void LightColor(int deskIndex,bool isReady){
        // Shows the player's info panel and resets its seat colour at full brightness (isRecover
        // false). The desk light is switched on only once the player is ready.
        DeskDircetion direction = getPlayerDirection(deskIndex);//获取人物的方向

        PlayerInfo["player_"+(int)direction].SetActive(true);
        RecoverColor(deskIndex,direction,isReady);//还原文本框的颜色

        if(isReady){
            PlayerLights["lights_"+(int)direction].SetActive(true);
        }
    }

    /*
	 * 改变桌面上光源的颜色 use 協程
	 */
    IEnumerator ChangeLightColor(int deskIndex,DeskDircetion direction,float seconds)
    {
		yield return new WaitForSeconds(seconds);
        DeskDircetion lastDirection = getPlayerDirection(LastOutPlayerDeskIndex);
		
		if(PlayerInfo[("player_"+(int)lastDirection)].GetComponent<Animation>()!=null){
			Destroy(PlayerInfo[("player_"+(int)lastDirection)].GetComponent<Animation>());
		}
		
		// Dims all seats except direction, so the full-colour light set below is the only bright
		// one.
		RecoverColor(direction);
		if(PlayerInfo[("player_"+(int)direction)].GetComponent<Animation>()==null){
			PlayerInfo[("player_"+(int)direction)].AddComponent<Animation>();
		}
		// Colours are fixed per absolute seat number, not per screen position. The full-brightness
		// values match the non-recover values in the four-argument RecoverColor, and ShanShuoClips
		// index equals the seat.
		switch(deskIndex){
		case 0:
    		PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(1f,0f,0f,1f);
			PlayerInfo[("player_"+(int)direction)].animation.AddClip(ShanShuoClips[0],"RedShanShuo");
			PlayerInfo[("player_"+(int)direction)].animation.Play("RedShanShuo");
			break;
		case 1:
			
    		PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(1f,1f,0f,1f);
			PlayerInfo[("player_"+(int)direction)].animation.AddClip(ShanShuoClips[1],"YellowShanShuo");
			PlayerInfo[("player_"+(int)direction)].animation.Play("YellowShanShuo");
			break;
		case 2:
    		PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(0,90f/255,1,1f);
			PlayerInfo[("player_"+(int)direction)].animation.AddClip(ShanShuoClips[2],"BlueShanShuo");
			PlayerInfo[("player_"+(int)direction)].animation.Play("BlueShanShuo");
			break;
		case 3:
    		PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(0,1f,0f,1f);
			PlayerInfo[("player_"+(int)direction)].animation.AddClip(ShanShuoClips[3],"GreenShanShuo");
			PlayerInfo[("player_"+(int)direction)].animation.Play("GreenShanShuo");
			break;
		}
    }

    void ChangeLightColor(int deskIndex, DeskDircetion direction)
    {
		StartCoroutine(ChangeLightColor(deskIndex,direction,0.0f));
	}

	  void RecoverColor(int deskIndex, DeskDircetion direction, bool isReady) {
		
		RecoverColor (deskIndex, direction, isReady, false);
    }

    /// <summary>
    /// Puts every seat except the one at direction into its dimmed state, passing isReady true so
    /// the light is always recoloured.
    /// </summary>
    void RecoverColor(DeskDircetion direction)
    {
		
		for (int deskIndex = 0 ; deskIndex < 4; deskIndex++) 
		{
			DeskDircetion dr = getPlayerDirection(deskIndex);
			if(dr==direction){
				continue;
			}
			RecoverColor(deskIndex, dr, true, true);
		}
	}
	
	/**
	 * 	还原颜色
	 * @param deskIndex 座位号
	 * @param isReady 是否已准备
	 * @param direction 还原的位置
	 * @param isRecover 是否需要恢复
	 */
    void RecoverColor(int deskIndex, DeskDircetion direction,bool isReady,bool isRecover) 
    {
        // For each seat 0–3, the light gets a dim shade when isRecover is true and a full shade
        // when false, but only if isReady is set. The panel's GUITexture tint is always set, at
        // half alpha. Seat numbers outside 0–3 change nothing.
        switch (deskIndex)
        {
            case 0:
                if (isReady)
                {
					if(isRecover){
						PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(64f/255,7f/255,7f/255,1f);
					}
					else{
						PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(1f,0f,0f,1f);
					}
                }
				PlayerInfo["player_" + (int)direction].GetComponent<GUITexture>().color = new Color(0.5f,0f,0f,0.5f);
                break;
            case 1:
                if (isReady)
                {
					if(isRecover){
						PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(80f/255,80f/255,0f,1f);
					}
					else{
						PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(1f,1f,0f,1f);
					}
                }
				PlayerInfo["player_" + (int)direction].GetComponent<GUITexture>().color = new Color(0.5f, 0.5f,0,0.5f);
                break;
            case 2:
                if (isReady)
                {
					if(isRecover){
						PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(0f,25f/255,88f/255,1f);
					}
					else{
						PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(0,90f/255,1,1f);
					}
                }
				PlayerInfo["player_" + (int)direction].GetComponent<GUITexture>().color = new Color(0f, 0f,0.5f,0.5f);
                break;
            case 3:
                if (isReady)
                {
					if(isRecover){
						PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(0f,54f/255,19f/255,1f);
					}
					else{
						PlayerLights["lights_"+(int)direction].GetComponent<MeshRenderer>().material.color = new Color(0f,1f,0f,1f);
					}
                }
				PlayerInfo["player_" + (int)direction].GetComponent<GUITexture>().color = new Color(0f,0.5f,0f,0.5f);
                break;
        }
    }

    //流局提示
    void LiuJuTiShi()
    {
        // Shows the "liuju" hint with all children and hides it again after 4.5 s.
        LanPaiTiShi["liuju"].SetActiveRecursively(true);
        StartCoroutine(SetLanPaiTiShiFalse("liuju",4.5f));
    }
    
    //实现“对” “明杠” “暗杠” “自摸”“放炮"的动画 使用协程
    IEnumerator LanPaiTishiFlash(string lanpainame,DeskDircetion direction)
    {
        yield return new WaitForSeconds(0.4f);
        LanPaiTiShi[lanpainame].SetActiveRecursively(true);
        switch (direction)
        {
            case DeskDircetion.当前:
                LanPaiTiShi[lanpainame].transform.position = new Vector3(0, -7, 0);
                break;
            case DeskDircetion.右边:
                LanPaiTiShi[lanpainame].transform.position = new Vector3(9, 0, 0);
                break;
            case DeskDircetion.对面:
                LanPaiTiShi[lanpainame].transform.position = new Vector3(0, 7, 0);
                break;
            case DeskDircetion.左边:
                LanPaiTiShi[lanpainame].transform.position = new Vector3(-9, 0, 0);
                break;
        }
        StartCoroutine(SetLanPaiTiShiFalse(lanpainame, 1f));
    }
    IEnumerator SetLanPaiTiShiFalse(string lanpainame, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        LanPaiTiShi[lanpainame].SetActiveRecursively(false);
    }

    /*
	 * 出现藍牌的牌局振动方法 
	 * 碰  前后震动
	 * 杠  左右震动
	 * 胡  抛物运动
	 */
    void LanPaiAnimation(int blockType)
    {
        // Uses Vector3.zero as a marker so the coroutine locates the position itself, after a 0.6
        // s delay.
        StartCoroutine(LanPaiAnimation(blockType, Vector3.zero, 0.6f));
	}




    //出现蓝牌的震动方法（几秒以后）
    IEnumerator LanPaiAnimation(int blockType, Vector3 pos, float seconds)
    {   
        yield return new WaitForSeconds(seconds);
        // A squared length of 0.001 or less counts as "no position". The effect is then placed on
        // the object named by LastPlayerOutMjName, so a caller cannot request the world origin
        // itself.
        if ((pos - Vector3.zero).sqrMagnitude <= 0.001)
        {//若两个向量之间的长度的平方 (pos-Vector3.zero) 小于 0.001 f
			//有一个方法可以动态的获取目前打牌的牌的坐标  pos 不为空
            pos = GameObject.Find(LastPlayerOutMjName).transform.position; 
        }
        // blockType selects the effect: 0 plays the win hint directly, 1 and 2 start their
        // coroutines, 3 the self-draw effect, and 4–9 the six DianPaoAni variants. Any other value
        // plays nothing.
        switch (blockType)
        {
            case 0:
                HuPaihintAni(pos.x, pos.y, pos.z);
                break;
            case 1:
                StartCoroutine(PengAni(pos.x, pos.y, pos.z, 0.3f));
                break;
            case 2:
                StartCoroutine(GangPaiani(pos.x, pos.y, pos.z));
                break;
			case 3:
				StartCoroutine(ZimoAni(pos.x,pos.y,pos.z));
				break;
			case 4:
				StartCoroutine(DianPaoAniA(pos.x,pos.y, pos.z));
				break;
			case 5:
				StartCoroutine(DianPaoAniB(pos.x,pos.y,pos.z));
				break;
			case 6:
				StartCoroutine(DianPaoAniC(pos.x,pos.y,pos.z));
				break;
			case 7:
				StartCoroutine(DianPaoAniD(pos.x,pos.y,pos.z));
				break;
			case 8:
				StartCoroutine(DianPaoAniE(pos.x,pos.y,pos.z));
				break;
			case 9:
				StartCoroutine(DianPaoAniF(pos.x,pos.y,pos.z));
				break;
        }
    }
   

    /*
	 * 胡牌貼圖
	 * param direction 座位號
	 * param seconds 時間
	 * param 類型顔色  「0」清一色 「1」混一色 「2」飄 「3」清一色飄  「4」混一色飄
	 */
	IEnumerator MianPianAnimation(DeskDircetion direction, float seconds,int type)
    {
        yield return new WaitForSeconds(seconds);

        // Each relative direction has a fixed table position and a Y rotation in steps of 90°, so
        // the badge faces that player's side.
        Vector3 pos = Vector3.zero;
        Quaternion rot = Quaternion.identity;
        switch (direction)
        {
            case DeskDircetion.当前:
                pos = new Vector3(-11.034f, 0.3030396f, -15.76573f);
                rot.eulerAngles = new Vector3(0, 180, 0);
                break;
            case DeskDircetion.右边:
                pos = new Vector3(15.24951f, 0.3030396f, -12.48108f);
                rot.eulerAngles = new Vector3(0, 90, 0);
                break;
            case DeskDircetion.对面:
                pos = new Vector3(12.68995f, 0.3030396f, 15.76649f);
                rot.eulerAngles = new Vector3(0, 0, 0);
                break;
            case DeskDircetion.左边:
                pos = new Vector3(-15.71518f, 0.3030396f, 12.57188f);
                rot.eulerAngles = new Vector3(0, 270, 0);
                break;
        }

		GameObject ob = (GameObject)Instantiate(Resources.Load("MaJiang/prefab/hupaimianpian"),pos, rot);

		// The badge is recorded in YeSeObject before its material is chosen.
		YeSeObject.Add(ob);

        // Each type loads and instantiates a separate material copy from Resources. Any type
        // outside 0–4 keeps the prefab's own material.
        switch (type)
		{
				//「0」清一色 「1」混一色 「2」飄 「3」清一色飘 「4」混一色飘
			case 0:
				ob.renderer.material = (Material)Instantiate(Resources.Load("MaJiang/materials/hupaimianpianqingyise"));
				break;
			case 1:
				ob.renderer.material = (Material)Instantiate(Resources.Load("MaJiang/materials/hupaimianpianhunyise"));
				break;
			case 2:
				ob.renderer.material = (Material)Instantiate(Resources.Load("MaJiang/materials/hupaimianpianpiao"));
				break;
			case 3:
				ob.renderer.material = (Material)Instantiate(Resources.Load("MaJiang/materials/hupaimianpianqingyisepiao"));
				break;
			case 4:
				ob.renderer.material = (Material)Instantiate(Resources.Load("MaJiang/materials/hupaimianpianhunyisepiao"));
				break;
		}

		// A badge whose material has no main texture is destroyed. It was already added to
		// YeSeObject and is not removed from that list here.
		if(ob.renderer.material.mainTexture==null){
			Destroy(ob);
		}
    }

    /*
	 * 超时托管,自动出牌
	 * 倒计时结束时,自动出牌
	 * param mj //要出的麻将
	 * param seconds //延迟的秒数
	 * param isTimeUp //是否产生倒计时调用 
	 */
    IEnumerator TuoGuan(MaJiang mj, float seconds,bool isTimeUp)
    {
        yield return new WaitForSeconds(seconds);

        GameObject LastMj = null;
        if (mj.ToInt() == 0)
        {
            float maxPosX = float.MinValue;
            foreach (GameObject ob in MyShouPai)
            {
                maxPosX = Math.Max(maxPosX, ob.transform.position.x);
            }
            LastMj = MyShouPai.Find(delegate(GameObject item)
            {
                return item.transform.position.x == maxPosX;
            });
			
			LastMj = MyShouPai[MyShouPai.Count-1];//打最后一张牌
        }
        else
        {
            LastMj = MyShouPai.FindLast(delegate(GameObject item)
            {
                return item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj);
            });
        }
        // MjAction may have been stripped by the timer's expiry handler, so it is re-attached
        // before ChuPai is called with isTimeUp passed through.
        if (LastMj.GetComponent<MjAction>() == null)
        {
            LastMj.AddComponent<MjAction>();
        }
        MjAction ac = LastMj.GetComponent<MjAction>();
        ac.ChuPai(isTimeUp);//调用出牌方法进行打牌
    }
}
