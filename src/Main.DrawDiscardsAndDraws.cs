/*
 * Lays out mahjong tile objects on the table for the four seats: discards, melds rebuilt from
 * pong/kong data, and tiles drawn into each hand. DisSignMj routes another seat's turn to a
 * discard path or a draw path. The discard path removes one face-down hand tile, places a face-up
 * tile in that seat's discard grid and records its name in LastPlayerOutMjName; the draw path
 * appends a face-down tile. The local player's discard and draw have their own methods, which also
 * keep MyListMajiang and MyShouPai in step. Each seat's collection Count picks the next grid slot,
 * and KouTingHelp tracks the sideways ting discard per seat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SmartFoxClientAPI;

public partial class Main : GameParent {

    /// <summary>
    /// Set by RandReduceShopPai: true only when a face-down tile other than the last in the hand
    /// list was removed, false when the last one was taken (always the case for a ting seat or a
    /// two-tile hand).
    /// </summary>
    private bool IsNeedChaPai = false;  //下一个抓牌者的手牌是否需要让位

    /// <summary>
    /// These running offsets along each seat's meld row are increased by RecoverPengMGang, so the
    /// next meld starts after the previous one.
    /// </summary>
    private float MyLanPaiLength = 0.0f;    //我的亮牌长度

    private float RightLanPaiLength = 0.0f; //右边玩家的亮牌长度

    private float DmLanPaiLength = 0.0f;    //对面玩家的亮牌长度

    private float LeftLanPaiLength = 0.0f;  //左边玩家的亮牌长度

    private GameObject FaPaiParent; //发牌的父节点

    public List<MaJiang> MyListMajiang = new List<MaJiang>();  //我的牌数据

    public Dictionary<string, GameObject> MyOutMJs = new Dictionary<string, GameObject>();    //当前玩家已经打出的麻将

    public Dictionary<string, GameObject> LeftPlayerOutMJs = new Dictionary<string, GameObject>();   //左边玩家已经打出的麻将

    public Dictionary<string, GameObject> RightPlayerOutMJs = new Dictionary<string, GameObject>();   //右边玩家已经打出的麻将

    public Dictionary<string, GameObject> OppositePlayerOutMJs = new Dictionary<string, GameObject>();    //对面玩家已经打出的麻将

    /// <summary>
    /// Meld tile objects keyed by generated names such as "MyLanPai_0"; the current Count is the
    /// suffix of the next name, so names stay unique only while entries are only added.
    /// </summary>
    public Dictionary<string, GameObject> MyLanPaiMJs = new Dictionary<string, GameObject>();

    public Dictionary<string, GameObject> LeftLanPaiMJs = new Dictionary<string, GameObject>();

    public Dictionary<string, GameObject> RightLanPaiMJs = new Dictionary<string, GameObject>();

    public Dictionary<string, GameObject> DmLanPaiMJs = new Dictionary<string, GameObject>();

    public List<MaJiang> MyListLanPaiMJs = new List<MaJiang>();//我的亮牌数据

    private GameObject MyLanPaiParent;

    private GameObject LeftLanPaiParent;

    private GameObject RightLanPaiParent;

    private GameObject DmLanPaiParent;




    /// <summary>
    /// Indexed by seat as used here: 0 local player, 1 right, 2 opposite, 3 left. A discard method
    /// moves a seat from 0 to 1 when it lays the ting discard sideways, and from 1 to 2 when a
    /// later discard starts a row while KouTingHelp2 for that seat is false.
    /// </summary>
    private byte[] KouTingHelp;    // 0为空，1为当前听牌，2为已经扣听

    /// <summary>
    /// Every discard path in this file writes the name of its newly placed discard object here,
    /// whichever seat made it.
    /// </summary>
    public string LastPlayerOutMjName;


    private GameObject RightOutPaiParent;   //右边玩家打出去的牌的父节点

    private GameObject DmOutPaiParent;  //对面玩家打出去的牌的父节点

    private GameObject LeftOutPaiParent;    //左边玩家打出去的牌的父节点

    private GameObject AnimationMusicObject;    //动画音效物体

    private Dictionary<string, AudioClip> AnimationMusicClip = new Dictionary<string, AudioClip>();   //动画音效

    /// <summary>
    /// DrawMyOutMj looks this tile up in MyShouPai when it is null, and sets it back to null when
    /// done.
    /// </summary>
    public GameObject MyWillOutMj;  //将要打出去的牌

    private bool RightPlayerTingPai = false;

    private bool DmPlayerTingPai = false;

    private bool LeftPlayerTingPai = false;

    //两边摸牌就会导致这个玩家的牌出现亮光，方便辨认自己手上有的牌
    public List<GameObject> TheSameMjs = new List<GameObject>();

    /// <summary>
    /// After each local discard, both lists have their tiles' colour reset and are cleared.
    /// </summary>
    public List<GameObject> NearMjs = new List<GameObject>();


    private GameObject DmSPParent;  //对面玩家已经抓到的牌的父节点

    private GameObject LeftSPParent;    //左边玩家已经抓到的牌的父节点

    private GameObject RightSPParent;   //右边玩家已经抓到的牌的父节点

    public List<GameObject> MyShouPai = new List<GameObject>();   //我抓到的牌

    public List<GameObject> LeftShouPai = new List<GameObject>(); //左边玩家抓到的牌

    private List<GameObject> RightShouPai = new List<GameObject>();   //右边玩家抓到的牌

    private List<GameObject> DmShouPai = new List<GameObject>();    //对面玩家抓到的牌

    /// <summary>
    /// Also reused as a scratch rotation for every seat's meld tiles in RecoverPengMGang and for
    /// drawn tiles in DrawMyZhuaPai, so it is reassigned before each use.
    /// </summary>
    private Quaternion MyRotation;  //我打出去的牌的旋转方位

    private Quaternion LeftRotation;    //左边玩家打出去的牌的旋转方位

    private Quaternion RightRotation;   //右边玩家打出去的牌的旋转方位

    private Quaternion DmRotation;  //对面玩家打出去的牌的旋转方位

    public Dictionary<string, Texture> Texture_MaJiang = new Dictionary<string, Texture>();   //麻将贴图

    private bool IsTuoGuanIng = false;  //我处于托管状态	

    private bool IsTingPaiIng = false;  //我处于听牌状态

    /// <summary>
    /// -1 means not in this state; any other value sends the next local discard and draw down the
    /// ting path.
    /// </summary>
    private int PiaoTingIngType = -1;   //听牌飘飘状态

    /// <summary>
    /// Its parity picks the PaiQiangNum threshold in DrawMyZhuaPai.
    /// </summary>
    private int GangNum = 0;    //亮牌状态下的杠牌数目


    #region 显示出已碰杠的牌    beiPengIndex 是被碰物理下标

    /// <summary>
    /// Recreates one pong (type 0, three tiles) or kong (any other type, four tiles) in the meld
    /// row of the seat that getPlayerDirection returns for beiPengIndex, turning one tile sideways.
    /// Every tile gets the same mj instance, so PengEd ends with the value set on the last
    /// iteration. The seat's meld length is advanced so later melds follow on.
    /// </summary>
    private void RecoverPengMGang(int type, int beiPengIndex, int pengIndex, MaJiang mj) {
        List<GameObject> myLanPaiGameObject = new List<GameObject>();

        int count = type == 0 ? 3 : 4;

        int index = 0;

        // The seat difference picks the sideways slot: ±2 gives the middle tile (1), 3 or -1 the
        // last (2), 1 or -3 the first (0), and 0 leaves it at 0. Example: pengIndex 1 and
        // beiPengIndex 3 give -2, so index 1.
        int value = pengIndex - beiPengIndex;
        if (Math.Abs(value) == 2) {
            index = 1;
        } else if (value == 3 || value == -1) {
            index = 2;
        } else if (value == 1 || value == -3) {
            index = 0;
        }

        DeskDircetion direction = getPlayerDirection(beiPengIndex);
        switch (direction) {
            case DeskDircetion.左边:
                // Each tile adds 2.0 to LeftLanPaiLength. The sideways tile adds 2.38 before
                // placement and 0.38 after, so it sits further along and the next tile leaves room
                // for its width. Example, index 1 from length 0: z offsets 2.0, 4.38, then 6.76.
                for (int i = 0; i < count; i++) {
                    MyRotation.eulerAngles = new Vector3(0, 90, 180);
                    Vector3 pos = new Vector3(-26.13f, 0.8f, -22.2f);
                    mj.PengEd = false;
                    if (i == index) {
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        pos.x = -26.43f;
                        LeftLanPaiLength = LeftLanPaiLength + 2.38f;
                        mj.PengEd = true;
                    } else {
                        LeftLanPaiLength = LeftLanPaiLength + 2.0f;
                    }
                    // For a kong upgraded from a pong, the fourth tile cancels its 2.0 advance and
                    // is placed at the sideways tile's z, offset in x, so the row grows by three
                    // tiles only. myLanPaiGameObject[index] already exists here because index is
                    // at most 2.
                    if (type == 1 && i == 3) { //说明这个碰杠是两个碰转杠
                        MyRotation.eulerAngles = new Vector3(0, 0, 180);
                        LeftLanPaiLength = LeftLanPaiLength - 2.0f;
                        pos.x = -24.43f;
                        Vector3 vec = myLanPaiGameObject[index].transform.position;
                        pos.z = vec.z;
                    } else {
                        pos.z = pos.z + LeftLanPaiLength;
                    }
                    if (i == index) {
                        LeftLanPaiLength = LeftLanPaiLength + 0.38f;
                    }

                    GameObject LanPaiObject;
                    LanPaiObject = CreatePai(pos, MyRotation, LeftLanPaiParent.transform, "LeftLanPai", "LeftLanPai_" + LeftLanPaiMJs.Count);
                    LanPaiObject.layer = 15;
                    LanPaiObject.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MJCreater.Draw(mj, LanPaiObject, Texture_MaJiang);
                    LeftLanPaiMJs.Add(LanPaiObject.name, LanPaiObject);
                    myLanPaiGameObject.Add(LanPaiObject);
                }

                break;

            case DeskDircetion.对面:
                // Same scheme as the left seat, with the row running along +x from -22.2 and the
                // sideways tile at z 26.43.
                for (int i = 0; i < count; i++) {
                    MyRotation.eulerAngles = new Vector3(0, 180, 180);
                    Vector3 pos = new Vector3(-22.2f, 0.8f, 26.13f);
                    mj.PengEd = false;
                    if (i == index) {
                        mj.PengEd = true;
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        pos.z = 26.43f;
                        DmLanPaiLength = DmLanPaiLength + 2.38f;
                    } else {
                        DmLanPaiLength = DmLanPaiLength + 2.0f;
                    }
                    if (type == 1 && i == 3) { //说明这个碰杠是两个碰转杠
                        MyRotation.eulerAngles = new Vector3(0, 90, 180);
                        DmLanPaiLength = DmLanPaiLength - 2.0f;
                        pos.z = 24.43f;

                        Vector3 vec = myLanPaiGameObject[index].transform.position;
                        pos.x = vec.x;
                    } else {
                        pos.x = pos.x + DmLanPaiLength;
                    }
                    if (i == index) {
                        DmLanPaiLength = DmLanPaiLength + 0.38f;
                    }
                    GameObject LanPaiObject;
                    LanPaiObject = CreatePai(pos, MyRotation, DmLanPaiParent.transform, "DmLanPai", "DmLanPai_" + DmLanPaiMJs.Count);
                    LanPaiObject.layer = 15;
                    LanPaiObject.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    DmLanPaiMJs.Add(LanPaiObject.name, LanPaiObject);
                    MJCreater.Draw(mj, LanPaiObject, Texture_MaJiang);
                    LanPaiObject.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    myLanPaiGameObject.Add(LanPaiObject);
                }

                break;

            case DeskDircetion.右边:
                // Same scheme, with the row running along -z from 22.2, so the length is
                // subtracted.
                for (int i = 0; i < count; i++) {
                    MyRotation.eulerAngles = new Vector3(0, 270, 180);
                    Vector3 pos = new Vector3(26.13f, 0.8f, 22.2f);
                    mj.PengEd = false;
                    if (i == index) {
                        mj.PengEd = true;
                        MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        pos.x = 26.43f;
                        RightLanPaiLength = RightLanPaiLength + 2.38f;
                    } else {
                        RightLanPaiLength = RightLanPaiLength + 2.0f;
                    }
                    if (type == 1 && i == 3) { //说明这个碰杠是两个碰转杠
                        MyRotation.eulerAngles = new Vector3(0, 180, 180);
                        RightLanPaiLength = RightLanPaiLength - 2.0f;
                        pos.x = 24.43f;
                        Vector3 vec = myLanPaiGameObject[index].transform.position;
                        pos.z = vec.z;
                    } else {
                        pos.z = pos.z - RightLanPaiLength;
                    }
                    if (i == index) {
                        RightLanPaiLength = RightLanPaiLength + 0.38f;
                    }


                    GameObject LanPaiObject;
                    LanPaiObject = CreatePai(pos, MyRotation, RightLanPaiParent.transform, "RightLanPai", "RightLanPai_" + RightLanPaiMJs.Count);
                    LanPaiObject.layer = 15;
                    LanPaiObject.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    RightLanPaiMJs.Add(LanPaiObject.name, LanPaiObject);
                    MJCreater.Draw(mj, LanPaiObject, Texture_MaJiang);
                    LanPaiObject.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    myLanPaiGameObject.Add(LanPaiObject);
                }

                break;

            case DeskDircetion.当前:
                // Same scheme along -x. Only this seat also records the tile data in
                // MyListLanPaiMJs, once per placed tile, so a kong adds four entries.
                for (int i = 0; i < count; i++) {
                    MyRotation.eulerAngles = new Vector3(0, 0, 180);
                    Vector3 pos = new Vector3(22.2f, 0.8f, -26.13f);
                    mj.PengEd = false;
                    if (i == index) {
                        mj.PengEd = true;
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        pos.z = -26.43f;
                        MyLanPaiLength = MyLanPaiLength + 2.38f;
                    } else {
                        MyLanPaiLength = MyLanPaiLength + 2.0f;
                    }
                    if (type == 1 && i == 3) { //说明这个碰杠是两个碰转杠
                        MyRotation.eulerAngles = new Vector3(0, 270, 180);
                        MyLanPaiLength = MyLanPaiLength - 2.0f;
                        pos.z = -24.43f;
                        pos.x = myLanPaiGameObject[index].transform.position.x;
                    } else {
                        pos.x = pos.x - MyLanPaiLength;
                    }
                    if (i == index) {
                        MyLanPaiLength = MyLanPaiLength + 0.38f;
                    }


                    GameObject LanPaiObject;
                    LanPaiObject = CreatePai(pos, MyRotation, MyLanPaiParent.transform, "MyLanPai", "MyLanPai_" + MyLanPaiMJs.Count);
                    LanPaiObject.layer = 15;
                    LanPaiObject.AddComponent<MjValueAttribute>().MjAttribute = mj;
                    MJCreater.Draw(mj, LanPaiObject, Texture_MaJiang);

                    MyLanPaiMJs.Add(LanPaiObject.name, LanPaiObject);
                    MyListLanPaiMJs.Add(mj);
                    myLanPaiGameObject.Add(LanPaiObject);
                }
                break;
            default:
                break;


        }

    }

    #endregion


    #region 抓牌，打牌，出牌	outDeskIndex 是物理下标

    /// <summary>
    /// isOut true shows mj as a discard, false shows a face-down draw. A direction other than
    /// right, opposite or left matches no case and does nothing; the local player's moves have
    /// their own methods below.
    /// </summary>
    private void DisSignMj(int outDeskIndex, MaJiang mj, bool isOut) {
        DeskDircetion direction = getPlayerDirection(outDeskIndex);
        switch (direction) {
            case DeskDircetion.右边:
                if (isOut)
                    DisRightOutMj(mj);
                else
                    DrawRightZhuaPai();
                break;
            case DeskDircetion.对面:
                if (isOut)
                    DisDmOutMj(mj);
                else
                    DrawDmZhuaPai();
                break;
            case DeskDircetion.左边:
                if (isOut)
                    DisLeftOutMj(mj);
                else
                    DrawLeftZhuaPai();
                break;
        }

    }

    /// <summary>
    /// Order matters: a hand tile is removed first (setting IsNeedChaPai and OutRand), then the
    /// discard object is created, passed to HandPutOutMj, and its name recorded.
    /// </summary>
    private void DisRightOutMj(MaJiang mj) {
        RandReduceShopPai(RightShouPai, DeskDircetion.右边);//减少手牌数
        GameObject gameObject = DrawRightOutPai(mj);
        HandPutOutMj(gameObject, DeskDircetion.右边);
        LastPlayerOutMjName = gameObject.name;


    }

    /// <summary>
    /// Six discards per row: count % 6 is the column, stepping 2.0 along +z from -5.0, and count /
    /// 6 picks x (8.0, 10.75, 13.5, 16.25). From 24 on, discards extend the fourth row past its
    /// sixth slot by adding 12.0. Example: count 8 gives z -1.0, x 10.75; count 25 gives z 9.0, x
    /// 16.25.
    /// </summary>
    private GameObject DrawRightOutPai(MaJiang mj) {
        Vector3 pos = new Vector3(8.0f, 0.74f, -5.0f);
        int count = RightPlayerOutMJs.Count;


        //听牌状态的时候第一个出牌需要横着出去


        if (RightPlayerTingPai && KouTingHelp[1] == 0) {

            KouTingHelp2[1] = true;
            KouTingHelp[1] = 1;
            RightRotation.eulerAngles = new Vector3(0, 180, 180);
        }
        else {
            RightRotation.eulerAngles = new Vector3(0, 270, 180);
        }

        // Once KouTingHelp2[1] is set its branch wins: row starts move from -5.0 to -4.6 and other
        // slots gain 0.4. The branches for KouTingHelp value 1 apply only while that flag is
        // false.
        if (count % 6 == 0 && count < 24) {
            if (KouTingHelp2[1]) {
                pos.z = -4.6f;
            }
            else if (KouTingHelp[1] == 1) {
                KouTingHelp[1] = 2;
                pos.z = -5.0f;
            }
            else {
                pos.z = -5.0f;
            }

        } else if (count < 24) {
            if (KouTingHelp2[1]) {
                pos.z = pos.z + (2.0f * (count % 6)) + 0.4f;
            } else if (KouTingHelp[1] == 1) {
                pos.z = pos.z + (2.0f * (count % 6)) + 0.8f;
            } else {
                pos.z = pos.z + (2.0f * (count % 6));
            }
        } else {
            if (KouTingHelp2[1]) {
                pos.z = pos.z + (2.0f * (count % 6)) + 12.4f;
            } else if (KouTingHelp[1] == 1) {
                pos.z = pos.z + (2.0f * (count % 6)) + 12.8f;
            } else {
                pos.z = pos.z + (2.0f * (count % 6)) + 12.0f;
            }
        }

        if (count / 6 == 1) {
            pos.x = 10.75f;
        } else if (count / 6 == 2) {
            pos.x = 13.5f;
        } else if (count / 6 == 3 || count / 6 == 4) {
            pos.x = 16.25f;
        }
        GameObject outPai = CreatePai(pos, RightRotation, RightOutPaiParent.transform, "RightOutMJ", "RightOutMJ_" + count);
        outPai.layer = 15;
        MJCreater.Draw(mj, outPai, Texture_MaJiang);
        outPai.AddComponent<MjValueAttribute>().MjAttribute = mj;
        RightPlayerOutMJs.Add(outPai.name, outPai);
        return outPai;
    }

    /// <summary>
    /// Same order as the right seat: remove a hand tile, create the discard, pass it on, record its
    /// name.
    /// </summary>
    private void DisDmOutMj(MaJiang mj) {
        RandReduceShopPai(DmShouPai, DeskDircetion.对面);
        GameObject gameObject = DrawDmOutPai(mj);
        HandPutOutMj(gameObject, DeskDircetion.对面);
        LastPlayerOutMjName = gameObject.name;
    }

    /// <summary>
    /// Mirrors DrawRightOutPai for the opposite seat: columns step 2.0 along -x from 5.0, rows move
    /// out along +z (8.0, 10.75, 13.5, 16.25), and ting offsets are subtracted. Example: count 3
    /// without ting gives x -1.0, z 8.0.
    /// </summary>
    private GameObject DrawDmOutPai(MaJiang mj) {
        Vector3 pos = new Vector3(5.0f, 0.74f, 8.0f);
        int count = OppositePlayerOutMJs.Count;

        //听牌状态的时候第一个出牌需要横着出去
        if (DmPlayerTingPai && KouTingHelp[2] == 0) {

            KouTingHelp2[2] = true;
            KouTingHelp[2] = 1;
            DmRotation.eulerAngles = new Vector3(0, 90, 180);
        } else {
            DmRotation.eulerAngles = new Vector3(0, 180, 180);
        }

        if (count % 6 == 0 && count < 24) {
            if (KouTingHelp2[2]) {
                pos.x = 4.6f;
            } else if (KouTingHelp[2] == 1) {
                KouTingHelp[2] = 2;
                pos.x = 5.0f;
            } else {
                pos.x = 5.0f;
            }

        } else if (count < 24) {
            if (KouTingHelp2[2]) {
                pos.x = pos.x - (2.0f * (count % 6)) - 0.4f;
            } else if (KouTingHelp[2] == 1) {
                pos.x = pos.x - (2.0f * (count % 6)) - 0.8f;
            } else {
                pos.x = pos.x - (2.0f * (count % 6));
            }
        } else {
            if (KouTingHelp2[2]) {
                pos.x = pos.x - (2.0f * (count % 6)) - 12.4f;
            } else if (KouTingHelp[2] == 1) {
                pos.x = pos.x - (2.0f * (count % 6)) - 12.8f;
            } else {
                pos.x = pos.x - (2.0f * (count % 6)) - 12;
            }
        }

        if (count / 6 == 1) {
            pos.z = 10.75f;
        } else if (count / 6 == 2) {
            pos.z = 13.5f;
        } else if (count / 6 == 3 || count / 6 == 4) {
            pos.z = 16.25f;
        }
        GameObject outPai = CreatePai(pos, DmRotation, DmOutPaiParent.transform, "DmOutMJ", "DmOutMJ_" + count);
        outPai.layer = 15;
        outPai.AddComponent<MjValueAttribute>().MjAttribute = mj;
        MJCreater.Draw(mj, outPai, Texture_MaJiang);
        OppositePlayerOutMJs.Add(outPai.name, outPai);
        return outPai;

    }

    /// <summary>
    /// Same order for the left seat.
    /// </summary>
    private void DisLeftOutMj(MaJiang mj) {
        RandReduceShopPai(LeftShouPai, DeskDircetion.左边);
        GameObject gameObject = DrawLeftOutPai(mj);
        HandPutOutMj(gameObject, DeskDircetion.左边);
        LastPlayerOutMjName = gameObject.name;


    }

    /// <summary>
    /// Mirrors the right seat across the table: columns step 2.0 along -z from 5.0 and rows move
    /// out along -x. Example: count 13 gives z 3.0, x -13.5.
    /// </summary>
    private GameObject DrawLeftOutPai(MaJiang mj) {
        Vector3 pos = new Vector3(-8.0f, 0.74f, 5.0f);
        int count = LeftPlayerOutMJs.Count;

        //听牌状态的时候第一个出牌需要横着出去
        if (LeftPlayerTingPai && KouTingHelp[3] == 0) {

            KouTingHelp2[3] = true;
            KouTingHelp[3] = 1;
            LeftRotation.eulerAngles = new Vector3(0, 0, 180);
        } else {
            LeftRotation.eulerAngles = new Vector3(0, 90, 180);
        }

        if (count % 6 == 0 && count < 24) {
            if (KouTingHelp2[3]) {
                pos.z = 4.6f;
            } else if (KouTingHelp[3] == 1) {
                KouTingHelp[3] = 2;
                pos.z = 5.0f;
            } else {
                pos.z = 5.0f;
            }

        } else if (count < 24) {
            if (KouTingHelp2[3]) {
                pos.z = pos.z - (2.0f * (count % 6)) - 0.4f;
            } else if (KouTingHelp[3] == 1) {
                pos.z = pos.z - (2.0f * (count % 6)) - 0.8f;
            } else {
                pos.z = pos.z - (2.0f * (count % 6));
            }
        } else {
            if (KouTingHelp2[3]) {
                pos.z = pos.z - (2.0f * (count % 6)) - 12.4f;
            } else if (KouTingHelp[3] == 1) {
                pos.z = pos.z - (2.0f * (count % 6)) - 12.8f;
            } else {
                pos.z = pos.z - (2.0f * (count % 6)) - 12f;
            }
        }

        if (count / 6 == 1) {
            pos.x = -10.75f;
        } else if (count / 6 == 2) {
            pos.x = -13.5f;
        } else if (count / 6 == 3 || count / 6 == 4) {
            pos.x = -16.25f;
        }
        GameObject outPai = CreatePai(pos, LeftRotation, LeftOutPaiParent.transform, "LeftOutMJ", "LeftOutMJ_" + LeftPlayerOutMJs.Count);
        outPai.layer = 15;
        outPai.AddComponent<MjValueAttribute>().MjAttribute = mj;
        MJCreater.Draw(mj, outPai, Texture_MaJiang);
        LeftPlayerOutMJs.Add(outPai.name, outPai);
        return outPai;
    }

    /// <summary>
    /// A ting seat, or one holding two tiles, gives up its last tile; otherwise a random index in
    /// [0, Count) is taken. The hand list must be non-empty, because both paths index into it.
    /// Callers pass the list for the same seat as direction: the selection reads that seat's own
    /// list, while Remove uses the parameter.
    /// </summary>
    private void RandReduceShopPai(List<GameObject> otherShouPai, DeskDircetion direction) {
        System.Random random = new System.Random();
        int length = otherShouPai.Count;
        // rand comes from otherShouPai.Count and is stored in OutRand even when the last tile is
        // taken instead.
        int rand = random.Next(0, length);
        GameObject gameObject = null;
        switch (direction) {
            case DeskDircetion.右边:
                IsNeedChaPai = true;
                if (RightPlayerTingPai || RightShouPai.Count == 2) {
                    gameObject = RightShouPai[RightShouPai.Count - 1];
                    IsNeedChaPai = false;
                } else {
                    gameObject = RightShouPai[rand];
                    if (rand == RightShouPai.Count - 1) {
                        IsNeedChaPai = false;
                    }
                }
                OutRand = rand;
                break;
            case DeskDircetion.对面:
                IsNeedChaPai = true;
                if (DmPlayerTingPai || DmShouPai.Count == 2) {
                    gameObject = DmShouPai[DmShouPai.Count - 1];
                    IsNeedChaPai = false;
                } else {
                    gameObject = DmShouPai[rand];
                    if (rand == DmShouPai.Count - 1) {
                        IsNeedChaPai = false;
                    }
                }
                OutRand = rand;
                break;
            case DeskDircetion.左边:
                IsNeedChaPai = true;
                if (LeftPlayerTingPai || LeftShouPai.Count == 2) {
                    gameObject = LeftShouPai[LeftShouPai.Count - 1];
                    IsNeedChaPai = false;
                } else {
                    gameObject = LeftShouPai[rand];
                    if (rand == LeftShouPai.Count - 1) {
                        IsNeedChaPai = false;
                    }
                }
                OutRand = rand;
                break;
        }
        // The tile leaves the list at once; Unity's Destroy removes the object itself at the end
        // of the frame.
        otherShouPai.Remove(gameObject);
        Destroy(gameObject);

    }


    #endregion

    #region 出我的牌
    /// <summary>
    /// The chosen hand tile is renamed and positioned, then a new tile is created from its
    /// transform and data, passed to HandPutOutMj and stored in MyOutMJs, and the original is
    /// destroyed. Highlights are then cleared and the hand is re-sorted.
    /// </summary>
    public void DrawMyOutMj(MaJiang mj) {
        int count = MyOutMJs.Count;
        Vector3 pos = new Vector3(-5.0f, 0.74f, -8.0f);

        // An active ting, or a PiaoTingIngType other than -1, makes the first such discard
        // sideways; KouTingHelp[0] is nonzero afterwards, so later discards stay upright.
        if (IsTingPaiIng && KouTingHelp[0] == 0) {
            KouTingHelp2[0] = true;
            KouTingHelp[0] = 1;
            MyRotation.eulerAngles = new Vector3(0, 270, 180);
        } else if (PiaoTingIngType != -1 && KouTingHelp[0] == 0) {//出第一张牌后才会有听牌摇摆的表现 //听牌不是0 0 -1三种状态
            KouTingHelp2[0] = true;
            KouTingHelp[0] = 1;
            MyRotation.eulerAngles = new Vector3(0, 270, 180);
        } else {
            MyRotation.eulerAngles = new Vector3(0, 0, 180);
        }


        GameObject gameObject = null;

        // With no tile preselected, the first hand tile whose data Equals mj is used; if none
        // matches, Find returns null and the next line throws.
        if (MyWillOutMj == null) {
            MyWillOutMj = MyShouPai.Find(item => item.GetComponent<MjValueAttribute>().MjAttribute.Equals(mj));
        }

        // Both hand lists drop the tile before the grid math, which uses the MyOutMJs.Count
        // captured at the top.
        MyListMajiang.Remove(MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute);

        MyShouPai.Remove(MyWillOutMj);

        // Same six-per-row grid as the other seats: columns along +x from -5.0, rows toward -z
        // (-8.0, -10.75, -13.5, -16.25). Example: count 6 gives x -5.0, z -10.75.
        if (count % 6 == 0 && count < 24) {
            if (KouTingHelp2[0]) {
                pos.x = -4.6f;
            } else if (KouTingHelp[0] == 1) {
                KouTingHelp[0] = 2;
                pos.x = -5.0f;
            } else {

                pos.x = -5.0f;
            }

        } else if (count < 24) {
            if (KouTingHelp2[0]) {
                pos.x = pos.x + (2.0f * (count % 6)) + 0.4f;
            } else if (KouTingHelp[0] == 1) {
                pos.x = pos.x + (2.0f * (count % 6)) + 0.8f;
            } else {
                pos.x = pos.x + (2.0f * (count % 6));
            }
        } else {
            if (KouTingHelp2[0]) {
                pos.x = pos.x + (2.0f * (count % 6)) + 12.4f;
            } else if (KouTingHelp[0] == 1) {
                pos.x = pos.x + (2.0f * (count % 6)) + 12.8f;
            } else {
                pos.x = pos.x + (2.0f * (count % 6)) + 12.0f;
            }
        }

        if (count / 6 == 1) {
            pos.z = -10.75f;
        } else if (count / 6 == 2) {
            pos.z = -13.5f;
        } else if (count / 6 == 3 || count / 6 == 4) {
            pos.z = -16.25f;
        }
        // These transform values are copied into the new tile by the CreatePai call below, so they
        // must be set first.
        MyWillOutMj.name = "MyOutMJ_" + count;
        MyWillOutMj.tag = "MyOutMJ";
        MyWillOutMj.transform.position = pos;
        MyWillOutMj.transform.localRotation = MyRotation;
        MyWillOutMj.gameObject.layer = 0;
        LastPlayerOutMjName = MyWillOutMj.name;

        gameObject = CreatePai(MyWillOutMj.transform.position, MyWillOutMj.transform.rotation, MyWillOutMj.name);
        gameObject.layer = 15;
        gameObject.AddComponent<MjValueAttribute>().MjAttribute = MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute;

        MJCreater.Draw(MyWillOutMj.GetComponent<MjValueAttribute>().MjAttribute, gameObject, Texture_MaJiang);

        HandPutOutMj(gameObject, DeskDircetion.当前);

        // The key is the "MyOutMJ_" name with the pre-add count, and the stored value is the copy,
        // not the destroyed original.
        MyOutMJs.Add(MyWillOutMj.name, gameObject);
        Destroy(MyWillOutMj);

        // Highlighted tiles get back the colour of the first left-seat hand tile's material, so
        // LeftShouPai needs an entry whenever either list holds a live tile. The null checks skip
        // tiles already destroyed, since Unity makes those compare equal to null.
        foreach (var item in TheSameMjs) {
            if (item == null) {
                continue;
            }
            item.renderer.material.color = LeftShouPai[0].renderer.materials[0].color;
        }

        foreach (var item in NearMjs) {
            if (item == null) {
                continue;
            }
            item.renderer.material.color = LeftShouPai[0].renderer.materials[0].color;
        }

        TheSameMjs.Clear();
        NearMjs.Clear();

        // The remaining hand is re-sorted. Clearing MyWillOutMj makes the next discard do a fresh
        // lookup unless a tile is set again.
        ShouPaiPaiXu(false);
        MyWillOutMj = null;

    }

    #endregion

    #region 各个玩家的摸牌

    /// <summary>
    /// Appends a face-down tile 3.0 further along +z than the current last tile. With an empty hand
    /// the indexing throws; the exception is caught and logged, delayiphoneback starts with 0.1,
    /// and the default 9 places the tile at z 12.
    /// </summary>
    private void DrawRightZhuaPai() {
        //先获得右边玩家最后一张牌的z坐标，然后进行位移
        float pos_z = 9;
        try {
            pos_z = (RightShouPai[RightShouPai.Count - 1].transform.position.z);
        } catch (Exception ex) {
            Debug.Log("=DrawRightZhuaPai====ex" + ex);
            StartCoroutine(delayiphoneback(0.1f));
        }
        Vector3 scene_Position = new Vector3(25.0f, 1.35f, pos_z + 3);
        RightRotation.eulerAngles = new Vector3(270, 90, 0);
        GameObject RightPai = CreatePai(scene_Position, RightRotation, RightSPParent.transform, "RightSP", "RightSP_" + RightShouPai.Count, true);
        RightPai.transform.parent = RightSPParent.transform;
        RightShouPai.Add(RightPai);
    }

    /// <summary>
    /// Left-seat mirror, stepping 3.0 along -z; with an empty hand the default 15 puts the tile at
    /// z 12.
    /// </summary>
    private void DrawLeftZhuaPai() {
        //先获得左边玩家最后一张牌的z坐标，然后进行位移
        float pos_z = 15f;
        try {
            pos_z = (LeftShouPai[LeftShouPai.Count - 1].transform.position.z);
        } catch (Exception ex) {
            StartCoroutine(delayiphoneback(0.1f));
            Debug.Log("=DrawLeftZhuaPai====ex" + ex);
        }
        Vector3 scene_Position = new Vector3(-25.0f, 1.35f, pos_z - 3);
        LeftRotation.eulerAngles = new Vector3(270, 270, 0);
        GameObject LeftPai = CreatePai(scene_Position, LeftRotation, LeftSPParent.transform, "LeftSP", "LeftSP_" + LeftShouPai.Count, true);
        LeftPai.transform.parent = LeftSPParent.transform;
        LeftShouPai.Add(LeftPai);

    }

    /// <summary>
    /// The opposite seat steps 3.0 along -x; with an empty hand the default -9 gives x -12. The
    /// tile is created under DmPQParent and then reparented to DmSPParent, and Unity's parent
    /// setter keeps its world position.
    /// </summary>
    private void DrawDmZhuaPai() {
        //先获得对面玩家最后一张牌的x坐标，然后进行位移
        float pos_x = -9.0f;
        try {
            pos_x = DmShouPai[DmShouPai.Count - 1].transform.position.x;
        } catch (Exception ex) {
            Debug.Log("=DrawDmZhuaPai==1111111111==ex" + ex);
            StartCoroutine(delayiphoneback(0.1f));
            Debug.Log("=DrawDmZhuaPai==22222222222==");
        }

        Vector3 scene_Position = new Vector3(pos_x - 3, 1.35f, 25.0f);
        DmRotation.eulerAngles = new Vector3(270, 0, 0);
        GameObject DmPai = CreatePai(scene_Position, DmRotation, DmPQParent.transform, "DmSP", "DmSP_" + DmShouPai.Count, true);
        DmPai.transform.parent = DmSPParent.transform;
        DmShouPai.Add(DmPai);
    }

    /// <summary>
    /// 玩家的摸牌
    /// </summary>
    /// <param name="mj">该麻将的对象数据</param>
    /// <param name="isTing">是否提前摸听牌的情况下再摸一张牌</param>
    private void DrawMyZhuaPai(MaJiang mj, bool isTing) {
        // Slides the hand parent left by 2.0 for each tile below 13 held before this draw.
        // Example: 10 tiles held gives x -6.
        FaPaiParent.transform.position = new Vector3(-(13 - MyShouPai.Count) * 2, 0.0f, 0.0f);
        MyRotation.eulerAngles = new Vector3(270, 180, 0);
        Vector3 pos = new Vector3(7.0f, 1.35f, -25.0f);
        GameObject outPai = CreatePai(pos, MyRotation, FaPaiParent.transform, "MySP", "single_mj");
        // Set explicitly as a local position, so the tile sits at (7, 1.35, -25) relative to
        // FaPaiParent whatever CreatePai did with pos.
        outPai.transform.localPosition = pos;
        outPai.layer = 10;
        outPai.AddComponent<BoxCollider>();
        outPai.AddComponent<MjValueAttribute>().MjAttribute = mj;
        // MjAction is added only on a normal draw while IsTuoGuanIng is false; otherwise the tile
        // has no MjAction component.
        if (!isTing && !IsTuoGuanIng) {
            outPai.AddComponent<MjAction>();
        }
        MyListMajiang.Add(mj);
        MyShouPai.Add(outPai);

        MJCreater.Draw(mj, outPai, Texture_MaJiang);
        // && binds before ||, so an animation plays when GangNum is even and PaiQiangNum exceeds
        // 3, or GangNum is odd and it exceeds 4. Example: GangNum 1 with PaiQiangNum 4 plays
        // nothing. The ting branch also needs a "mopaitexie" entry in AnimationMusicClip, or the
        // indexer throws KeyNotFoundException.
        if (!IsTingPaiIng && PiaoTingIngType == -1) { //没有进入听牌状态（下一个玩家已经听了，这个牌局里面，听后第一张牌不会播放上下漂摆的动画）
            if (GangNum % 2 == 0 && PaiQiangNum > 3 || GangNum % 2 == 1 && PaiQiangNum > 4)
                FaPaiParent.animation.Play("fapaidonghua");
        } else {
            if (GangNum % 2 == 0 && PaiQiangNum > 3 || GangNum % 2 == 1 && PaiQiangNum > 4) {
                FaPaiParent.animation.Play("tingpaidonghua");
                AnimationMusicObject.audio.PlayOneShot(AnimationMusicClip["mopaitexie"]);
            }
        }
    }

    /// <summary>
    /// Normal draw, same as DrawMyZhuaPai(mj, false).
    /// </summary>
    private void DrawMyZhuaPai(MaJiang mj) {
        DrawMyZhuaPai(mj, false);
    }

    #endregion
}
