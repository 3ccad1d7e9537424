/*
 * Builds and sends this player's claim and declaration requests for a mahjong round: concealed
 * kongs, ting and piaoting declarations, self-drawn wins, passes and tile-arrangement requests. It
 * also decides which claim buttons to show after the player draws a tile (LanPaiAction) and after
 * another seat discards (DelayOtherChuPai). Those two deciders read shared state such as
 * MyListMajiang, MyListLanPaiMJs, GangNum, PaiQiangNum, IsTingPaiIng, IsTuoGuanIng and
 * PiaoTingIngType. They either act at once, for example by starting a delayed kong coroutine, or
 * hand off to the *Before methods that wire up the buttons. Those buttons later call the send
 * methods at the top of the file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class Main : GameParent
{
///一个玩家的东西，如(玩家手里存的牌)
#region Player

/// <summary>
/// 杠牌
/// </summary>
/// <param name="mjList">麻将集合</param>
public void AnGangPaiAction(List<MaJiang> mjList)
{
  // 请求暗杠
  YbmjDataClass.LanPaiReq req = new YbmjDataClass.LanPaiReq();
  // The list must hold at least four tiles; only the first four are packed into the request, and
  // any further tiles are ignored.
  req.mjNum1 = mjList[0].ToByte();
  req.mjNum2 = mjList[1].ToByte();
  req.mjNum3 = mjList[2].ToByte();
  req.mjNum4 = mjList[3].ToByte();
  SendData(req, YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_MJAnGang);
  // The first tile of the group is remembered in KtAnGang after the request is sent, so it holds
  // whichever concealed kong was requested most recently.
  KtAnGang = mjList[0];
}
/// <summary>
/// 扣听暗杠
/// </summary>
/// <param name="listMj">麻将集合</param>
public void KouTingAnGangPaiAction(List<MaJiang> listMj)
{
  // 请求扣听暗杠
  YbmjDataClass.LanPaiReq req = new YbmjDataClass.LanPaiReq();
  // Same four-tile layout as AnGangPaiAction; only the message id sent to the server differs.
  req.mjNum1 = listMj[0].ToByte();
  req.mjNum2 = listMj[1].ToByte();
  req.mjNum3 = listMj[2].ToByte();
  req.mjNum4 = listMj[3].ToByte();
  SendData(req, YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_MJHouShouAnGang);
  KtAnGang = listMj[0];
}
/// <summary>
/// Sends a pass on the current claim offer. When passing on a discard the player could have won on,
/// it also records that in DropHuPai.
/// </summary>
public void LanPaiDropAction()
{
  //如果可以胡去后台设置胡牌
  if (IsCanHuPai && OutCardIndex != (int)GlobalClass.CurrentPlayer.DeskIndex)
  {
    // Only set when the discard came from another seat; nothing in this method ever clears the
    // flag back to false.
    DropHuPai = true;
  }
  UnityEngine.Debug.Log("12312344444++++++++++++++++++++++++++++=DropHuPai=====" + DropHuPai);
  SendData(YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_MJLanePass);
}
/// <summary>
/// 胡牌请求
/// </summary>
/// <param name="mj"></param>
private void HuPaiAction(MaJiang mj)
{
  // The win request carries no payload; the tile argument is not sent.
  Common.Log("请求胡牌————————————————————————————-");
  SendData(YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_GETZIXUNTYPE);

}
/// <summary>
/// 我自摸的请求
/// </summary>
/// <param name="mj"></param>
/// <returns></returns>
private IEnumerator ZiMoAction(MaJiang mj, float seconds)
{
  // Coroutine form: it waits the given number of seconds and then sends the self-drawn win with
  // the tile packed as a byte.
  Common.Log("==============================请求自摸");
  yield return new WaitForSeconds(seconds);
  YbmjDataClass.ZiMoReq zimo = new YbmjDataClass.ZiMoReq();
  zimo.mjNum = mj.ToByte();
  SendData(zimo, YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_MJHU);
}

/// <summary>
/// Convenience overload that runs the coroutine with a zero delay.
/// </summary>
private void ZiMoAction(MaJiang mj)
{
  StartCoroutine(ZiMoAction(mj, 0));
}
/// <summary>
/// 听牌请求
/// </summary>
/// <param name="isTing">是否听牌</param>
public void SendTingPaiAction(bool isTing, MaJiang mj)
{
  //发送听牌
  YbmjDataClass.TingPai tingPai = new YbmjDataClass.TingPai();
  // The seat is sent as a byte taken from the current player's DeskIndex.
  tingPai.deskStation = (byte)GlobalClass.CurrentPlayer.DeskIndex;
  tingPai.majiang = mj.ToByte();
  // The request type is 1 to declare ting and 0 otherwise.
  if (isTing)
    tingPai.type = 1;
  else
    tingPai.type = 0;
  //设置听牌状态
  if (isTing)
    IsTuoGuanIng = IsTingPaiIng = true;
  //重置定时器
  TingPaiTimer = new MyTimer(5, false);
  // A new MyTimer replaces TingPaiTimer on every call, but only a ting declaration sets its
  // timeout handler and starts it.
  if (isTing)
  {
//设置超时回调
    TingPaiTimer.OnTimeOut = () =>
    {//取消听牌
      // On timeout both the auto-play flag and the ting flag are cleared, which undoes the
      // optimistic state set above.
      IsTuoGuanIng = IsTingPaiIng = false;
      Debug.Log("扣听失败----------");
    };
    //开启定时器
    TingPaiTimer.StartTimer();
  }
  Common.Log("=======================打出的麻将" + tingPai.majiang);
  SendData(tingPai, YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_LIGHTS);
}

/// <summary>
/// Declares piaoting with variant i. It sets the auto-play flag and records the variant at once,
/// and starts a timeout that undoes both.
/// </summary>
public void SendPiaoTingAction(MaJiang mj, int i)
{
  YbmjDataClass.PiaoTing piaoTing = new YbmjDataClass.PiaoTing();
  piaoTing.majiang = mj.ToByte();
  piaoTing.type = (byte)i;
  IsTuoGuanIng = true;
  // PiaoTingIngType is -1 when no piaoting is active; the rest of the file tests for -1 to tell
  // piaoting from normal or ting play.
  PiaoTingIngType = (byte)i;
  TingPaiTimer = new MyTimer(5, false);
  TingPaiTimer.OnTimeOut = () =>
  {//取消听牌
    IsTuoGuanIng = false;
    PiaoTingIngType = -1;
    Debug.Log("飘听失败----------");
  };
  //开启定时器
  TingPaiTimer.StartTimer();

  Common.Log("=======================打出的麻将" + piaoTing.majiang + "==============================飘听类型" + piaoTing.type);
  SendData(piaoTing, YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_JUMPLIGHTS);
}

//摸牌  出牌
public void PeiShouPai(List<MaJiang> newMaJiangList)
{
  // Sends the given tiles as one comma-separated string of their ToInt values, for example values
  // 11 and 12 become "11,12".
  YbmjDataClass.PaiData paiData = new YbmjDataClass.PaiData();
  string text = null;
  for (int i = 0; i < newMaJiangList.Count; i++)
  {
    if (i < newMaJiangList.Count - 1)
    {
      text = text + newMaJiangList[i].ToInt().ToString() + ",";
    }
    else
    {
      text = text + newMaJiangList[i].ToInt().ToString();
    }
  }
  // The string goes into a 45-slot buffer that is prefilled with 'a'. Slots after the joined text
  // keep that filler.
  char[] c = new char[45];
  for (int i = 0; i < 45; i++)
  {
    c[i] = 'a';
  }
  char[] c2 = text.ToCharArray();
  for (int i = 0; i < c2.Length; i++)
  {
    c[i] = c2[i];
  }
  // Trim removes only whitespace, so the 'a' filler stays and the sent string is always 45
  // characters; "11,12" is followed by forty 'a'.
  paiData.mjList = new string(c).Trim();
  SendData(paiData, YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_MJPAI);
}
/// <summary>
/// 剩余牌
/// </summary>
/// <param name="danPaiList"></param>
public void PeiDanPai(List<MaJiang> danPaiList)
{
  // Same encoding as PeiShouPai, a comma-joined list in a 45-character 'a'-padded string, but sent
  // with a different message id.
  YbmjDataClass.PaiData paiData = new YbmjDataClass.PaiData();
  string text = null;
  for (int i = 0; i < danPaiList.Count; i++)
  {
    if (i < danPaiList.Count - 1)
    {
      text = text + danPaiList[i].ToInt().ToString() + ",";
    }
    else
    {
      text = text + danPaiList[i].ToInt().ToString();
    }
  }
  char[] c = new char[45];
  for (int i = 0; i < 45; i++)
  {
    c[i] = 'a';
  }
  char[] c2 = text.ToCharArray();
  for (int i = 0; i < c2.Length; i++)
  {
    c[i] = c2[i];
  }
  paiData.mjList = new string(c).Trim();
  SendData(paiData, YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_LPAI);
}
/// <summary>
/// 随后配牌
/// </summary>
/// <param name="danPaiList"></param>
public void PeiPai(List<MaJiang> danPaiList, byte deskIndex, byte currentDeskIndex)
{
  YbmjDataClass.PeiDanPaiData peiPai = new YbmjDataClass.PeiDanPaiData();
  // The byte array always has four slots. At most the first four tiles are copied, and slots for a
  // shorter list stay 0.
  peiPai.maJiangList = new byte[4];
  for (int i = 0; i < danPaiList.Count; i++)
  {
    if (i > 3)
      break;
    peiPai.maJiangList[i] = danPaiList[i].ToByte();
  }

  // If no network address is returned, nothing is sent.
  string mac = Common.GetMacAddressByNetworkInformation();
  Debug.Log("mac:" + mac);
  if (string.IsNullOrEmpty(mac))
    return;
  // The address characters are put into a 40-element array padded with spaces before sending.
  peiPai.mac = DataParse.InitCharArray(mac.ToCharArray(), 40, ' ');
  if (deskIndex < 0)
    return;
  peiPai.deskIndex = deskIndex;
  peiPai.currentDeskIndex = currentDeskIndex;
  SendData(peiPai, YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_SPECCARD);
}
//====================================求游戏的开始=====================================
public void RequestSendCard()
{
  //向服务器发送“游戏开始”的请求
  //发送
  SendData(YbmjDataClass.MainCode.MAINCODE, YbmjDataClass.GameMsg.EUI_UP_GAMESTART);
}


/// <summary>
/// 检查暗杠的牌能不能暗杠
/// </summary>
/// <param name="shoupai">不拦这张牌的手牌</param>
/// <param name="anGangList">暗杠集合</param>
/// <param name="mj">摸到的麻将</param>
/// <returns></returns>
private List<MaJiang> GetCanAnGangCollections(List<MaJiang> shoupai, List<MaJiang> anGangList, MaJiang mj)
{
  // Returns an empty list unless the candidate list is non-empty and a multiple of four, meaning
  // whole kong groups.
  if (anGangList.Count <= 0 || anGangList.Count % 4 != 0)//判断暗杠集合是不是为4
  {
    return new List<MaJiang>();
  }

  int gangNums = anGangList.Count / 4;
  List<MaJiang> tempLanPais = new List<MaJiang>();
  tempLanPais.AddRange(MyListLanPaiMJs);
  List<MaJiang> returnList = new List<MaJiang>();
  MaJiang tempMj = new MaJiang();
  for (int i = 0; i < gangNums; i++)
  {
    // Groups are sliced four at a time. With 8 candidates, i = 0 takes items 0–3 and i = 1 takes
    // items 4–7.
    var temp_ganglist = anGangList.Take((i + 1) * 4).Skip(i * 4).ToList();//从集合里分开四个一样的牌
    foreach (var c in temp_ganglist)//开始预拦
    {
      // The kong tiles are added to the meld copy as new tiles marked AnGang, while the originals
      // are removed from the caller's hand list.
      tempMj = new MaJiang(c.ToInt());
      tempMj.AnGang = true;//暗杠牌
      tempLanPais.Add(tempMj);
      shoupai.Remove(c);
    }
    // Ordinary ting play and piaoting use different rule checks. A group is kept only if the hand
    // still satisfies the rule after that kong.
    if (PiaoTingIngType == -1)
    {
      if (HuPaiRule.Default.TingPaiAnGang(shoupai, tempLanPais))
        returnList.AddRange(temp_ganglist);
    }
    else
    {
      if (HuPaiRule.Default.PiaoTingAnGang(shoupai, tempLanPais, PiaoTingIngType))
        returnList.AddRange(temp_ganglist);
    }
    // Removes the group again and puts its tiles back into the hand, so each group is tested on
    // its own. The caller's list gets its tiles back, but they are now at the end.
    tempLanPais.RemoveAll(item => temp_ganglist.Contains(item));
    shoupai.AddRange(temp_ganglist);
  }
  return returnList;
}

/// <summary>
/// 蓝排
/// </summary>
/// <param name="mj">打牌对象</param>
/// <param name="isHuPai">是否能胡牌</param>
/// <param name="tingPai">听的牌集合</param>
/// <param name="isAnGang">是否暗杠</param>
/// <param name="isjianggang">是否捡杠</param>
/// <returns></returns>
private bool LanPaiAction(MaJiang mj, bool isHuPai, List<MaJiang> tingPai, out bool isAnGang, out bool isjianggang)
{
  isAnGang = false;
  isjianggang = false;
  int lanPaiNum = 0;
  bool isKouTingAnGang = false;
  bool isHaiDiAnGang = false;
  // Works on a sorted copy of the hand plus the drawn tile, so the stored hand is not changed by
  // the checks below.
  List<MaJiang> shouPai = new List<MaJiang>(MyListMajiang);
  shouPai.Add(mj);
  shouPai.Sort();

  //玩家手上的暗杠
  List<MaJiang> shouPaiAnGangList = HuPaiRule.Default.ShouPaiAnGang(shouPai);
  //检查海底暗杠
  if (GangNum % 2 == 0 && PaiQiangNum <= 3 || GangNum % 2 == 1 && PaiQiangNum <= 4)
  {
    // Late-wall window: the limit depends on the parity of GangNum. An even count allows this
    // branch at 3 or fewer wall tiles, an odd count at 4 or fewer.
    isHaiDiAnGang = true;
    // Only a ting player, or a hand below 13 tiles, looks for late-wall kongs here.
    if (IsTingPaiIng || MyListMajiang.Count < 13)
    {//如果玩家处于听牌状态，或者是发牌
      List<MaJiang> _updateData_HaiDi = HuPaiRule.Default.HaiDiAnGang(MyListMajiang, mj);
      List<MaJiang> pai = new List<MaJiang>();
      // A player who is neither in ting nor in piaoting takes the late-wall concealed kong without
      // a button. At most four tiles are sent, after a one-second delay.
      if (_updateData_HaiDi.Count > 0 && !IsTingPaiIng && PiaoTingIngType == -1)
      {
        if (_updateData_HaiDi.Count > 4)
        {
          for (int i = 0; i < 4; i++)
          {
            pai.Add(_updateData_HaiDi[i]);
          }
        }
        else
          pai.AddRange(_updateData_HaiDi);
        StartCoroutine(HaiDiAnGangPaiAction(pai, 1f));
        UnityEngine.Debug.Log("海底暗杠1111111=============");
        // Returning false tells the caller that no claim buttons were shown.
        return false;
      }
      //看能不能飘听暗杠
      List<MaJiang> _updateData_TingOrPiaoTingAnGang = GetCanAnGangCollections(shouPai, _updateData_HaiDi, mj);//
      if (_updateData_HaiDi.Count > 0)
      {
        if (IsTingPaiIng || PiaoTingIngType != -1)
        {
          if (_updateData_TingOrPiaoTingAnGang.Count > 0)
          {
            if (_updateData_HaiDi.Count > 4)
            {
              for (int i = 0; i < 4; i++)
              {
                pai.Add(_updateData_HaiDi[i]);
              }
            }
            else
              pai.AddRange(_updateData_HaiDi);
            // The kong actually sent is still the first four tiles of the late-wall list, once at
            // least one group passes validation.
            StartCoroutine(HaiDiAnGangPaiAction(pai, 1f));
            UnityEngine.Debug.Log("海底暗杠22222=============");
            return false;
          }
        }
      }
      // Otherwise a late-wall add-to-meld kong of the drawn tile is done automatically after one
      // second.
      List<MaJiang> gangList = HuPaiRule.Default.JianGang(mj, MyListLanPaiMJs);
      if (gangList.Count > 0)
      {
        StartCoroutine(MingGangPaiActionTwo(gangList[0], 1f));
        UnityEngine.Debug.Log("海底捡杠=============");
        return false;
      }
    }
  }
  // Normal kong window, mirroring the late-wall check. Odd GangNum needs 5 or more wall tiles,
  // even needs 6 or more. With GangNum 0 and 4 or 5 tiles left, neither window applies.
  bool isCanAnGang = (GangNum % 2 == 1 && PaiQiangNum >= 5 || GangNum % 2 == 0 && !(PaiQiangNum < 6));
  // While in ting or piaoting, only concealed kongs that keep the hand waiting are offered.
  if ((IsTingPaiIng || PiaoTingIngType != -1) && shouPaiAnGangList.Count > 0 && isCanAnGang)
  {
    List<MaJiang> temp_ganglist = GetCanAnGangCollections(shouPai, shouPaiAnGangList, mj);
    if (temp_ganglist.Count > 0)
    {//听牌状态暗杠
      lanPaiNum++;
      isAnGang = true;
      // lanPaiNum counts the offers shown so far; each offer receives the running count.
      AnGangActionBefore(lanPaiNum, temp_ganglist);
    }
  }
  else if (!IsTingPaiIng && MyListMajiang.Count < 13)
  {
    //玩家手里有暗杠牌且牌墙数满足条件或者庄家第一次暗杠
    if (isCanAnGang && shouPaiAnGangList.Count > 0)
    {
      lanPaiNum++;
      isAnGang = true;
      AnGangActionBefore(lanPaiNum, shouPaiAnGangList);
    }

    List<MaJiang> _shouPai = new List<MaJiang>(MyListMajiang);
    _shouPai.Add(mj);
    // Finds add-to-meld kongs between existing melds and the hand plus the drawn tile.
    List<MaJiang> _updateData_JianGang = HuPaiRule.Default.JianGang(MyListLanPaiMJs, _shouPai);

    if (_updateData_JianGang.Count > 0)
    {
      if (isCanAnGang)
      {
        // Outside piaoting every candidate is offered; in piaoting each candidate is tested first.
        if (PiaoTingIngType == -1)
        {
          lanPaiNum++;
          isjianggang = true;
          JianGangAction(_updateData_JianGang, lanPaiNum);
        }
        else
        {//飘听检查自摸是否听
          List<MaJiang> tempShouPai = new List<MaJiang>(MyListMajiang);
          List<MaJiang> tempShouPai1 = new List<MaJiang>(MyListMajiang);
          List<MaJiang> tempShouPai2 = new List<MaJiang>(MyListMajiang);
          tempShouPai.Add(mj);
          List<MaJiang> tempLaipaiList = new List<MaJiang>(MyListLanPaiMJs);
          bool isTingPai = false;
          //模拟杠拆开一个刻子，打一张牌，看听不听牌
          List<MaJiang> tempJianGandList = new List<MaJiang>(_updateData_JianGang);
          List<MaJiang> tempJianGandList1 = new List<MaJiang>(_updateData_JianGang);
          List<MaJiang> tempJianGandList2 = new List<MaJiang>(_updateData_JianGang);
          UnityEngine.Debug.Log("===pgpgpgpgpgpgpgpgpgpgpg=====pglist===" + tempJianGandList.Count);

          // Each candidate is tried in turn. One copy is removed from the hand plus drawn tile and
          // checked with IsTingPai; the first candidate that still leaves a waiting hand is
          // offered.
          tempShouPai.Remove(tempJianGandList[0]);
          isTingPai = HuPaiRule.Default.IsTingPai(tempShouPai, tempLaipaiList);
          if (isTingPai)
          {
            lanPaiNum++;
            isjianggang = true;
            JianGangAction(_updateData_JianGang, lanPaiNum);
          }
          if (!isTingPai && tempJianGandList.Count > 1)
          {
            tempShouPai1.Remove(tempJianGandList[1]);
            isTingPai = HuPaiRule.Default.IsTingPai(tempShouPai1, tempLaipaiList);
            if (isTingPai)
            {
              lanPaiNum++;
              isjianggang = true;
              // When the second candidate passes, the list handed on drops the first candidate, so
              // the passing tile comes first.
              tempJianGandList1.Remove(tempJianGandList[0]);
              JianGangAction(tempJianGandList1, lanPaiNum);
            }
            if (!isTingPai && tempJianGandList.Count > 2)
            {
              tempShouPai2.Remove(tempJianGandList[2]);
              isTingPai = HuPaiRule.Default.IsTingPai(tempShouPai2, tempLaipaiList);
              if (isTingPai)
              {
                lanPaiNum++;
                isjianggang = true;
                // When the third passes, the first two candidates are dropped.
                tempJianGandList2.Remove(tempJianGandList[0]);
                tempJianGandList2.Remove(tempJianGandList[1]);
                JianGangAction(tempJianGandList2, lanPaiNum);
              }
            }
          }
        }
      }
    }
    // A piaoting offer is added only when not auto-playing, not in the late-wall window and there
    // are waiting tiles.
    if (!IsTuoGuanIng && !isHaiDiAnGang && tingPai.Count > 0)
    {
      lanPaiNum++;
      PiaoTingActionBefore(tingPai, lanPaiNum);
    }
  }
  else if (!IsTingPaiIng)
  {
    // Full 13-tile hand not in ting: concealed kongs that keep a waiting hand are checked here.
    if (isCanAnGang || isHaiDiAnGang)
    {
      //玩家手里有暗杠牌且牌墙数满足条件或者庄家第一次暗杠
      if (MyListMajiang.Count == 13)
      {
        List<MaJiang> _updateData_TingOrPiaoTingAnGang = GetCanAnGangCollections(shouPai, shouPaiAnGangList, mj);//
        if (_updateData_TingOrPiaoTingAnGang.Count > 0)
        {
          // In the late-wall window the concealed kong with ting is sent at once, limited to four
          // tiles, and no button is counted.
          if (isHaiDiAnGang)
          {
            List<MaJiang> pai = new List<MaJiang>();
            if (_updateData_TingOrPiaoTingAnGang.Count > 4)
            {
              for (int i = 0; i < 4; i++)
              {
                pai.Add(_updateData_TingOrPiaoTingAnGang[i]);
              }
            }
            else
              pai.AddRange(_updateData_TingOrPiaoTingAnGang);
            UnityEngine.Debug.Log("海底扣听暗杠");
            KouTingAnGangPaiAction(pai);
          }
          else if (!IsTuoGuanIng)
          {
            lanPaiNum++;
            isAnGang = true;
            isKouTingAnGang = true;
            // Otherwise it is offered as a button. The flag stops a plain ting offer from being
            // shown alongside it.
            KouTingAnGangBefore(_updateData_TingOrPiaoTingAnGang, lanPaiNum);
          }
        }
      }
    }
    //没有杠牌则 听或者飘听
    if (!isHaiDiAnGang)
    {
      // Plain ting is offered only outside the late-wall window, when not auto-playing and not
      // already offering the concealed kong with ting.
      if (!IsTuoGuanIng && tingPai.Count > 0 && !isKouTingAnGang)
      {
        lanPaiNum++;
        TingPaiActionBefore(tingPai, lanPaiNum);
      }
    }

  }
  // The win option is added last. Its third argument says whether waiting tiles exist.
  if (isHuPai)
  {
    lanPaiNum++;
    if (tingPai.Count > 0)
      HuPaiActionBefore(true, lanPaiNum, true);
    else
      HuPaiActionBefore(true, lanPaiNum, false);
  }

  // True when at least one option was offered.
  if (lanPaiNum > 0)
    return true;
  else
    return false;
}
/// <summary>
/// 延迟其他玩家出牌
/// </summary>
/// <param name="deskIndex"></param>
/// <param name="mj"></param>
/// <param name="IsCanHuPai"></param>
/// <param name="shouPai"></param>
/// <param name="lanPai"></param>
/// <returns></returns>
private IEnumerator DelayOtherChuPai(int deskIndex, MaJiang mj, bool IsCanHuPai, List<MaJiang> shouPai, List<MaJiang> lanPai)
{
  // Runs 0.4 seconds after another seat discards. It offers chow, pung, kong and win in that
  // order, and under auto-play it may pass automatically.
  yield return new WaitForSeconds(0.4f);

  int lanPaiNum = 0;
  List<MaJiang> gangList = HuPaiRule.Default.GangPai(shouPai, mj, 1);

  // Chow is only checked for the next seat after the discarder, with wraparound over four seats.
  // Seat 2 follows seat 1 (difference 1), and seat 0 follows seat 3 (difference 3).
  if ((int)GlobalClass.CurrentPlayer.DeskIndex - deskIndex == 1 || deskIndex - (int)GlobalClass.CurrentPlayer.DeskIndex == 3)
  {
    List<MaJiang> chiList = HuPaiRule.Default.ChiPai(shouPai, mj);
    // chiList holds pairs of hand tiles. More than two entries means several chow shapes, which go
    // to the multi-choice UI.
    if (chiList.Count >= 2 && !IsTuoGuanIng)
    {
      Common.FlashWindow();
      lanPaiNum++;
      if (chiList.Count > 2)
      {
        DuoChiLanPaiTimer();
        ChiPaiBefore2(chiList);
      }
      else
      {
        LanPaiTimer(true);
        ChiPaiBefore(chiList[0], chiList[1]);
      }
      LanPaiAnimation(1);
    }
    else if (chiList.Count >= 2 && IsTuoGuanIng && !IsCanHuPai && PiaoTingIngType == -1 && gangList.Count == 0)
    {
      // Under auto-play a chow is passed automatically, but only when there is no win, no piaoting
      // and no kong.
      LanPaiDropAction();
    }
  }
  // Pung uses the same offer or auto-pass rule as chow.
  bool isPeng = HuPaiRule.Default.PengPai(shouPai, mj);

  if (isPeng && !IsTuoGuanIng)
  {
    Common.FlashWindow();
    LanPaiTimer();
    lanPaiNum++;
    PengPaiBefore(lanPaiNum);
    LanPaiAnimation(1);
  }
  else if (isPeng && IsTuoGuanIng && !IsCanHuPai && PiaoTingIngType == -1 && gangList.Count == 0)
  {
    LanPaiDropAction();
  }


  if (gangList.Count > 0)
  {
    //杠牌庄自摸  其他玩家放冲
    //看杠麻将后能不能听牌和飘听,不能的话发送过
    if (GangNum % 2 == 1 && PaiQiangNum >= 5 || GangNum % 2 == 0 && PaiQiangNum >= 6)
    {
      // Players in ting or piaoting get the kong only if the hand still waits after it.
      if (PiaoTingIngType != -1 || IsTingPaiIng)
      {//听牌玩家或飘听的玩家处理
        List<MaJiang> shoupaiClone = new List<MaJiang>();
        shoupaiClone = new List<MaJiang>(MyListMajiang);
        // Every copy of the discarded tile is removed from the hand copy, and four open-kong
        // copies are added to the meld copy to simulate the result.
        shoupaiClone.RemoveAll(item => item.Equals(mj));
        List<MaJiang> lanPaiClone = new List<MaJiang>(MyListLanPaiMJs);
        MaJiang lan = new MaJiang(mj.ToByte());
        lan.MingGang = true;
        for (int i = 0; i < 4; i++)
        {
          lanPaiClone.Add(lan);
        }
        if (HuPaiRule.Default.IsTingPai(shoupaiClone, lanPaiClone))
        {
          Common.FlashWindow();
          LanPaiTimer();
          lanPaiNum++;
          GangPaiActionBefore(1, lanPaiNum);
          LanPaiAnimation(2);
        }
        else if (!IsCanHuPai)
        {
          //不听牌不能胡  直接过
          LanPaiDropAction();
        }
      }
      else
      {//发牌玩家处理
        Common.FlashWindow();
        LanPaiTimer();
        lanPaiNum++;
        GangPaiActionBefore(1, lanPaiNum);
        LanPaiAnimation(2);
      }
    }
  }
  // A win on the discard is always offered. Under auto-play a timer handles the win, otherwise the
  // normal claim timer runs.
  if (IsCanHuPai)
  {
    Common.FlashWindow();
    if (IsTuoGuanIng)
      ZiDongHuTimer(mj, false);
    else
      LanPaiTimer();
    lanPaiNum++;
    HuPaiActionBefore(false, lanPaiNum, false);
    LanPaiAnimation(0);
  }
}

/// <summary>
/// 吃牌前的准备
/// </summary>
/// <param name="mj1"></param>
/// <param name="mj2"></param>
private void ChiPaiBefore(MaJiang mj1, MaJiang mj2)
{
  // 播放提示音乐
  TishiMusicObject.audio.PlayOneShot(TishiMusicClip["chipenggangtishi"]);
  //设置按钮可点击
  SetButton("chi_button", "chi_flash", "chi_flash", true);
  SetButton("quxiao_button", "quxiao_button", true);
  // The chow button sends the chosen pair, disables every claim button and restores the timer. The
  // cancel button below sends a pass instead.
  Common.SetButtonEnable(Button_LanPai["chi_button"], () =>
  {
    //销毁胡牌按钮
    DestoryHuPaiTiShi();
    ChiPaiAction(mj1, mj2);
    SetAllButtonEnable();
    //其他玩家出牌小于10秒关闭
    EnableTimer();
  }, true);
  Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
  {
    DestoryHuPaiTiShi();
    SetAllButtonEnable();
    LanPaiDropAction();
    EnableTimer();
  }, true);
  //提示
  Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseEntered = delegate ()
    {
      //给第一张麻将设置高亮
      MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj1)).renderer.material.color =
        ConstString.LanPaiColor;
      //给第二张麻将设置高亮
      MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj2)).renderer.material.color =
        ConstString.LanPaiColor;
    };
  // Hover highlighting finds the first hand object whose value equals each tile. On exit it
  // restores the colour copied from LeftShouPai[0].
  Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseExited = delegate ()
    {
      //解除高亮
      MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj1)).renderer.material.color =
        LeftShouPai[0].renderer.material.color;
      MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj2)).renderer.material.color =
        LeftShouPai[0].renderer.material.color;
    };
}
/// <summary>
/// 多种吃牌方式
/// </summary>
/// <param name="chiList"></param>
private void ChiPaiBefore2(List<MaJiang> chiList)
{
  // Multiple chow shapes: the chow button opens a picker with one option per pair instead of
  // claiming directly.
  StartCoroutine(SetButton("chi_button", "chi_flash", "chi_flash", true, 0f));
  StartCoroutine(SetButton("quxiao_button", "quxiao_button", true, 0f));
  List<MaJiang> tipList = new List<MaJiang>();
  // tipList keeps each distinct tile once so highlighting does not repeat work for tiles shared by
  // two shapes.
  chiList.ForEach(item =>
  {
    if (!tipList.Contains(item))
      tipList.Add(item);
  });

  Common.SetButtonEnable(Button_LanPai["chi_button"], () =>
  {
    DestoryHuPaiTiShi();
    List<MaJiang> kongList1 = new List<MaJiang>();
    List<MaJiang> showList1 = new List<MaJiang>();
    // chiList is read as consecutive pairs. Each pair plus the last discard is sorted into the
    // full run, and element 0 of the sorted run picks the option's image.
    kongList1.Add(chiList[0]);
    kongList1.Add(chiList[1]);
    showList1.AddRange(kongList1);
    kongList1.Add(LastPlayerOutMj);
    kongList1.Sort();

    List<MaJiang> kongList2 = new List<MaJiang>();
    List<MaJiang> showList2 = new List<MaJiang>();
    kongList2.Add(chiList[2]);
    kongList2.Add(chiList[3]);
    showList2.AddRange(kongList2);
    kongList2.Add(LastPlayerOutMj);
    kongList2.Sort();

    // Four entries give two options and six entries give three; kongList2 is built before this
    // check, so at least four entries are read.
    if (chiList.Count == 4)
    {
      DuoXuan["ui_chi2"].active = true;
      DuoXuan["chi2_01"].active = true;
      DuoXuan["chi2_02"].active = true;

      DuoXuan["chi2_01"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;
      DuoXuan["chi2_02"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;

      // Pairs are assigned in reverse order: the first option slot gets the second pair and the
      // second slot gets the first pair.
      if (DuoXuan["chi2_01"].GetComponent<MjValueAttribute>() == null)
        DuoXuan["chi2_01"].AddComponent<MjValueAttribute>().MjAttributeList = showList2;
      else
        DuoXuan["chi2_01"].GetComponent<MjValueAttribute>().MjAttributeList = showList2;

      if (DuoXuan["chi2_02"].GetComponent<MjValueAttribute>() == null)
        DuoXuan["chi2_02"].AddComponent<MjValueAttribute>().MjAttributeList = showList1;
      else
        DuoXuan["chi2_02"].GetComponent<MjValueAttribute>().MjAttributeList = showList1;

      // The texture offset comes from the run's first tile. numOffset is (Num - 1) / 9, so a tile
      // with Num 3 gives 2/9 ≈ 0.222.
      float suiteOffset = (80 - kongList1[0].Suite) / 16 / 5f;
      float numOffset = (kongList1[0].Num - 1) * 1 / 9f;
      DuoXuan["chi2_02"].renderer.material.SetTextureOffset("_MainTex", new Vector2(numOffset,
                                    suiteOffset));
      Common.Log("sdfs" + kongList2[0]);
      suiteOffset = (80 - kongList2[0].Suite) / 16 / 5f;
      numOffset = (kongList2[0].Num - 1) * 1 / 9f;
      DuoXuan["chi2_01"].renderer.material.SetTextureOffset("_MainTex", new Vector2
                (numOffset,
                 suiteOffset));
    }
    else if (chiList.Count == 6)
    {
      DuoXuan["ui_chi3"].active = true;
      DuoXuan["chi3_01"].active = true;
      DuoXuan["chi3_02"].active = true;
      DuoXuan["chi3_03"].active = true;

      DuoXuan["chi3_01"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;
      DuoXuan["chi3_02"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;
      DuoXuan["chi3_03"].GetComponent<MoreSelectAction>().MoreLanPaiType = 0;

      // The third pair is only read in the six-entry case.
      List<MaJiang> showList3 = new List<MaJiang>();
      showList3.Add(chiList[4]);
      showList3.Add(chiList[5]);

      if (DuoXuan["chi3_01"].GetComponent<MjValueAttribute>() == null)
        DuoXuan["chi3_01"].AddComponent<MjValueAttribute>().MjAttributeList = new List<MaJiang>(showList3);
      else
        DuoXuan["chi3_01"].GetComponent<MjValueAttribute>().MjAttributeList = new List<MaJiang>(showList3);

      if (DuoXuan["chi3_02"].GetComponent<MjValueAttribute>() == null)
        DuoXuan["chi3_02"].AddComponent<MjValueAttribute>().MjAttributeList = showList2;
      else
        DuoXuan["chi3_02"].GetComponent<MjValueAttribute>().MjAttributeList = showList2;
      if (DuoXuan["chi3_03"].GetComponent<MjValueAttribute>() == null)
        DuoXuan["chi3_03"].AddComponent<MjValueAttribute>().MjAttributeList = showList1;
      else
        DuoXuan["chi3_03"].GetComponent<MjValueAttribute>().MjAttributeList = showList1;

      // The discard is added only after chi3_01 received its own copy of the pair, so that
      // button's list keeps two tiles, like the other two choices.
      showList3.Add(LastPlayerOutMj);
      showList3.Sort();

      float suiteOffset = (80 - kongList1[0].Suite) / 16 / 5f;
      float numOffset = (kongList1[0].Num - 1) * 1 / 9f;
      DuoXuan["chi3_03"].renderer.material.SetTextureOffset("_MainTex", new Vector2(numOffset,
                                    suiteOffset));
      Common.Log("sdfs" + kongList2[0]);
      suiteOffset = (80 - kongList2[0].Suite) / 16 / 5f;
      numOffset = (kongList2[0].Num - 1) * 1 / 9f;
      DuoXuan["chi3_02"].renderer.material.SetTextureOffset("_MainTex", new Vector2(numOffset,
                                    suiteOffset));

      suiteOffset = (80 - showList3[0].Suite) / 16 / 5f;
      numOffset = (showList3[0].Num - 1) * 1 / 9f;
      DuoXuan["chi3_01"].renderer.material.SetTextureOffset("_MainTex", new Vector2(numOffset,
                                    suiteOffset));
    }
    // Choosing the chow button clears the hover highlights before the picker takes over.
    foreach (var mj in tipList)
    {
      //解除高亮
      MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)).renderer.material.color =
        LeftShouPai[0].renderer.material.color;
    }
    SetAllButtonEnable(true);
  }, true);

  // Cancelling sends a pass and re-sorts the hand. It also hides every picker object, so no option
  // stays visible after the offer is dropped.
  Common.SetButtonEnable(Button_LanPai["quxiao_button"], () =>
  {
    SetAllButtonEnable();
    LanPaiDropAction();
    ShouPaiPaiXu(false);
    EnableTimer();
    DestoryHuPaiTiShi();
    foreach (GameObject go in DuoXuan.Values)
    {
      go.active = false;
    }

  }, true);
  // Hovering highlights every distinct tile that could take part in any of the offered chows.
  Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseEntered = () =>
    {
      foreach (MaJiang mj in tipList)
      {
        //给麻将设置高亮
        MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)).renderer.material.color =
          ConstString.LanPaiColor;
      }
    };
  Button_LanPai["chi_button"].GetComponent<ButtonAction>().OnMouseExited = () =>
    {
      foreach (MaJiang mj in tipList)
      {
        //解除高亮
        MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj)).renderer.material.color =
          LeftShouPai[0].renderer.material.color;
      }
    };

}

#endregion

}
