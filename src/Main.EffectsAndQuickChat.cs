/*
 * Shows the table's timed effects and the quick-chat menus. Most effect coroutines follow one
 * pattern: wait briefly, spawn a prefab at a fixed offset from the given position, usually play a
 * clip on the shared AnimationMusicObject audio source, wait, then destroy the instance. The win
 * hint is kept in hupai so later calls can replace or remove it, and DelayDrop clears it before
 * restoring buttons and timers. The quick-chat code fills an item grid or draws an IMGUI window;
 * sending a phrase sets flag, and DingShi clears it 7 seconds later.
 */
using SmartFoxClientAPI.Data;
using System.Collections.Generic;
using System.Collections;

using SmartFoxClientAPI;
using UnityEngine;

/// <summary>
/// 游戏主界面中的特效显示
/// </summary>
public partial class Main: GameParent 
{
	#region *************  对杠，点炮，等特效所需信息生成方法  *************
	#region /碰杠特效
	#region 显示杠生成音效和动画(杠1,标准杠)
	/// <summary>
	/// 呼吸雨
	/// </summary>
	public IEnumerator DianPaoAniA(float x, float y, float z)
	{
		// The first yield means nothing is spawned until after StartCoroutine has returned to the
		// caller.
		yield return new WaitForSeconds(0.1f); // 延迟  
		GameObject light = Instantiate(dianpao01, new Vector3(x, y + 23.09906f, z - 1.068439f), Quaternion.identity) as GameObject;

		AnimationMusicObject.audio.clip = (AnimationMusicClip["dianpao"] as AudioClip);
		AnimationMusicObject.audio.Play();
		// The clip is started with Play and then layered again with PlayOneShot, so this sound is
		// heard twice at once.
		AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["dianpao"]);
		// The effect lives 2.5 seconds after spawning, 2.6 seconds from the start of the
		// coroutine.
		yield return new WaitForSeconds(2.5f);
		Destroy(light);
	}



	/// <summary>
	/// 呼吸系
	/// </summary>
	public IEnumerator DianPaoAniB(float x, float y, float z)
	{
		yield return new WaitForSeconds(0.1f);
		GameObject light = Instantiate(dianpao02, new Vector3(x+11.39671f, y+14.43857f, z+4.974074f), Quaternion.identity) as GameObject;

		// Assigning a clip and calling Play restarts the shared source, so an earlier effect's
		// Play sound is cut off; PlayOneShot sounds keep going.
		AnimationMusicObject.audio.clip = (AnimationMusicClip["huxiayu"] as AudioClip);
		AnimationMusicObject.audio.Play();
		yield return new WaitForSeconds(2.5f);
		Destroy(light);
	}
	/// <summary>
	/// 胡星光
	/// </summary>
	public IEnumerator DianPaoAniC(float x, float y, float z)
	{
		yield return new WaitForSeconds(0.1f);
		GameObject light = Instantiate(dianpao03, new Vector3(x, y+58.3f, z-0.914554f), Quaternion.identity) as GameObject;
		
		AnimationMusicObject.audio.clip = (AnimationMusicClip["hujiguang"] as AudioClip);
		AnimationMusicObject.audio.Play();
		yield return new WaitForSeconds(2.5f);
		Destroy(light);
	}
	/// <summary>
	/// 胡星光d
	/// </summary>
	public IEnumerator DianPaoAniD(float x, float y, float z)
	{
		yield return new WaitForSeconds(0.1f);
		// Unlike the first three variants, the prefab is loaded from Resources by path on every
		// call rather than taken from a field.
		GameObject light = Instantiate(Resources.Load("MaJiang/spare2/MJ_DP2"), new Vector3(x-29.6f, y, z-11f), Quaternion.identity) as GameObject;
		
		AnimationMusicObject.audio.clip = (AnimationMusicClip["dianpao1"] as AudioClip);
		AnimationMusicObject.audio.Play();
		yield return new WaitForSeconds(2.5f);
		Destroy(light);
	}
	/// <summary>
	/// 呼吸雨e
	/// </summary>
	public IEnumerator DianPaoAniE(float x, float y, float z)
	{
		yield return new WaitForSeconds(0.1f);
		GameObject light = Instantiate(Resources.Load("MaJiang/spare2/MJ_ZIMO1"), new Vector3(x-0.11f, y+4f, z+3.67f), Quaternion.identity) as GameObject;
		
		AnimationMusicObject.audio.clip = (AnimationMusicClip["huyuanquan"] as AudioClip);
		AnimationMusicObject.audio.Play();
		yield return new WaitForSeconds(2.5f);
		Destroy(light);
	}
	/// <summary>
	/// 胡星光f
	/// </summary>
	public IEnumerator DianPaoAniF(float x, float y, float z)
	{
		yield return new WaitForSeconds(0.1f);
		GameObject light = Instantiate(Resources.Load("MaJiang/spare2/MJ_DP3"), new Vector3(x-0.9f, y+7.5f, z-1.3f), Quaternion.identity) as GameObject;
		
		AnimationMusicObject.audio.clip = (AnimationMusicClip["dianpao2"] as AudioClip);
		AnimationMusicObject.audio.Play();
		yield return new WaitForSeconds(2.5f);
		Destroy(light);
	}
	
	/// <summary>
	/// 自摸
	/// </summary>
	public IEnumerator ZimoAni(float x, float y, float z)
	{
		// The waits of 0.8 and 1.7 seconds also add up to 2.5 seconds in total, but the effect
		// appears later and stays for a shorter time.
		yield return new WaitForSeconds(0.8f); // 延迟
		GameObject light = Instantiate(Zimo01, new Vector3(x, y + 1.046988f, z), Quaternion.identity) as GameObject;
		
		AnimationMusicObject.audio.clip = (AnimationMusicClip["huyuanquan"] as AudioClip);
		AnimationMusicObject.audio.Play();
		yield return new WaitForSeconds(1.7f);
		Destroy(light);
	}
	
	
	/// <summary>
	/// 杠粒子
	/// </summary>
	public IEnumerator GangPaiani(float x,float y, float z)
	{
		// Spawns with no initial delay and no sound, and is removed after 2.2 seconds.
		GameObject gangpai = Instantiate(gangpaiani, new Vector3(x + 4.1264f, y - 0.4984f, z +1.4743f), Quaternion.identity) as GameObject;
		yield return new WaitForSeconds(2.2f);
		Destroy(gangpai);
	}
	
	
	/// <summary>
	/// 胡牌提示粒子
	/// </summary>
	public void HuPaihintAni(float x,float y,float z)
	{
		Quaternion rotation = new Quaternion();
		rotation.eulerAngles = new Vector3(270, 0, 0);

		// Only one hint exists at a time: the previous instance is destroyed before hupai is
		// reassigned, so DestoryHuPaiTiShi can find the current one.
		if (hupai != null)
		{ 
			Destroy(hupai);	
		}

		hupai = Instantiate(HuPaihint, new Vector3(x, y - 19.65f, z), rotation) as GameObject;
	}

	/// <summary>
	/// 销毁胡牌提示
	/// </summary>
	public void DestoryHuPaiTiShi()
	{
		
		Destroy(hupai);

		// The cleanup removes the hint, then the first object named "ring(Clone)", then every
		// object tagged "ring". QuanDestroy repeats the tag sweep 0.5 seconds later to catch rings
		// created in between.
		Destroy(GameObject.Find("ring(Clone)")); //销毁动画

		GameObject[] list = GameObject.FindGameObjectsWithTag("ring");
		foreach (GameObject item in list)
		{
			Destroy(item);
		}	
		StartCoroutine(QuanDestroy());
	}


	/// <summary>
	/// 胡牌提示结束后协程执行操作
	/// </summary>
	public IEnumerator DelayDrop()
	{
		// Timeline from the start: hints are cleared and buttons restored at 1 s, then EnableTimer
		// runs at 2, 2.5, 3, 4 and 5 s.
		yield return new WaitForSeconds(1f); // 延迟 1 秒解除动作帧事件

		DestoryHuPaiTiShi();

		SetAllButtonEnable();
		
		LanPaiDropAction();    //根据父窗体运行结果执行蓝牌刷新操作

		yield return new WaitForSeconds(1f);

		EnableTimer();
		
		yield return new WaitForSeconds(0.5f);
		
		EnableTimer();
		
		yield return new WaitForSeconds(0.5f);
		
		EnableTimer();

		yield return new WaitForSeconds(1f);

		EnableTimer(); //解决延迟5秒开启问题
		
		yield return new WaitForSeconds(1f);
		
		EnableTimer(); //解决延迟5秒开启问题

	}
	
	/// <summary>
	/// 设置摸牌可出状态
	/// </summary>
	public IEnumerator DelayCanOutP()
	{
		// A zero-second wait still suspends the coroutine until a later frame, so CanOutCard turns
		// true at least one frame after the start.
		yield return new WaitForSeconds(0);

			CanOutCard = true;

	}

	public IEnumerator DelayCanOutTP()
	{
		yield return new WaitForSeconds(0.3f);
		
		// Every hand tile that carries an MjAction has its hint state cleared before cards can be
		// played again; tiles without one are skipped.
		foreach (GameObject go in MyShouPai)
		{
			
			if (go.GetComponent<MjAction>() != null)
			{
				MjAction mc = go.GetComponent<MjAction>();
				mc.IsHuPaiTiShi = false; 

			}
		}
		
		CanOutCard = true;

		// The other timer starts 0.1 seconds after CanOutCard is set, 0.4 seconds after this
		// coroutine starts.
		StartCoroutine(DelayeSetUpAnOtherTimer(0.1f));

	}
	
	/// <summary>
	/// The body matches DelayCanOutTP step for step.
	/// </summary>
	public IEnumerator DelayCanOutPTP()
	{
		yield return new WaitForSeconds(0.3f);
		
		foreach (GameObject go in MyShouPai)
		{
			
			if (go.GetComponent<MjAction>() != null)
			{
				MjAction mc = go.GetComponent<MjAction>();
				mc.IsHuPaiTiShi = false; 
				
			}
		}
		
		CanOutCard = true;
		
		StartCoroutine(DelayeSetUpAnOtherTimer(0.1f));
		
	}

	/// <summary>
	/// 全部销毁
	/// </summary>
	IEnumerator QuanDestroy()
	{
		yield return new WaitForSeconds(0.5f);

		// This is the delayed second sweep started by DestoryHuPaiTiShi.
		GameObject[] objects = GameObject.FindGameObjectsWithTag("ring");
		foreach (GameObject go in objects)
		{
			Destroy(go);
		}
	}
	/// <summary>
	/// 动作动画
	/// </summary>
	public IEnumerator PengAni(float x ,float y,float z,float seconds)
	{
		Quaternion rotation = new Quaternion();
		rotation.eulerAngles = new Vector3(0, 0, 0);
		
		
		// The identity rotation and an offset of 2 on x are fixed; how long the popup stays is set
		// by the caller.
		GameObject pengani = Instantiate(Peng, new Vector3(x + 2, y, z), rotation) as GameObject;
		yield return new WaitForSeconds(seconds);
		Destroy(pengani);
	}
	#endregion
	#endregion

	#region **************  刷帧或对象销毁使用  *******************
	/// <summary>
	/// 打开风向背景图
	/// </summary>
	private void FengJuAni()
	{
		// PlayOneShot leaves the source's clip unchanged, so a later Play-based effect is
		// unaffected.
		AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["kaiju"]);
		
		//选一个风向图
		GameObject feng = null;
		// The banner prefab is chosen by the dealer's Eswn value as a string key and destroyed 8
		// seconds later.
		feng = Instantiate(Prefab_Feng[ZhuangjiaUser.Eswn.ToString()]) as GameObject;
		StartCoroutine(DestoryFenJuAni(feng));
	}
	
	/// <summary>
	/// 根据骰子点数摆放骰子样式
	/// </summary>
	private void ChangeShaiZiEulerAngles(int shaiZiNum)
	{
		// Both dice start at identity, so a total outside 2 to 12 leaves them unrotated. For
		// example, a total of 8 turns both dice to (0,0,270).
		Quaternion rotation01 = Quaternion.identity;
		Quaternion rotation02 = Quaternion.identity;

		Debug.Log("=======================shaiZiNum:---------------------" + shaiZiNum);

		switch (shaiZiNum)
		{
			case 2:
			rotation01.eulerAngles = new Vector3(0, 0, 180);
			rotation02.eulerAngles = new Vector3(0, 0, 180);
			break;
			case 3:
			rotation01.eulerAngles = new Vector3(0, 0, 180);
			rotation02.eulerAngles = new Vector3(90, 0, 180);
			break;

			case 4:
			// For totals 4 to 7, hongdian == 1 picks between two different pose pairs for the same
			// total.
			if (hongdian == 1)
			{
				rotation01.eulerAngles = new Vector3(180, 0, 270);
				rotation02.eulerAngles = new Vector3(0, 0, 180);
			}
			else
			{
				rotation02.eulerAngles = new Vector3(90, 0, 180);
				rotation01.eulerAngles = new Vector3(90, 0, 180);
			}
			break;

			case 5:
			if (hongdian == 1)
			{
				rotation01.eulerAngles = new Vector3(0, 0, 180);
				rotation02.eulerAngles = new Vector3(0, 0, 270);
			}
			else
			{
				rotation01.eulerAngles = new Vector3(180, 0, 270);
				rotation02.eulerAngles = new Vector3(90, 0, 180);
			}
			break;

			case 6:
			if (hongdian == 1)
			{
				rotation01.eulerAngles = new Vector3(0, 0, 180);
				rotation02.eulerAngles = new Vector3(270, 0, 180);
			}
			else
			{
				rotation01.eulerAngles = new Vector3(180, 0, 270);
				rotation02.eulerAngles = new Vector3(180, 0, 270);
			}
			break;

			case 7:
			if (hongdian == 1)
			{
				rotation01.eulerAngles = new Vector3(0, 0, 180);
				rotation02.eulerAngles = new Vector3(180, 0, 180);
			}
			else
			{
				rotation01.eulerAngles = new Vector3(90, 0, 180);
				rotation02.eulerAngles = new Vector3(270, 0, 180);
			}
			break;
			
			case 8:
			rotation01.eulerAngles = new Vector3(0, 0, 270);
			rotation02.eulerAngles = new Vector3(0, 0, 270);
			break;
			case 9:
			rotation01.eulerAngles = new Vector3(270, 0, 180);
			rotation02.eulerAngles = new Vector3(0, 0, 270);
			break;
			case 10:
			rotation01.eulerAngles = new Vector3(270, 0, 180);
			rotation02.eulerAngles = new Vector3(270, 0, 180);
			break;
			case 11:
			rotation01.eulerAngles = new Vector3(270, 0, 180);
			rotation02.eulerAngles = new Vector3(180, 0, 180);
			break;
			case 12:
			rotation01.eulerAngles = new Vector3(180, 0, 180);
			rotation02.eulerAngles = new Vector3(180, 0, 180);
			break;
		}
		// The rotations are applied to the scene objects named dices01 and dices02, looked up by
		// name on every call.
		GameObject yun01 = GameObject.Find("dices01");
		yun01.transform.rotation = rotation01;
		
		GameObject yun02 = GameObject.Find("dices02");
		yun02.transform.rotation = rotation02;

	
	}

	/// <summary>
	/// 风向背景图等8秒销毁
	/// </summary>
	private IEnumerator DestoryFenJuAni(GameObject feng)
	{
		yield return new WaitForSeconds(8);
		// Unity's overloaded == treats an already destroyed object as null, so a banner removed
		// elsewhere is skipped.
		if (feng != null)
		{
			Destroy(feng);
		}
	}

	#region 快速发言处理
	void DingShi()
	{
		// Runs 7 seconds after a quick phrase is sent, ending the window in which flag is true.
		flag = false;
	}
	
	void newkuaisu()
	{
		NGUITools.SetActive(QucikSp, true);
		NGUITools.SetActive(QucikSP_BG, true);
		// A new dictionary is made on each opening; its keys are the config indices of the items
		// created.
		KuaiSuItemlist = new Dictionary<int, GameObject>();
		KuaiSuItemlist.Clear();
		
		for (int i = 0; i < GlobalClass.GameChatConfig[20038400.ToString()].Count; i++)    //快速发言
		{
			
			sstr = GlobalClass.GameChatConfig[20038400.ToString()][i].str;
			// Labels are cut to 25 characters, and since the click handler sends the label text, a
			// 30-character phrase is sent as its first 25 characters.
			if (sstr.Length > 25)
			{
				substr = sstr.Substring(0, 25);
			}
			else
			{
				substr = sstr;
			}
			
			// GetComponentInChildren checks the grid itself first, so this counts the grid's
			// direct children. Items are only added while fewer than 10 exist, so reopening with
			// 10 left in place creates none.
			if (KuaiSuGrid.GetComponentInChildren<Transform>().childCount < 10)
			{
				KuaiSuItem = NGUITools.AddChild(KuaiSuGrid, Resources.Load("MaJiang/spare2/QuickSpeakItem") as GameObject);
				KuaiSuItem.name = i.ToString();
				KuaiSuItemlist.Add(i, KuaiSuItem);
				
				
				KuaiSuItemlist[i].GetComponentInChildren<UILabel>().text = substr;
				
				UIEventListener.Get(KuaiSuItemlist[i]).onClick += newkusaisuclick;
			}
			
			// At most 20 config entries are read, indices 0 to 19, though the grid cap allows only
			// 10 items.
			if (i >= 19)
			{
				break;
			}
		}
		
		// Another handler is added on every opening; tCancel only hides the menu, so stacked calls
		// have the same result.
		UIEventListener.Get(touchcancel).onPress += tCancel;
		flg = false;
	}
	
	
	private void newkusaisuclick(GameObject go)
	{
		// The suffix is added after the truncated label text.
		string androidSuffix = "【发自安卓手机】";

		PublicChat.TalkContent = go.GetComponentInChildren<UILabel>().text + androidSuffix;
		PublicChat.SendBtn();
		NGUITools.SetActive(QucikSp, false);
		NGUITools.SetActive(QucikSP_BG, false);
		flag = true;
		Invoke("DingShi", 7);	
		// The sprite is reset to full fill at the moment of sending.
		lengquezhezhao.GetComponent<UISprite>().fillAmount = 1;
	}
	/// <summary>
	/// Any press change on touchcancel, whether down or up, hides both menu objects; stat is
	/// ignored.
	/// </summary>
	void tCancel(GameObject go, bool stat)
	{
		NGUITools.SetActive(QucikSp, false);
		NGUITools.SetActive(QucikSP_BG, false);
	}
	
	/// <summary>
	/// Runs as an IMGUI window function for each GUI event. Rows are 25 pixels apart starting at y
	/// = 23; for example, index 3 is drawn at y = 98.
	/// </summary>
	void DoMyWindow(int windowID)
	{
		
		for (int i = 0; i < GlobalClass.GameChatConfig[20038400.ToString()].Count; i++)    //快速发言
		{
			
			sstr = GlobalClass.GameChatConfig[20038400.ToString()][i].str;
			if (sstr.Length > 17)
			{
				substr = sstr.Substring(0, 17);
			}
			else
			{
				substr = sstr;
			}
			
			
			if (GUI.Button(new Rect(8, 23 + i * 25, 217, 23), substr, "kuaisufayan"))
			{   
				PublicChat.ShowChatWindow = true;
				// The sent text is the 17-character cut plus a suffix with a trailing space.
				PublicChat.TalkContent = substr + "【发自iPhone】 ";
				PublicChat.SendBtn();
				flg = false;
				flag = true;
				Invoke("DingShi", 7);
			}
			// Stopping after index 9 limits the window to 10 phrase buttons, the last drawn at y =
			// 248.
			if (i >= 9)
			{
				break;
			}
		}
		// The close button only clears flg.
		if (GUI.Button(new Rect(212, 1, 21, 20), "", "kuaisuguanbi"))
		{
			flg = false;
		}
		
		// Calling DragWindow last lets the buttons above take their clicks before the whole window
		// becomes a drag area.
		GUI.DragWindow();
	}
	#endregion
	
	#endregion
	#endregion
}
