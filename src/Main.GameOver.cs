/*
 * Ends a mahjong round on screen: it rebuilds the local hand and then stages the win reveal and
 * the settlement panel. GameOver is the driving coroutine. It optionally re-sorts the hand through
 * ShouPaiPaiXu, plays a camera move or a big-win effect for a discard win, pushes the winner's
 * tiles down, and then fills and reveals the settlement panel. At its end it starts ShowFanXing,
 * which starts ShowTotalFanShu, which starts ShowPlayerWinLost, so the scoring lines appear one
 * after another. All of these read and write shared fields of Main, such as the hand lists, the
 * ting/tuoguan flags, the JieSuanKuang panel dictionary, AllFanShu and the fanXings/fanShus
 * arrays, so the order of the yields decides what the player sees and when.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public partial class Main : GameParent
{
	/// <summary>
	/// Rebuilds the local player's hand objects from MyListMajiang. Each old tile is destroyed
	/// along with the overlay found by the name "zhezhao_" plus the tile's name. The data list is
	/// then sorted, and one tile object is created per entry in a row to the right.
	/// </summary>
	public void ShouPaiPaiXu (bool isChuPai) 
	{

		foreach(GameObject ob in MyShouPai)
		{
			// The overlay is found by name, so it must be destroyed before its tile, while the
			// tile's name is still readable.
			Destroy(GameObject.Find("zhezhao_"+ob.name));
			Destroy(ob);
		}
		
		// The list is cleared after the loop because removing items during the foreach would
		// invalidate the enumerator.
		MyShouPai.Clear ();
		MyListMajiang.Sort ();
	
		// Tiles start at x = -20 and each one adds 2, so a 14-tile hand spans x = -20 to x = 6.
		Vector3 startPos = new Vector3 (-20.0f, 1.35f, -25f);
		
		MyRotation.eulerAngles = new Vector3 (270, 180, 0);
		
		for (int i = 0; i<MyListMajiang.Count; i++) 
		{	
			// Each tile gets a name made from its index, "MySp_0", "MySp_1" and so on, so names
			// follow the sorted order rather than the old objects.
			GameObject ob = CreatePai (startPos, MyRotation, MySPParent.transform, "MySP", "MySp_"+i);
			MJCreater.Draw(MyListMajiang[i],ob,Texture_MaJiang);
			// Layer 10 is set here, and GameOver resets it to 0 on a discard win.
			ob.layer = 10;
			MyShouPai.Add(ob);
			startPos.x+=2;
			ob.AddComponent<BoxCollider>();
			// The tile's value is stored on its MjValueAttribute component, so other code can read
			// the tile's identity from the clicked object.
			ob.AddComponent<MjValueAttribute> ().MjAttribute = MyListMajiang[i];

			//自己没有停牌 也没有托管 并且没有飘停牌动作 那么让牌有单击拖动事件
			if(IsTingPaiIng == false && IsTuoGuanIng == false && PiaoTingIngType == -1)
			{
				// Click and drag (MjAction) is only added when the player can still act freely:
				// not ting, not under auto-play, and with no piao-ting state (-1).
				if(ob.GetComponent<MjAction>() == null)
				{
					ob.AddComponent<MjAction>();
				}
			}
			//自己托管时 改变牌的颜色 听牌或飘停时加上听牌动作
			if(IsTuoGuanIng == true)
			{
				// Under auto-play every tile is tinted, whether or not the ting action is added.
				ob.renderer.material.SetColor("_Color", ConstString.KouTingColor);
			    if(IsTingPaiIng  || PiaoTingIngType != -1 )
				{
					ob.AddComponent<TingPaiAction>();
				}
			}
		}

		//自己没有在听牌的时候 进行自己的胡牌提示信息的移除
		if(IsTingPaiIng == false && PiaoTingIngType == -1)
		{
			// The hu hint is removed only when no ting of either kind is active. While ting, it is
			// only hidden, so it can be shown again later.
			RemoveHuPaiTiShi();
		}
		else /*自己听牌的时候让胡牌提示隐藏*/
		{
			// The hint object is deactivated together with all its children.
			DuoXuan["hupaitishi"].SetActiveRecursively(false);
		   
		}
	}
	/// <summary>
	/// 游戏结束
	/// </summary>
	/// <param name='winSPList'>
	/// 赢方手牌
	/// </param>
	/// <param name='lanPaiList'>
	/// 赢方蓝牌
	/// </param>
	/// <param name='mj'>
	/// 胡牌麻将
	/// </param>
	/// <param name='winDeskIndex'>
	/// 赢方位置
	/// </param>
	/// <param name='loseDeskindex'>
	/// 失败方位置
	/// </param>
	IEnumerator GameOver (List<MaJiang> winSPList,
	                      List<MaJiang> lanPaiList, 
	                      MaJiang mj,
	                      int winDeskIndex,
	                      int loseDeskindex,
	                      float waitSeconds,
	                      bool isZiMo)
	{
		// Runs the whole end-of-round sequence over time. Its fixed waits (2 s for a self-draw,
		// 2.5/3.5 s for a big win, then waitSeconds or 3 s) set the pacing before the settlement
		// panel fills in.
		RoomTaskInstance.UpdateTaskContent();
		DestoryMoreAnGang ();//结算时，移除多选补杠杆和牌
		//自己胡牌时
		if(IsTingPaiIng)
		{
			//倒牌  
			MyShouPai[MyShouPai.Count - 1].transform.localScale = ConstString.Scale;
			// If the local player is in ting, the last hand tile is scaled to ConstString.Scale.
			// When someone else won, the hand is rebuilt so that this last tile lands in its
			// sorted place.
			if(winDeskIndex != (int)GlobalClass.CurrentPlayer.DeskIndex)/*放炮的时候，让自己最后一张牌放在正确的位置。*/
			{

				ShouPaiPaiXu(false);

			}

		}
		// The auto-play object is destroyed here, so the next round starts without it.
		if(TuoGuanGO != null)
		{
			//这里是结算游戏  倒牌期间  若托管了 记得把托管销毁  保证下局渲染自动托管的出牌时间
			 Destroy(TuoGuanGO);


		}
        // The level texture key is "level" plus the level that Common.GetExperienceLevel returns
        // for the winner's experience. The wind label is cleared so the label from the previous
        // round is not shown while the reveal runs.
        UserInfo winUser = GetUserByDeskIndex(winDeskIndex);//获取赢方
        //显示头像上的等级显示
        JieSuanKuang["hu_level"].renderer.material.mainTexture = ExpLevel_Textures["level" + Common.GetExperienceLevel(20038400, winUser.Experience)];
        // This label is filled again near the end of the method, from winUser.Eswn.
        JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = string.Empty;

		//停2秒 给点接受底牌动画时间
		if(isZiMo)
		{
			// Only a self-draw waits here, to give the winning tile's animation time to play.
			yield return new WaitForSeconds(2);
		}
		//移除玩家的自摸和点炮提示
		DestoryHuPaiTiShi();
		//设置所有人的准备状态从准备变为未准备
		setAllPlayerReadyStatus (false);

       //非比赛时让背景音乐不再循环
        if (!GlobalClass.IsYiQuanSai)
        {
            // Outside match play, the background music is set to stop looping, so the current
            // track ends by itself.
            BGMusicObject.audio.loop = false;
        }

		//赢方方位
		DeskDircetion win = getPlayerDirection (winDeskIndex);

		// JintouTexiao chooses between the two big-win reveals further down. It is only true when
		// the winner is in ting and, for the other seats, that ting is not a piao-ting.
		bool JintouTexiao = false;//默认不播放盘打锦绣的图片

		//赢方听牌且不是飘停时播放
		switch (win) {
		case DeskDircetion.当前:
			// For the local seat, only IsTingPaiIng is checked here; no piao-ting flag is checked
			// for this seat.
			if(IsTingPaiIng)
				JintouTexiao = true;
			break;

		case DeskDircetion.右边:
			if(RightPlayerTingPai && rightPlayerPiaoTing == false)
				JintouTexiao = true;
			break;
		case DeskDircetion.对面:
			if(DmPlayerTingPai && DmPlayerPiaoTing == false)
				JintouTexiao = true;
			break;
		case DeskDircetion.左边:
			if(LeftPlayerTingPai && leftPlayerPiaoTing == false)
				JintouTexiao = true;
			break;
		}

		//点炮时 显示赢方的手牌
		if(!isZiMo)
		{
			// Collects the winner's hand objects, so that the winning hand can be redrawn face up
			// in the order of winSPList.
			List<GameObject> shouPaiObject = new List<GameObject>();
			switch (win) {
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
			
			// Makes the local hand look like a passive hand on a discard win: layer 0, the color
			// and emission of the left player's first tile, and no click or ting actions. This
			// requires LeftShouPai to hold at least one tile.
			for(int i = 0; i < MyShouPai.Count; i++){
				MyShouPai[i].layer = 0;
				MyShouPai[i].renderer.material.SetColor("_Color", LeftShouPai[0].renderer.material.color);
				MyShouPai[i].renderer.material.SetFloat("_Emission", LeftShouPai[0].renderer.material.GetFloat("_Emission"));
				if(MyShouPai[i].GetComponent<MjAction>() != null)
				{
					Destroy(MyShouPai[i].GetComponent<MjAction>());
				}
				if(MyShouPai[i].GetComponent<TingPaiAction>() != null)
				{
					Destroy(MyShouPai[i].GetComponent<TingPaiAction>());
				}
			}
			
			// The local hand is skipped because it already shows its own tiles. Other seats are
			// redrawn by index, so winSPList must have at least as many entries as that seat's
			// hand objects.
			for(int i = 0; i < shouPaiObject.Count; i++){
				if(win != DeskDircetion.当前)
					MJCreater.Draw(winSPList[i], shouPaiObject[i],Texture_MaJiang);
			}

            //自己胡牌时胡牌提示信息消失
            RemoveHuPaiTiShi();

            DeskDircetion direction = getPlayerDirection(winDeskIndex);

            if (direction != DeskDircetion.当前 && isZiMo == false)
            {
                // Layer 0 on all own tiles when another seat won, repeating what the loop above
                // already did for each tile.
                MyShouPai.ForEach((item) => { item.layer = 0; });

            }

            //大胡但不播放金头特效时 摄像机移向赢方并推牌
            if (AllFanShu >= 4 && !JintouTexiao)
            {
                //停止背景音乐
                BGMusicObject.audio.Stop();
                // Big win without the effect: the camera moves over 3 s to the winner's seat
                // position, always with the same near rotation, while the tiles are pushed down
                // over 5 s. The 3.5 s wait lets the move finish before the sequence goes on.
                switch (direction)
                {

                    case DeskDircetion.当前:
                        StartCoroutine(CameraMoveTo(CameraPos["CurrPos1"], CameraRotate["CurrNearRotate1"], 3f));
                        break;
                    case DeskDircetion.右边:
                        StartCoroutine(CameraMoveTo(CameraPos["RightPos1"], CameraRotate["CurrNearRotate1"], 3f));
                        break;
                    case DeskDircetion.对面:
                        StartCoroutine(CameraMoveTo(CameraPos["DmPos1"], CameraRotate["CurrNearRotate1"], 3f));
                        break;
                    case DeskDircetion.左边:
                        StartCoroutine(CameraMoveTo(CameraPos["LeftPos1"], CameraRotate["CurrNearRotate1"], 3f));
                        break;

                }


                StartCoroutine(ZiMoTuiPai(win, false, winSPList, 5.0f));
                yield return new WaitForSeconds(3.5f);

            }

            else if (JintouTexiao && AllFanShu >= 4)
            {
                // Big win with the effect: after a 2.5 s pause, each seat sets the voice sex, the
                // effect camera rotation, the CameraEffect direction and ZimoInt (0 self, 1 right,
                // 2 across, 3 left).
                yield return new WaitForSeconds(2.5f);

                bool sex = false;
                switch (direction)
                {
                    case DeskDircetion.当前:
                        sex = GlobalClass.CurrentPlayer.Sex;//获取自己的性别
                        MyRotation.eulerAngles = new Vector3(0, 90, 0);
                        cameraEffect.WinDir = CameraEffect.WinDirection.Self;
                        ZimoInt = 0;
                        break;
                    case DeskDircetion.右边:
                        sex = RightPlayer.Sex;//获取右方玩家的性别
                        MyRotation.eulerAngles = new Vector3(0, 0, 0);
                        cameraEffect.WinDir = CameraEffect.WinDirection.Right;
                        ZimoInt = 1;
                        break;
                    case DeskDircetion.对面:
                        sex = DmPlayer.Sex;//获取对面玩家的性别
                        MyRotation.eulerAngles = new Vector3(0, 270, 0);
                        cameraEffect.WinDir = CameraEffect.WinDirection.Top;
                        ZimoInt = 2;
                        break;
                    case DeskDircetion.左边:
                        sex = LeftPlayer.Sex;//获取左方玩家的性别
                        MyRotation.eulerAngles = new Vector3(0, 180, 0);
                        cameraEffect.WinDir = CameraEffect.WinDirection.Left;
                        ZimoInt = 3;
                        break;

                }
                // This check is always true inside the branch, since the branch already requires
                // AllFanShu >= 4.
                if (AllFanShu >= 4)
                {
                    //直接调用公共方法传递分数来加载实例化给自摸特效形式
                    InstanceDaHu(sex, direction);

                }

                //判断屏幕的宽高比例是4:3 还是16:9
                float ScreenWidth = (float)Screen.width / (float)Screen.height;
                //显示4个视频中的一个
                if (ZimoInt == 0 || ZimoInt == 2)
                {

                    // ZimoInt 0 and 2 always use camera rig 02. Seats 1 and 3 use rig 13 on
                    // screens with a width/height of 1.6 or more (16:9 gives about 1.78, 4:3 gives
                    // about 1.33), and rig 02 otherwise.
                    ZimoCamera02.SetActiveRecursively(true);
                    cameraEffect.mat = RenderMaterial02;
                    ZimoCamera02.GetComponentInChildren<Camera>().depth = 15f;
                }
                else
                {

                    if (ScreenWidth >= 1.6f && (ZimoInt == 3 || ZimoInt == 1))
                    {
                        ZimoCamera13.SetActiveRecursively(true);
                        cameraEffect.mat = RenderMaterial13;
                        ZimoCamera13.GetComponentInChildren<Camera>().depth = 15f;
                        
                        

                    }
                    else
                    {
                        if (ZimoInt == 3 || ZimoInt == 1)
                        {
                            ZimoCamera02.SetActiveRecursively(true);
                            cameraEffect.mat = RenderMaterial02;
                            ZimoCamera02.GetComponentInChildren<Camera>().depth = 15f;
                        }
                        
                        
                    }
                }
                //隐藏玩家的名字和头像
                ShowOrHideInfo(ZimoInt, false);

                // Alpha is set to 0 first, so that ChangeAlpha can fade the effect in from fully
                // transparent.
                cameraEffect.mat.color = new Color(cameraEffect.mat.color.r, cameraEffect.mat.color.g, cameraEffect.mat.color.b, 0);
                //渐显
                StartCoroutine(ChangeAlpha(cameraEffect.mat));

                // The short 0.2 s wait lets the fade start before the hand skin is hidden and the
                // cameras are turned.
                yield return new WaitForSeconds(0.2f);

                //自摸的时候  手牌的皮肤
                HideHandSkin();
                //设置摄像机的角度
                ZimoCamera13.transform.rotation = MyRotation;
                // Both rigs are rotated even though only one of them was activated above.
                ZimoCamera02.transform.rotation = MyRotation;
                //让背景幕开启
                JieSuanKuang["pingmuzhezhao"].gameObject.active = true;



                //背景音乐设置成自摸胡牌的背景音乐
                Zimobright = true;
                // Zimobright is set and the effect clip is played once on the music source, over
                // whatever is still playing.
                BGMusicObject.audio.PlayOneShot(BGClip["zimojintoutexio"]);

                // Plays the clip for each seat on the render camera that goes with the chosen rig.
                // Seats 1 and 3 pick their wide-screen clip by the same 1.6 threshold, so that the
                // clip matches rig 13.
                switch (ZimoInt)
                {
                    //自己自摸
                    case 0:
                        //播放视频 自摸 A_自摸01

                        GameObject.Find("RenderCamera").animation.Play("texiao00");
                        GameObject.Find("RenderCamera").GetComponent<Camera>().depth = 15f;
                        print("texiao00 ========= 自己");
                        break;
                    //右边
                    case 1:
                        //播放视频 自摸 A_自摸01
                        if (ScreenWidth >= 1.6f)
                        {
                            // "RenderCamera1" is looked up by name each time, so this object must
                            // exist in the scene when the effect runs.
                            GameObject.Find("RenderCamera1").animation.Play("texiao011");

                        }
                        else
                        {
                            GameObject.Find("RenderCamera1").animation.Play("texiao01");
                        }
                        GameObject.Find("RenderCamera1").GetComponent<Camera>().depth = 15f;

                        break;
                    //对家
                    case 2:
                        //播放视频 自摸 A_自摸01
                        GameObject.Find("RenderCamera").animation.Play("texiao02");
                        GameObject.Find("RenderCamera").GetComponent<Camera>().depth = 15f;
                        break;
                    //左边
                    case 3:
                        //播放视频 自摸 A_自摸01
                        if (ScreenWidth >= 1.6f)
                        {
                            GameObject.Find("RenderCamera1").animation.Play("texiao033");
                        }
                        else
                        {
                            GameObject.Find("RenderCamera1").animation.Play("texiao03");
                        }

                        GameObject.Find("RenderCamera1").GetComponent<Camera>().depth = 15f;
                        break;
                }
                //让幕布显示并且从黑色渐显隐藏
                JieSuanKuang["pingmuzhezhao"].active = true;
                // The backdrop starts fully transparent black, and the "gradient_darken" animation
                // then darkens it.
                JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
                JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
				//把渐变的协同程序延时设置隐藏设置成自摸结算的方式
				StartCoroutine(ChangeAlpha1(cameraEffect.mat,4.0f));
                                
                
                //进行胡牌麻将动画
				StartCoroutine(ZiMoTuiPai(direction,false,winSPList, 2f));
				// The 2 s wait matches the 2 s tile push started just before. After it, the
				// backdrop darken is started a second time.
				yield return new WaitForSeconds(2);

                JieSuanKuang["pingmuzhezhao"].active = true;
                JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
                JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");
            }
            else
            {
                //进行胡牌麻将动画
				StartCoroutine(ZiMoTuiPai(win, false, winSPList,2f));
            }
        }

        // A self-draw big win waits for the time the caller passes in. Every other case waits a
        // fixed 3 s before the settlement panel appears.
        if (isZiMo&&AllFanShu>=4)
		{
			yield return new WaitForSeconds(waitSeconds);
		}
		else
		{
			yield return new WaitForSeconds(3f);
		}

        //胡牌结算提示信息

        RoomTaskInstance.TaskPrizeTip();
        // The push-down hand object is found by name and is destroyed only if it is still there.
        GameObject tuipaiHand=GameObject.Find("TuiPaiHand");
        if(tuipaiHand != null)
        {//销毁显示搓牌动画;
            Destroy(tuipaiHand);
        }
        // On a discard win, PlayEndMusic picks the end music using the winner's seat.
        if (!isZiMo)
        {
            PlayEndMusic(winDeskIndex);
        }
        //销毁玩家动画
        for (int i = 0; i < 4; i++)
        {
            //如果玩家有动画组件 那么销毁
            if (PlayerInfo["player_" + i].GetComponent<Animation>() != null)
            {
                // Animation components are removed from all four avatar objects, "player_0" to
                // "player_3", so that no leftover avatar animation keeps playing into the
                // settlement.
                Destroy(PlayerInfo["player_" + i].GetComponent<Animation>());
            }
        }




		//让头像边框的状态恢复正常的颜色
		StartCoroutine(RecoverNormalColor(0));
		//在结算界面让结算界面全部显示
		foreach (GameObject ob in JieSuanKuang.Values) {
			// Every panel element is switched on first. The long list below then switches off
			// everything that must appear step by step, so an element left out of that list stays
			// visible right away.
			ob.SetActive (true);
		}
		// Both of these coroutines start without waiting, so they run alongside the rest of this
		// method.
		StartCoroutine (XiPaiDongHua (0));
		// The dealer marker is moved by the dealer's wind. Its x positions go east -11.94, south
		// -6.4, west -1.01, north 4.50, about 5.5 apart, at y 12 and z -34. A wind outside these
		// four leaves the marker where it was.
		switch (GetUserByDeskIndex (ZhuangJiaIndex).Eswn) {
		case ESWN.east:
			JieSuanKuang["zhuang"].transform.localPosition=new Vector3(-11.94217f,12,-34);
			break;
		case ESWN.south:
			JieSuanKuang["zhuang"].transform.localPosition=new Vector3(-6.4f,12,-34);
			break;
		case ESWN.west:
			JieSuanKuang["zhuang"].transform.localPosition=new Vector3(-1.0055f,12,-34);
			break;
		case ESWN.north:
			JieSuanKuang["zhuang"].transform.localPosition=new Vector3(4.500929f,12,-34);
			break;
		default:
			break;
		}
        
        // On a discard win the backdrop darkens here. For a self-draw, the code above already
        // played the darken when the effect ran.
        if (!isZiMo)
        {
		    //胡牌提示让结算界面背景逐渐方大出现
            JieSuanKuang["pingmuzhezhao"].active = true;//控制背景幕显示
		    JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color (0, 0, 0, 0);
			JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play ("gradient_darken");//逐渐变暗

        }
        // In match play the backdrop darkens as well, the panel uses the match texture, and all
        // four gold labels turn white.
        if (GlobalClass.IsYiQuanSai)
        {
            JieSuanKuang["pingmuzhezhao"].active = true;//控制背景幕显示
            JieSuanKuang["pingmuzhezhao"].gameObject.renderer.material.color = new Color(0, 0, 0, 0);
            JieSuanKuang["pingmuzhezhao"].gameObject.animation.Play("gradient_darken");//逐渐变暗

            //改变结算界面为比赛专用的结算界面
            JieSuanKuang["jiesuanjinbi"].renderer.material.SetTexture("_MainTex", this.jiesuanjinbi_match);
            JieSuanKuang["gold_East"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_North"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_South"].GetComponent<SpriteText>().color = Color.white;
            JieSuanKuang["gold_West"].GetComponent<SpriteText>().color = Color.white;

        }

        // The winner's name and wind labels share one fixed cyan color, set before their text is
        // filled in.
        JieSuanKuang["wanjia_self01"].GetComponent<MeshRenderer>().material.color = new Color(0.12156863f, 0.827451f, 0.9764706f);
        JieSuanKuang["wanjia_fengwei"].GetComponent<MeshRenderer>().material.color = new Color(0.12156863f, 0.827451f, 0.9764706f);
            // 去除头像界面的显示
		JieSuanKuang ["wanjia_East"].gameObject.active = false;
		// These hides stay in force until ShowFanXing, ShowTotalFanShu and the win/loss display
		// switch pieces on again.
		JieSuanKuang ["wanjia_South"].gameObject.active = false;
		JieSuanKuang ["wanjia_West"].gameObject.active = false;
		JieSuanKuang ["wanjia_North"].gameObject.active = false;
		
        // 去除输赢方式界面显示
		JieSuanKuang ["huStyleEast"].gameObject.active = false;
		JieSuanKuang ["huStyleSouth"].gameObject.active = false;
		JieSuanKuang ["huStyleWest"].gameObject.active = false;
		JieSuanKuang ["huStyleNorth"].gameObject.active = false;

        // 去除明杠显示
		JieSuanKuang ["mg_East"].gameObject.active = false;
		JieSuanKuang ["mg_South"].gameObject.active = false;
		JieSuanKuang ["mg_West"].gameObject.active = false;
		JieSuanKuang ["mg_North"].gameObject.active = false;

		// 去除暗杠
		JieSuanKuang ["ag_East"].gameObject.active = false;
		JieSuanKuang ["ag_South"].gameObject.active = false;
		JieSuanKuang ["ag_West"].gameObject.active = false;
        //去除暗杠
		JieSuanKuang ["ag_North"].gameObject.active = false;

        //去除惊艳四界面
		JieSuanKuang ["jy_East"].gameObject.active = false;
		JieSuanKuang ["jy_South"].gameObject.active = false;
		JieSuanKuang ["jy_West"].gameObject.active = false;
		JieSuanKuang ["jy_North"].gameObject.active = false;

        //去除金币展示
		JieSuanKuang ["gold_East"].gameObject.active = false;
		JieSuanKuang ["gold_South"].gameObject.active = false;
		JieSuanKuang ["gold_West"].gameObject.active = false;
		JieSuanKuang ["gold_North"].gameObject.active = false;

        //去除明暗杠字样显示
		JieSuanKuang ["mingganghu"].gameObject.active = false;
		JieSuanKuang ["anganghu"].gameObject.active = false;
		JieSuanKuang ["jingyanhu"].gameObject.active = false;

        //去除标题界面
		JieSuanKuang ["count"].gameObject.active = false;
		JieSuanKuang ["liuju"].gameObject.active = false;
		JieSuanKuang ["zhuang"].gameObject.active = false;

        //去除结算界面
		JieSuanKuang ["jiesuanjinbi"].gameObject.active = false;
        //去除结算光晕
		JieSuanKuang ["jiesuan_yellowlight3"].gameObject.active = false;

        //隐藏结算界面的风圈
		JieSuanKuang ["f_east"].gameObject.active = false;
		JieSuanKuang ["f_north"].gameObject.active = false;
		JieSuanKuang ["f_south"].gameObject.active = false;
		JieSuanKuang ["f_west"].gameObject.active = false;

        //隐藏信息界面 显示结算灯光
		JieSuanKuang ["jiesuanxinxi"].gameObject.active = false;
		// Only the light elements stay visible during the 0.3 s pause that follows.
		JieSuanKuang ["js_light_dh"].gameObject.active = true;
		JieSuanKuang ["jiesuan_light_down"].gameObject.active = true;
		JieSuanKuang ["jiesuan_light_up"].gameObject.active = true;
		JieSuanKuang["js_light_dh"].gameObject.animation.Play();
		yield return new WaitForSeconds(0.3f);

		//控制番型依次显示
		DrawHuPaiList(winSPList, lanPaiList, mj);
		// DrawHuPaiList fills HuPaiList. The marker is then placed just left of and above the
		// entry keyed "HuPaiFanXing_" plus (Count - 1). For example, with 14 entries it looks up
		// "HuPaiFanXing_13", so the keys must be numbered from 0 without gaps.
		Transform tran =   HuPaiList["HuPaiFanXing_"+(HuPaiList.Count-1)].transform;
		JieSuanKuang["biaoji"].transform.position = new Vector3(tran.position.x - 0.35f,
		                                                        tran.position.y + 1.51f,-33);
		// Plays the glow on the total-points element, then pauses 0.3 s before the winner's name
		// is filled in.
		JieSuanKuang["jiesuanpaidian"].animation.Play();//总台数的弹光放光
		yield return new WaitForSeconds(0.3f);
		// The winner's hand objects are moved under their seat's hand parent. The name label shows
		// the nickname, except that in a match room other seats show "玩家" plus the number of their
		// DeskDirection.
		switch (win) {
		case DeskDircetion.当前:
			//设置当前
			JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = GlobalClass.CurrentPlayer.NickName;
			
			//自己的牌位置
			MyShouPai.ForEach(delegate(GameObject item) {
				item.transform.parent = MySPParent.transform;
			});
			break;
		case DeskDircetion.右边:
			//设置右方
			if (GlobalClass.CurrentRoomInfo.bMatchRoom)
			{
				JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = "玩家" + (int)RightPlayer.DeskDirection;
			}
			else
			{
				JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text =RightPlayer.NickName;
			}
			
			//右边的牌位置
			RightShouPai.ForEach(delegate(GameObject item) {
				item.transform.parent = RightSPParent.transform;
			});
			break;
		case DeskDircetion.对面:
			//设置对面
			if (GlobalClass.CurrentRoomInfo.bMatchRoom)
			{
				JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = "玩家" + (int)DmPlayer.DeskDirection;
			}
			else
			{
				JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text =DmPlayer.NickName;
			}
			//对面的牌位置
			DmShouPai.ForEach(delegate(GameObject item) {
				item.transform.parent = DmSPParent.transform;
			});
			break;
		case DeskDircetion.左边:
			//设置左方
			if (GlobalClass.CurrentRoomInfo.bMatchRoom)
			{
				JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text = "玩家" + (int)LeftPlayer.DeskDirection;
			}
			else
			{
				JieSuanKuang["wanjia_self01"].GetComponent<TextMesh>().text =LeftPlayer.NickName;
			}
			//左边的牌位置
			LeftShouPai.ForEach(delegate(GameObject item) {
				item.transform.parent = LeftSPParent.transform;
			});
			break;
			
		}
		// The wind label becomes "(东家)", "(南家)", "(西家)" or "(北家)" from the winner's wind. Any
		// other value leaves it empty, as cleared at the start.
		switch (winUser.Eswn)
        {
			               	case ESWN.east:
				                JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(东家)";
				                break;
            	case ESWN.south:
		              	
				                JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(南家)";
				                break;
			          
			case ESWN.west:
				                JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(西家)";
                                 break;
			
				case ESWN.north:
				                  JieSuanKuang["wanjia_fengwei"].GetComponent<TextMesh>().text = "(北家)";
				              break;
		}
		// Started without waiting, so the fan lines reveal themselves while this method finishes
		// its cleanup below.
		StartCoroutine (ShowFanXing (winDeskIndex, loseDeskindex,isZiMo));
		//销毁当局过程中的出牌动画
		GameObject dahu = GameObject.Find ("dahu");
		// A leftover "dahu" object is destroyed if one is still in the scene.
		if (dahu != null)
		{
			Destroy (dahu);
		}
        
		//移除玩家头上的提示信息
		DestoryHuPaiTiShi();

		// Runs again at the end, matching the call at the start, for any extra gang objects made
		// during the reveal.
		DestoryMoreAnGang ();
		//标记已经完成解散游戏
		GlobalClass.isMMD = false;

	}

	/// <summary>
	/// 当结算界面时 显示番型
	/// </summary>
	IEnumerator ShowFanXing (int winDeskIndex, int loseDeskindex,bool isZiMo)
	{
        
		// Shows one line for each non-zero entry of fanXings, 0.5 s apart with a sound each time.
		// Zero entries are skipped without a wait. The prefab key is the fan type's text followed
		// by its count's text; for example, type 12 with count 2 gives "122".
		GameObject fanxingObject;//生成当局生成的番型预制引用
		// The slot's position comes from its index i, not from how many lines were shown. A
		// skipped zero entry therefore leaves a gap in the column.
		for (int i = 0; i < fanXings.Count; i++) {
			//如果当前番型为零则 跳过
			if (fanXings[i] == 0)
            {

                continue;
            }
			//生成第一列番型
			if(i<4)
			{	yield return new WaitForSeconds (0.5f);
				Common.Log("番型prefab:"+fanXings[i].ToString()+fanShus[i].ToString());
				// Indices 0 to 3 form the left column at x 1.62, with y = -0.19 - (i - 1) * 1.15.
				// So i = 0 gives y 0.96 and i = 3 gives y -2.49.
				fanxingObject=Instantiate(FanxingPrefab[fanXings[i].ToString()+fanShus[i].ToString()]
				                          ,new Vector3(1.62f,-0.19f-(i-1)*1.15f,0),Quaternion.identity)as GameObject;
				//播放音效
			    AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["zuihoufanxingtishi"]);
				Tempfanxings.Add(fanxingObject.name, fanxingObject);
			}
			//生成第二列番型
			else
			{
				yield return new WaitForSeconds (0.5f);
				Common.Log("番型prefab:"+fanXings[i].ToString()+fanShus[i].ToString());
				// Indices from 4 on form the right column at x 9.42, with y = -0.19 - (i - 4) *
				// 1.15. So i = 4 gives -0.19, which is one row lower than the left column's first
				// slot.
				fanxingObject=Instantiate(FanxingPrefab[fanXings[i].ToString()+fanShus[i].ToString()]
				                          ,new Vector3(9.42f,-0.19f-(i-4)*1.15f,0),Quaternion.identity)as GameObject;
				//播放音效
				AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["zuihoufanxingtishi"]);
				Tempfanxings.Add(fanxingObject.name, fanxingObject);
			}
		}
		//平胡不需要番型
		if(AllFanShu == 1)
		{
			// A total of exactly 1 fan also adds the plain-win badge at the center, after any
			// per-type lines.
			fanxingObject=Instantiate(FanxingPrefab["js_pinghu"]
			                          ,new Vector3(0f,0.1f,0),Quaternion.identity)as GameObject;
			AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["zuihoufanxingtishi"]);
			Tempfanxings.Add(fanxingObject.name, fanxingObject);
		}
		//显示总番数
		StartCoroutine (ShowTotalFanShu (AllFanShu,winDeskIndex,loseDeskindex,isZiMo));

	}
	/// <summary>
	/// 显示总番数
	/// </summary>
	/// <returns>
	/// The fan shu.
	/// </returns>
	/// <param name='fanshu'>
	/// Fanshu.
	/// </param>
	IEnumerator ShowTotalFanShu (int fanshu,int winDeskIndex,int loseDeskindex, bool isZiMo)
	{
		// Reveals the total after short pauses: the title shows after 0.5 s, and the text follows
		// 0.2 s later as "*" plus the total, so 6 gives "*6".
		yield return new WaitForSeconds (0.5f);
		JieSuanKuang ["count"].gameObject.active = true;
		yield return new WaitForSeconds (0.2f);
		JieSuanKuang ["zongdianshu"].GetComponent<SpriteText>().Text = "*"+fanshu;
		yield return new WaitForSeconds (0.2f);
        // Hands off to the win/loss display once the total has been written, which ends the chain
        // that ShowFanXing started.
        StartCoroutine (ShowPlayerWinLost (winDeskIndex,loseDeskindex,isZiMo));
	}
}
