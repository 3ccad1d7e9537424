/*
 * Sets up the mahjong table scene in one pass. Init creates the per-seat collections, binds scene
 * objects found by name or tag to fields, and hides panels and tips. It loads textures, clips,
 * prefabs and audio with Resources.Load into string-keyed dictionaries that the rest of Main reads
 * by those keys. Saved tile-back and table-cloth choices are read from PlayerPrefs, rewritten when
 * malformed, and applied to the table. GlobalClass.IsYiQuanSai adds tournament panels and player
 * display, and CurrentRoomInfo.bMatchRoom swaps quick chat for a ranking button; since
 * GameObject.Find and FindGameObjectsWithTag see only active objects, each lookup comes before the
 * code that hides what it found.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Linq;

public partial class Main : GameParent {

    /// <summary>
    /// 资源加载（按需加载资源）
    /// </summary>
    void Init()
    {
        //自建初始化空间
        LeftPlayer = new UserInfo();
        // The three opponent seats get fresh UserInfo objects each time Init runs, so seat data
        // held from an earlier table is dropped; the local player comes from
        // GlobalClass.CurrentPlayer instead, as the tournament block further down shows.
        RightPlayer = new UserInfo();
        DmPlayer = new UserInfo();
        PropObjList = new List<GameObject>();
        UIwindows.ShowUserInfo = true;

        // YuYinShound holds four slots, and every slot starts as 未初始化.
        YuYinShound = new HuMenSoundEnum[]{HuMenSoundEnum.未初始化 , HuMenSoundEnum.未初始化 , HuMenSoundEnum.未初始化 , HuMenSoundEnum.未初始化};
        Rand = new System.Random();
        for (int i = 0; i < 4; i++)
        {
            YuYinShound[i] = HuMenSoundEnum.未初始化;
        }
        
        

        // The button is found by name before it is hidden. Once inactive, GameObject.Find no
        // longer returns it, so swapping these two steps, or running Init again with the button
        // already hidden, leaves the field null and the next statement throws.
        TuoGuangButton = GameObject.Find("tuoguan_button");
        TuoGuangButton.active = false;

        GlobalClass.isMMD = false;

        //聊天窗口初始化
        PublicChat = new PublicGameChat(0, Screen.height - 268, 403, 181, this);
        // Resources.Load returns null when no asset exists at the path, and the as cast also
        // yields null for an asset of another type, so a renamed skin shows up later as a null
        // skin rather than as an error here.
        ChatSkin = Resources.Load("MaJiang/guiskin/MJChatSkin") as GUISkin;
        Myskin = Resources.Load("Common/GUIskin/MJGUISkin") as GUISkin;
        PublicSkin = Resources.Load("Login/Guiskin/HallSkin") as GUISkin;
        
        //设定右边初始化
        RightItems = new ShowRightItems(this);

        //比赛排名窗口初始化
        if (GlobalClass.CurrentRoomInfo.bMatchRoom)
            gameRank = new GameRank(this , ChatSkin);

        // These lookups all run while the panels are still active in the scene, and the
        // NGUITools.SetActive block below hides them only after every reference is stored. Some of
        // the stored objects are not hidden there, for example the touchcancel objects, the item
        // and grid objects, head_0 to head_3 and the Tip2 and XX buttons.
        QucikSp = GameObject.Find("QucikSp");
        QucikSP_BG = GameObject.Find("QucikSP_BG");
        KuaiSuGrid = GameObject.Find("KuaiSuGrid");
        touchcancel = GameObject.Find("touchcancel");
        touchcancel1 = GameObject.Find("touchcancel1");
        touchcancel2 = GameObject.Find("touchcancel2");
        YaoQing = GameObject.Find("YaoQing");
        YaoQing_BG = GameObject.Find("YaoQing_BG");
        YaoQingItem = GameObject.Find("YaoQingItem");
        YaoQingGrid = GameObject.Find("YaoQingGrid");
        Match = GameObject.Find("Match");
        Match_BG = GameObject.Find("Match_BG");
        MatchItem = GameObject.Find("MatchItem");
        MatchGrid = GameObject.Find("MatchGrid");
        KuaiSuHuanZhuoTip = GameObject.Find("KuaiSuHuanZhuoTip");
        QiangTuiTip = GameObject.Find("QiangTuiTip");
        chonglianTip1 = GameObject.Find("chonglianTip1");
        chonglianTip2 = GameObject.Find("chonglianTip2");
        chonglianTip3 = GameObject.Find("chonglianTip3");
        chonglianTip4 = GameObject.Find("chonglianTip4");
        lengquezhezhao = GameObject.Find("lengquezhezhao");
        fangzhulikai = GameObject.Find("fangzhulikai");
        ChatArea_Game = GameObject.Find("ChatArea");
        lliaotianjiluBtn = GameObject.Find("lliaotianjiluBtn");
        liaotianjiluicon = GameObject.Find("liaotianjiluicon");
        ChatWindow = GameObject.Find("ChatWindow");
        NoVIPTip = GameObject.Find("NoVIPTip");
        NoMoneyTip = GameObject.Find("NoMoneyTip");
        SoundControl = GameObject.Find("SoundControl");
        Tip2 = GameObject.Find("Tip2");
        Tip2_content = GameObject.Find("Tip2_content");
        Tip2_confirm = GameObject.Find("Tip2_confirm");
        TIp2_close = GameObject.Find("TIp2_close");
        head_0 = GameObject.Find("head_0");
        head_1 = GameObject.Find("head_1");
        head_2 = GameObject.Find("head_2");
        head_3 = GameObject.Find("head_3");
        XiaXianTip = GameObject.Find("XiaXianTip");
        XX_confirm = GameObject.Find("XX_confirm");

        // NGUITools.SetActive switches the object together with its children, so every quick-chat,
        // invite, match, reconnect and notice panel listed here starts closed.
        NGUITools.SetActive(QucikSp, false);
        NGUITools.SetActive(QucikSP_BG, false);
        NGUITools.SetActive(YaoQing, false);
        NGUITools.SetActive(YaoQing_BG, false);
        NGUITools.SetActive(Match, false);
        NGUITools.SetActive(Match_BG, false);
        NGUITools.SetActive(KuaiSuHuanZhuoTip, false);
        NGUITools.SetActive(QiangTuiTip, false);
        NGUITools.SetActive(chonglianTip1, false);
        NGUITools.SetActive(chonglianTip2, false);
        NGUITools.SetActive(chonglianTip3, false);
        NGUITools.SetActive(chonglianTip4, false);
        NGUITools.SetActive(lengquezhezhao, false);
        NGUITools.SetActive(fangzhulikai, false);
        NGUITools.SetActive(ChatWindow, false);
        NGUITools.SetActive(NoVIPTip, false);
        NGUITools.SetActive(NoMoneyTip, false);
        NGUITools.SetActive(liaotianjiluicon, false);
        NGUITools.SetActive(Tip2, false);
        NGUITools.SetActive(XiaXianTip, false);

        //显示邀请控件和视图初始化。
        GameInvateShow = new GameInvate(this, Resources.Load("Common/GUIskin/YaoQingGUISkin") as GUISkin);
        // The broadcast invite view is built with the same skin path as GameInvateShow, so both
        // invite views draw with the same GUISkin asset.
        LaBaInvateShow = new LaBaInvate(this, Resources.Load("Common/GUIskin/YaoQingGUISkin") as GUISkin);

        //玩家手牌部分初始化
        SelfHandParent = new Dictionary<string, GameObject>();
        // There is one name-to-object map of hand tiles for each seat, and all four start empty
        // here.
        DmHandParent = new Dictionary<string, GameObject>();
        RightHandParent = new Dictionary<string, GameObject>();
        LeftHandParent = new Dictionary<string, GameObject>();

        //玩家信息初始化
        PlayInfo0 = GameObject.Find("information_float0");
        // The seat panels and nickname objects are numbered 0 to 3 in their scene names, and the
        // fields keep that numbering.
        PlayInfo1 = GameObject.Find("information_float1");
        PlayInfo2 = GameObject.Find("information_float2");
        PlayInfo3 = GameObject.Find("information_float3");
        PlayNick0 = GameObject.Find("player_nickname_0");
        PlayNick1 = GameObject.Find("player_nickname_1");
        PlayNick2 = GameObject.Find("player_nickname_2");
        PlayNick3 = GameObject.Find("player_nickname_3");
        // The mission text objects are found by name while active; if any is absent its field is
        // null.
        myMissionContent_jushu = GameObject.Find("myMissionContent_jushu");
        myMissionContent_jinbi = GameObject.Find("myMissionContent_jinbi");
        myMissionContent_jiangquan = GameObject.Find("myMissionContent_jiangquan");
        myMissionContent = GameObject.Find("myMissionContent");
        PlayerInfoObject = new Dictionary<string, GameObject>();
        // GetComponentsInChildren<Transform>() returns the root transform first and then its
        // active descendants, so each panel contributes its own root name, such as
        // "information_float0", plus every active child under it.
        Transform[] Trans0 = GameObject.Find("information_float0").GetComponentsInChildren<Transform>();
        Transform[] Trans1 = GameObject.Find("information_float1").GetComponentsInChildren<Transform>();
        Transform[] Trans2 = GameObject.Find("information_float2").GetComponentsInChildren<Transform>();
        Transform[] Trans3 = GameObject.Find("information_float3").GetComponentsInChildren<Transform>();
        foreach (var item in Trans0)
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so object names must be
            // unique across all four panels together; two children with the same name in
            // information_float0 and information_float1 stop Init at this point.
            PlayerInfoObject.Add(item.gameObject.name , item.gameObject);
        }
        foreach (var item in Trans1)
        {
            PlayerInfoObject.Add(item.gameObject.name, item.gameObject);
        }
        foreach (var item in Trans2)
        {
            PlayerInfoObject.Add(item.gameObject.name, item.gameObject);
        }
        foreach (var item in Trans3)
        {
            PlayerInfoObject.Add(item.gameObject.name, item.gameObject);
        }
        // The logged count is four panel roots plus all their active descendants, which gives a
        // quick check that the whole panel hierarchy was found.
        Common.Log("保存的物体一共有:" + PlayerInfoObject.Count);
        
        //初始化相机参数
        MainCam = GameObject.Find("Main Camera");
        // Motion blur starts switched off on the main camera; if the camera carries no MotionBlur
        // component, GetComponent returns null and this statement throws.
        MainCam.GetComponent<MotionBlur>().enabled = false;
        // Positions and rotations live in two parallel maps, and a view is used as a pair of keys.
        // The key stems do not always match: CurrPos1 goes with CurrNearRotate1, and NormalPos
        // goes with NormalRotate.
        CameraPos = new Dictionary<string, Vector3>();
        CameraRotate = new Dictionary<string, Quaternion>();
        
        //默认相机位置及旋转角度4核3组
        {
            // Quaternion is a struct, so each Add stores a copy of r1. Setting r1.eulerAngles
            // again for the next view leaves the rotations already stored unchanged, which is why
            // one variable can serve all seven entries.
            Quaternion r1 = new Quaternion();
            //点击近距离时的位置
            CameraPos.Add("CurrPos1", new Vector3(-5.639f, 44f, -41.4585f));
            // Euler angles are in degrees: X = 61.12 tilts the camera down toward the table, and Y
            // and Z at 0 add no yaw or roll.
            r1.eulerAngles = new Vector3(61.12358f, 0f, 0f);
            CameraRotate.Add("CurrNearRotate1", r1);
            //右家镜头位置
            CameraPos.Add("RightPos1", new Vector3(14f, 50f, -27f));
            // The right-seat view combines a 53.44-degree downward tilt with about 6 degrees of
            // yaw. The left-seat view mirrors its position in X (-14 against 14) but keeps zero
            // yaw.
            r1.eulerAngles = new Vector3(53.44009f, 6.000001f, 0f);
            CameraRotate.Add("RightRotate1", r1);
            //对家镜头位置
            CameraPos.Add("DmPos1", new Vector3(-0.5f, 37f, 1f));
            r1.eulerAngles = new Vector3(61.21833f, 0f, 0f);
            CameraRotate.Add("DmRotate1", r1);
            //左家镜头位置
            CameraPos.Add("LeftPos1", new Vector3(-14f, 50f, -27f));
            r1.eulerAngles = new Vector3(61.12350f, 0f, 0f);
            CameraRotate.Add("LeftRotate1", r1);
            //红点距离镜头
            CameraPos.Add("HongDianPos", new Vector3(0f, 14.31694f, -12.07934f));
            r1.eulerAngles = new Vector3(53.44f, 0f, 0f);
            CameraRotate.Add("HongDianRotate", r1);

            CameraPos.Add("NormalPos", new Vector3(0f, 55.4f, -51.13f));
            r1.eulerAngles = new Vector3(50.4f, 0f, 0f);
            CameraRotate.Add("NormalRotate", r1);

            // FarPos at (0, 100, -100) is roughly twice the height and distance of NormalPos at
            // (0, 55.4, -51.13), with a slightly flatter 48-degree tilt.
            CameraPos.Add("FarPos", new Vector3(0f, 100f, -100f));
            r1.eulerAngles = new Vector3(48f, 0f, 0f);
            CameraRotate.Add("FarRotate", r1);
        }
        
      
        

        //加载托管预制体
        _TuoGuanPrefab = Resources.Load("MaJiang/prefab/tuoguans");


 

        //麻将桌父节点初始化
        MJ_Table = GameObject.Find("MJ_Table");

        //玩家遮罩贴图初始化
        ZhezhaoTexture = new Dictionary<string, Texture>();

        //加载字牌所有贴图，并创建贴图信息
        Texture_MaJiang = new Dictionary<string, Texture>();
        // Face textures are keyed "<group>_<n>" with group 16, 32, 48, 64 or 80. Groups 16, 32 and
        // 48 hold nine faces, 64 holds four and 80 holds three, giving 34 faces. Each face is
        // loaded twice, plain and with an "_n" suffix, so the map ends with 68 entries.
        for (int i = 16; i <= 80; i += 16)
        {
            if (i == 64)
            {
                for (int j = 1; j <= 4; j++)
                {
                    // For i = 48 and j = 3 the keys are "48_3" and "48_3_n", loaded from
                    // MaJiang/images/MJ_Textures/48_3 and 48_3_n. The key doubles as the file
                    // name, so files and keys must stay in step.
                    string temp = i.ToString() + "_" + j.ToString();
                    string temp1 = i.ToString() + "_" + j.ToString() + "_n";
                    // A missing file is not reported here: Resources.Load gives null, the null is
                    // stored under its key, and the problem surfaces only when that texture is
                    // applied.
                    Texture_MaJiang.Add(temp, Resources.Load("MaJiang/images/MJ_Textures/" + temp) as Texture);
                    Texture_MaJiang.Add(temp1, Resources.Load("MaJiang/images/MJ_Textures/" + temp1) as Texture);
                }
            }
            else if (i == 80)
            {
                for (int j = 1; j <= 3; j++)
                {
                    string temp = i.ToString() + "_" + j.ToString();
                    string temp1 = i.ToString() + "_" + j.ToString() + "_n";
                    Texture_MaJiang.Add(temp, Resources.Load("MaJiang/images/MJ_Textures/" + temp) as Texture);
                    Texture_MaJiang.Add(temp1, Resources.Load("MaJiang/images/MJ_Textures/" + temp1) as Texture);
                }
            }
            else
            {
                for (int j = 1; j <= 9; j++)
                {
                    string temp = i.ToString() + "_" + j.ToString();
                    string temp1 = i.ToString() + "_" + j.ToString() + "_n";
                    Texture_MaJiang.Add(temp, Resources.Load("MaJiang/images/MJ_Textures/" + temp) as Texture);
                    Texture_MaJiang.Add(temp1, Resources.Load("MaJiang/images/MJ_Textures/" + temp1) as Texture);
                }
            }
        }
        //加载玩家头像底板颜色
        PlayColor = new Dictionary<string, Texture>();
        // The seat plate keys drop the trailing "s" of the asset names, so key "information_red"
        // loads information_reds.
        PlayColor.Add("information_red", Resources.Load("MaJiang/images/ui/information_reds") as Texture);
        PlayColor.Add("information_yellow", Resources.Load("MaJiang/images/ui/information_yellows") as Texture);
        PlayColor.Add("information_blue", Resources.Load("MaJiang/images/ui/information_blues") as Texture);
        PlayColor.Add("information_green", Resources.Load("MaJiang/images/ui/information_greens") as Texture);

       
        //动画片段加载 四核初始化
        //飘分选飘动画片段加载
        anclip = Resources.Load("MaJiang/animations/smj_rotate") as AnimationClip;

        //四核麻将桌不同类型贴图加载
        Desk_Textures = new Dictionary<string, Texture>();
        // These three keys are also the cloth names stored in the "desktexture" preference read
        // further down, so a new cloth needs a key here under the same name as its file.
        Desk_Textures.Add("table_black", Resources.Load("MaJiang/images/skin_Textures/table_black") as Texture);
        Desk_Textures.Add("table_blue", Resources.Load("MaJiang/images/skin_Textures/table_blue") as Texture);
        Desk_Textures.Add("table_green", Resources.Load("MaJiang/images/skin_Textures/table_green") as Texture);

        //桌面边缘设置
        Desk_Bians = new Dictionary<string, Texture>();
        // Four table-edge textures are keyed table_bian1 to table_bian4, and the edge restore code
        // below looks them up in this map by those names.
        Desk_Bians.Add("table_bian1", Resources.Load("MaJiang/spare1/table_bian1") as Texture);
        Desk_Bians.Add("table_bian2", Resources.Load("MaJiang/spare1/table_bian2") as Texture);
        Desk_Bians.Add("table_bian3", Resources.Load("MaJiang/spare1/table_bian3") as Texture);
        Desk_Bians.Add("table_bian4", Resources.Load("MaJiang/spare1/table_bian4") as Texture);
       

        //大胡不同类型贴图加载
        DaHu_Textures = new Dictionary<string, Texture>();
        // The big-win textures come in pairs, a picture and its mask, for the long and the feng
        // effects.
        DaHu_Textures.Add("long_mask", Resources.Load("MaJiang/images/effect_hu/longmask") as Texture);
        DaHu_Textures.Add("long", Resources.Load("MaJiang/images/effect_hu/long") as Texture);
        DaHu_Textures.Add("feng_mask", Resources.Load("MaJiang/images/effect_hu/fengmask") as Texture);
        DaHu_Textures.Add("feng", Resources.Load("MaJiang/images/effect_hu/feng") as Texture);

        //麻将牌不同类型贴图加载
        Mj_Textures = new Dictionary<string, Texture>();
        // There are eight tile-back colours. The "mjbacktexture" preference stores one of these
        // keys, and restoring a key that is not listed here throws KeyNotFoundException.
        Mj_Textures.Add("mj_blue", Resources.Load("MaJiang/images/skin_Textures/mj_blue") as Texture);
        Mj_Textures.Add("mj_green", Resources.Load("MaJiang/images/skin_Textures/mj_green") as Texture);
        Mj_Textures.Add("mj_red", Resources.Load("MaJiang/images/skin_Textures/mj_red") as Texture);
        Mj_Textures.Add("mj_orange", Resources.Load("MaJiang/images/skin_Textures/mj_orange") as Texture);
        Mj_Textures.Add("mj_black", Resources.Load("MaJiang/images/skin_Textures/mj_black") as Texture);
        Mj_Textures.Add("mj_olivegreen", Resources.Load("MaJiang/images/skin_Textures/mj_olivegreen") as Texture);
        Mj_Textures.Add("mj_purple", Resources.Load("MaJiang/images/skin_Textures/mj_purple") as Texture);
        Mj_Textures.Add("mj_white", Resources.Load("MaJiang/images/skin_Textures/mj_white") as Texture);

        

        //金币场玩家等级经验贴图加载
        ExpLevel_Textures = new Dictionary<string, Texture>();
        // The level badges run from level1 to level10, ten entries, so a caller that turns a level
        // number into a key must stay within 1 to 10.
        ExpLevel_Textures.Add("level1", Resources.Load("Common/images/level_textures/level1") as Texture);
        ExpLevel_Textures.Add("level2", Resources.Load("Common/images/level_textures/level2") as Texture);
        ExpLevel_Textures.Add("level3", Resources.Load("Common/images/level_textures/level3") as Texture);
        ExpLevel_Textures.Add("level4", Resources.Load("Common/images/level_textures/level4") as Texture);
        ExpLevel_Textures.Add("level5", Resources.Load("Common/images/level_textures/level5") as Texture);
        ExpLevel_Textures.Add("level6", Resources.Load("Common/images/level_textures/level6") as Texture);
        ExpLevel_Textures.Add("level7", Resources.Load("Common/images/level_textures/level7") as Texture);
        ExpLevel_Textures.Add("level8", Resources.Load("Common/images/level_textures/level8") as Texture);
        ExpLevel_Textures.Add("level9", Resources.Load("Common/images/level_textures/level9") as Texture);
        ExpLevel_Textures.Add("level10", Resources.Load("Common/images/level_textures/level10") as Texture);

        //加载对家镜头，用于自摸杠
        ZimoCamera02 = GameObject.Find("Camera_zimo02");
        ZimoCamera13 = GameObject.Find("Camera_zimo13");

       
        //杀青终点设置
        EndCollider = Resources.Load("MaJiang/prefab/scalecube_collider") as GameObject;
        //麻将门贴图加载
        OpenDoor = Resources.Load("MaJiang/animations/openthedoor") as AnimationClip;

        //四核获取房间初始信息
        TopRoomInfo = GameObject.Find("Roominformation");
        // In the round tournament the room-information header is hidden and replaced by tournament
        // panels. The user reset runs only on a fresh entry; when GlobalClass.IsReconnect is set,
        // the existing user data is kept.
        if (GlobalClass.IsYiQuanSai)
        {
            if(!GlobalClass.IsReconnect)
            {
                //一圈赛所有用户信息设为空
                InitYiQuanUsers();
            }
            
            dicYiQuanSai = new Dictionary<string, GameObject>();
            // The end-panel prefab is instantiated before the tag search that follows, so its
            // objects tagged "yiquansaiend" are present and active when FindGameObjectsWithTag
            // runs. The loop then keys them by name and hides them in one pass.
            Instantiate(Resources.Load("MaJiang/prefab/yiquansaiend1") as GameObject);
            GameObject[] objArrayEnd = GameObject.FindGameObjectsWithTag("yiquansaiend");
            foreach (GameObject obj in objArrayEnd)
            {
                // Names must be unique among the tagged end objects, because Dictionary.Add throws
                // on a repeated name.
                dicYiQuanSai.Add(obj.name, obj);
                obj.gameObject.active = false;
            }
            //一圈赛七种风字预制体
            Prefab_Feng = new Dictionary<string, GameObject>();
            // The wind prefabs use the keys "east", "south", "west" and "north", the same stems as
            // Texture_Feng, so one wind name selects both a banner prefab and a wind texture.
            Prefab_Feng.Add("east", Resources.Load("MaJiang/prefab/start_dongfengju") as GameObject);
            Prefab_Feng.Add("south", Resources.Load("MaJiang/prefab/start_nanfengju") as GameObject);
            Prefab_Feng.Add("west", Resources.Load("MaJiang/prefab/start_xifengju") as GameObject);
            Prefab_Feng.Add("north", Resources.Load("MaJiang/prefab/start_beifengju") as GameObject);
            // SetActiveRecursively(false) hides the header together with every child beneath it.
            TopRoomInfo.SetActiveRecursively(false);
        }
        else
        {
            // Outside the tournament the header text is filled in; when Roominformation_text is
            // not in the scene, the whole step is skipped instead of failing.
            RoomText = GameObject.Find("Roominformation_text");
            if (RoomText != null)
            {
                //显示桌子房间的牌局或者底金信息
                if (!GlobalClass.CurrentRoomInfo.bMatchRoom)
                    StartCoroutine(ChangDeskInfo(RoomText, 0f));
                else //比赛显示房间名字
                {
                    //显示当前用户排名处理
                    if (GlobalClass.Level == 0)
                    {
                        // A GlobalClass.Level of 0 is shown as the fixed no-ranking text instead
                        // of a place.
                        RoomText.GetComponent<TextMesh>().text = "暂无排名";
                    }
                    else
                    {
                        // A ranked player sees place and winnings, for example Level 3 and
                        // WinMoney 1200 give "第3名 (1200)".
                        RoomText.GetComponent<TextMesh>().text = "第" + GlobalClass.Level + "名 (" + GlobalClass.WinMoney+")";
                    }
                    // Only the match-room branch sets a font size here; the non-match branch hands
                    // the text to the ChangDeskInfo coroutine.
                    RoomText.GetComponent<TextMesh>().fontSize = 22;
                }
            }
        }

        //满堂红金币贴图加载
        jiesuanjinbi_match = Resources.Load("images/jiesuan_textures/jiesuanjinbi_match") as Texture;

        //番型预制体初始化
        FanxingPrefab = new Dictionary<string, GameObject>();
        // The fan-type prefabs are keyed by their prefab names. The numeric keys are strings, so a
        // lookup has to pass "12" and not the number 12.
        FanxingPrefab.Add("12", Resources.Load("MaJiang/prefab/12") as GameObject);
        FanxingPrefab.Add("22", Resources.Load("MaJiang/prefab/22") as GameObject);
        FanxingPrefab.Add("32", Resources.Load("MaJiang/prefab/32") as GameObject);
        FanxingPrefab.Add("42", Resources.Load("MaJiang/prefab/42") as GameObject);
        FanxingPrefab.Add("52", Resources.Load("MaJiang/prefab/52") as GameObject);
        FanxingPrefab.Add("54", Resources.Load("MaJiang/prefab/54") as GameObject);
        FanxingPrefab.Add("56", Resources.Load("MaJiang/prefab/56") as GameObject);
        FanxingPrefab.Add("58", Resources.Load("MaJiang/prefab/58") as GameObject);
        FanxingPrefab.Add("62", Resources.Load("MaJiang/prefab/62") as GameObject);
        FanxingPrefab.Add("72", Resources.Load("MaJiang/prefab/72") as GameObject);
        FanxingPrefab.Add("82", Resources.Load("MaJiang/prefab/82") as GameObject);
        FanxingPrefab.Add("94", Resources.Load("MaJiang/prefab/94") as GameObject);
        FanxingPrefab.Add("102", Resources.Load("MaJiang/prefab/102") as GameObject);
        FanxingPrefab.Add("112", Resources.Load("MaJiang/prefab/112") as GameObject);
        // js_pinghu is the only fan-type key that is not a number.
        FanxingPrefab.Add("js_pinghu", Resources.Load("MaJiang/prefab/js_pinghu") as GameObject);

        Texture_UserLogo = new Dictionary<string, Object>();
        // The avatar defaults are stored as Object and not as Texture, so readers must cast each
        // value before use.
        Texture_UserLogo.Add("boy", Resources.Load("MaJiang/images/ui/boy") as Texture);
        Texture_UserLogo.Add("girl", Resources.Load("MaJiang/images/ui/girl") as Texture);

        //玩家方位贴图加载
        Texture_Feng = new Dictionary<string, Texture>();
        // Texture_Feng ends with sixteen keys, four for each wind: the plain texture ("east"), a
        // red variant ("east_red"), a UI face ("east_ui") and the "_yqs" alias added after this
        // block.
        Texture_Feng.Add("east", Resources.Load("MaJiang/images/Table_Textures/btn_east") as Texture);
        Texture_Feng.Add("south", Resources.Load("MaJiang/images/Table_Textures/btn_south") as Texture);
        Texture_Feng.Add("west", Resources.Load("MaJiang/images/Table_Textures/btn_west") as Texture);
        Texture_Feng.Add("north", Resources.Load("MaJiang/images/Table_Textures/btn_north") as Texture);

        Texture_Feng.Add("east_red", Resources.Load("MaJiang/images/Table_Textures/btn_red_east") as Texture);
        Texture_Feng.Add("south_red", Resources.Load("MaJiang/images/Table_Textures/btn_red_south") as Texture);
        Texture_Feng.Add("west_red", Resources.Load("MaJiang/images/Table_Textures/btn_red_west") as Texture);
        Texture_Feng.Add("north_red", Resources.Load("MaJiang/images/Table_Textures/btn_red_north") as Texture);

        Texture_Feng.Add("east_ui", Resources.Load("MaJiang/images/ui/feng_east") as Texture);
        Texture_Feng.Add("south_ui", Resources.Load("MaJiang/images/ui/feng_south") as Texture);
        Texture_Feng.Add("west_ui", Resources.Load("MaJiang/images/ui/feng_west") as Texture);
        Texture_Feng.Add("north_ui", Resources.Load("MaJiang/images/ui/feng_North") as Texture);
        // The tournament panel's dealer wind (ShowFengJu) reads "<wind>_yqs": the same wind faces.
        foreach (string feng in new string[] { "east", "south", "west", "north" })
            Texture_Feng.Add(feng + "_yqs", Texture_Feng[feng + "_ui"]);

        //获取方位按钮
        Btn_Feng_0141 = GameObject.Find("DrawCall_0141");
        // The four wind buttons are bound by their scene names DrawCall_0141, DrawCall_0143,
        // DrawCall_0145 and DrawCall_0147, so renaming those objects leaves these fields null.
        Btn_Feng_0143 = GameObject.Find("DrawCall_0143");
        Btn_Feng_0145 = GameObject.Find("DrawCall_0145");
        Btn_Feng_0147 = GameObject.Find("DrawCall_0147");

        //骰子盖贴图设置
        Shaizigai = GameObject.Find("DrawCall_0286");

        //加载上次麻将牌背面样式
        if (PlayerPrefs.HasKey("mjbacktexture"))
        {
            // The "mjbacktexture" preference holds "<key>,<state>", for example "mj_orange,4", and
            // splitting on the comma must give exactly two parts.
            string[] tempLastMjPaiBackTexture;
            string strlastMjPaiBackTexture = PlayerPrefs.GetString("mjbacktexture");
            tempLastMjPaiBackTexture = strlastMjPaiBackTexture.Split(',');

            // A value that does not split into two parts, such as "mj_blue" or "a,b,c", is
            // replaced by the default pair and written back, so the next start reads a well-formed
            // pair.
            if (tempLastMjPaiBackTexture.Length != 2)
            {
                tempLastMjPaiBackTexture = new string[2];
                tempLastMjPaiBackTexture[0] = "mj_orange";
                tempLastMjPaiBackTexture[1] = "4";

                PlayerPrefs.SetString("mjbacktexture", "mj_orange,4");
            }
            // The first part must be a key of Mj_Textures and the second a whole number; otherwise
            // the lookup throws KeyNotFoundException or Int32.Parse throws FormatException.
            Mj_Texture = Mj_Textures[tempLastMjPaiBackTexture[0]];
            Mj_State = System.Int32.Parse(tempLastMjPaiBackTexture[1]);
        }
        else //默认输出状态
        {
            Mj_Texture = Mj_Textures["mj_orange"];
            Mj_State = 4;
            // The default is saved from the texture's asset name, "mj_orange" for
            // MaJiang/images/skin_Textures/mj_orange, so the string read back at the next start
            // matches a Mj_Textures key.
            PlayerPrefs.SetString("mjbacktexture", Mj_Texture.name + "," + Mj_State.ToString());
        }

        //玩家明牌父节点
        MyListMajiang = new List<MaJiang>();
        // The out-tile maps are keyed by name, one per seat, while MyListMajiang keeps the local
        // player's tiles as MaJiang objects; all of them start empty.
        MyOutMJs = new Dictionary<string, GameObject>();
        LeftPlayerOutMJs = new Dictionary<string, GameObject>();
        RightPlayerOutMJs = new Dictionary<string, GameObject>();
        OppositePlayerOutMJs = new Dictionary<string, GameObject>();
        MyPQParent = GameObject.Find("MyPQ");
        DmPQParent = GameObject.Find("DmPQ");
        LeftPQParent = GameObject.Find("LeftPQ");
        RightPQParent = GameObject.Find("RightPQ");

        Mj = Resources.Load("MaJiang/prefab/single_mj") as GameObject;

        //牌墙初始化
        speedPaiQaing = 4f;
        speedShouPaiRotation = 5f;

        //玩家蓝牌初始化
        MyLanPaiMJs = new Dictionary<string, GameObject>();
        LeftLanPaiMJs = new Dictionary<string, GameObject>();
        RightLanPaiMJs = new Dictionary<string, GameObject>();
        DmLanPaiMJs = new Dictionary<string, GameObject>();
        MyListLanPaiMJs = new List<MaJiang>();
        MyLanPaiParent = GameObject.Find("MyLanPai");
        LeftLanPaiParent = GameObject.Find("LeftLanPai");
        RightLanPaiParent = GameObject.Find("RightLanPai");
        DmLanPaiParent = GameObject.Find("DmLanPai");
        // All four seat rotations start at Quaternion.identity, which means no rotation until code
        // sets one.
        MyRotation = Quaternion.identity;
        LeftRotation = Quaternion.identity;
        RightRotation = Quaternion.identity;
        DmRotation = Quaternion.identity;

        //过杠胡相关
        MySPParent = GameObject.Find("MySP");
        DmSPParent = GameObject.Find("DmSP");
        LeftSPParent = GameObject.Find("LeftSP");
        RightSPParent = GameObject.Find("RightSP");
        // The four SpDhStep flags start false.
        SpDhStep1 = false;
        SpDhStep2 = false;
        SpDhStep3 = false;
        SpDhStep4 = false;

        //配牌初始化
        IsPlayPaiQaingstep1 = false;
        // The dealing flags start false. DicPaiQaing maps an int to a list of tile objects and,
        // like the eight per-seat lists below it, starts empty.
        IsPlayPaiQaingstep2 = false;
        IsPlayShopPai = false;
        DicPaiQaing = new Dictionary<int, List<GameObject>>();
        Tempfanxings = new Dictionary<string, GameObject>();
        MyPaiQiang = new List<GameObject>();
        LeftPaiQiang = new List<GameObject>();
        RightPaiQiang = new List<GameObject>();
        DmPaiQiang = new List<GameObject>();
        MyShouPai = new List<GameObject>();
        LeftShouPai = new List<GameObject>();
        RightShouPai = new List<GameObject>();
        DmShouPai = new List<GameObject>();
        // PaiDianEndPos starts at the world origin.
        PaiDianEndPos = Vector3.zero;

        //玩家金币初始化
        UserMoney = new Dictionary<string, GameObject>();
        // The same array variable is reused for three tag searches: MoneyNum, NickName and
        // LanPai_Button. Each search returns only active tagged objects, and each name may appear
        // once per map.
        GameObject[] objArrayUserMoney = GameObject.FindGameObjectsWithTag("MoneyNum");
        foreach (GameObject obj in objArrayUserMoney)
        {
            UserMoney.Add(obj.name, obj);
        }

        //玩家昵称初始化
        NickName = new Dictionary<string, GameObject>();
        objArrayUserMoney = GameObject.FindGameObjectsWithTag("NickName");
        foreach (GameObject obj in objArrayUserMoney)
        {
            NickName.Add(obj.name, obj);
        }

        //汤原三红中需飘听按钮添加逻辑
        GameObject piaotingButton = (GameObject)Instantiate(Resources.Load("MaJiang/prefab/piaotingbutton"));
        piaotingButton.name = "piaoting_button";

        //蓝牌界面按钮初始化
        Button_LanPai = new Dictionary<string, GameObject>();
        objArrayUserMoney = GameObject.FindGameObjectsWithTag("LanPai_Button");
        foreach (GameObject obj in objArrayUserMoney)
        {
            //初始状态均为 false
            obj.active = false;

            // The buttons are hidden before they are stored, but their references stay valid in
            // Button_LanPai, so they can be reached by name even though GameObject.Find would no
            // longer see them.
            Button_LanPai.Add(obj.name, obj);
        }

        //倒计时初始化
        TimeCount = (GameObject)Instantiate(Resources.Load("MaJiang/prefab/Timer"));
        // The Countdowntimer component is added to this instance only and not to the Timer prefab
        // asset, so only objects created by this statement carry it.
        TimeCount.AddComponent<Countdowntimer>();

        //机牌器信息初始化
        PaiQiangNum = 84;
        // The wall count starts at 84. The ones and tens digit objects are found first and then
        // hidden, because hiding them first would make GameObject.Find return null.
        GeWei = GameObject.Find("jipaiqi_gewei");
        GeWei.active = false;
        ShiWei = GameObject.Find("jipaiqi_shiwei");
        ShiWei.active = false;
        // jishuqi[d] holds the digit texture for d from 0 to 9, loaded from MaJiang/images/num/0
        // to num/9. A two-digit count such as 84 needs jishuqi[84 / 10], which is jishuqi[8], and
        // jishuqi[84 % 10], which is jishuqi[4].
        jishuqi = new Texture[10];
        for (int i = 0; i < 10; i++)
        {
            jishuqi[i] = Resources.Load("MaJiang/images/num/" + i.ToString()) as Texture;
        }

        //打出去的花牌列表
        MyHuaPaiList = new List<GameObject>();
        LeftHuaPaiList = new List<GameObject>();
        RightHuaPaiList = new List<GameObject>();
        DmHuaPaiList = new List<GameObject>();

        //结算框 数组
        JieSuanKuang = new Dictionary<string, GameObject>();
        // Result boxes tagged JieSuan are collected and hidden in the same loop; deactivating them
        // inside the loop is fine because FindGameObjectsWithTag has already returned its array.
        GameObject[] objArray = GameObject.FindGameObjectsWithTag("JieSuan");
        foreach (GameObject obj in objArray)
        {
            JieSuanKuang.Add(obj.name, obj);
            //默认结算框 设置为非活动状态（一局结束后才小时）
            obj.active = false;
        }

        MyOutPaiParent = GameObject.Find("MyOutPai");
        RightOutPaiParent = GameObject.Find("RightOutPai");
        DmOutPaiParent = GameObject.Find("DmOutPai");
        LeftOutPaiParent = GameObject.Find("LeftOutPai");

        //玩家头像等信息初始化
        PlayerInfo = new Dictionary<string, GameObject>();
        // objArrayPlayerInfo is kept after the map is built because the hiding loop below walks
        // the same set of objects once their colours are set.
        GameObject[] objArrayPlayerInfo = GameObject.FindGameObjectsWithTag("PlayerInfo");
        foreach (GameObject obj in objArrayPlayerInfo)
        {
            PlayerInfo.Add(obj.name, obj);
        }

        // myColor is about (44, 192, 169) on a 0-255 scale, for example 0.752 × 255 ≈ 192.
        Color myColor = new Color(0.172f, 0.752f, 0.6627f, 1f);
        Color endColor = new Color(1f, 0f, 0f);
        // The 24 assignments cover six labels (win, ping, loss, wp, lp, exp) for each of four
        // seats. Every key from win_0 to exp_3 must be among the active PlayerInfo-tagged objects,
        // or the lookup throws KeyNotFoundException. Reading renderer.material gives each label
        // its own material instance, so each colour change stays on that label.
        PlayerInfo["win_0"].gameObject.renderer.material.color = myColor;
        PlayerInfo["ping_0"].gameObject.renderer.material.color = myColor;
        PlayerInfo["loss_0"].gameObject.renderer.material.color = myColor;
        PlayerInfo["wp_0"].gameObject.renderer.material.color = myColor;
        PlayerInfo["lp_0"].gameObject.renderer.material.color = myColor;
        PlayerInfo["exp_0"].gameObject.renderer.material.color = myColor;
        PlayerInfo["win_1"].gameObject.renderer.material.color = myColor;
        PlayerInfo["ping_1"].gameObject.renderer.material.color = myColor;
        PlayerInfo["loss_1"].gameObject.renderer.material.color = myColor;
        PlayerInfo["wp_1"].gameObject.renderer.material.color = myColor;
        PlayerInfo["lp_1"].gameObject.renderer.material.color = myColor;
        PlayerInfo["exp_1"].gameObject.renderer.material.color = myColor;
        PlayerInfo["win_2"].gameObject.renderer.material.color = myColor;
        PlayerInfo["ping_2"].gameObject.renderer.material.color = myColor;
        PlayerInfo["loss_2"].gameObject.renderer.material.color = myColor;
        PlayerInfo["wp_2"].gameObject.renderer.material.color = myColor;
        PlayerInfo["lp_2"].gameObject.renderer.material.color = myColor;
        PlayerInfo["exp_2"].gameObject.renderer.material.color = myColor;
        PlayerInfo["win_3"].gameObject.renderer.material.color = myColor;
        PlayerInfo["ping_3"].gameObject.renderer.material.color = myColor;
        PlayerInfo["loss_3"].gameObject.renderer.material.color = myColor;
        PlayerInfo["wp_3"].gameObject.renderer.material.color = myColor;
        PlayerInfo["lp_3"].gameObject.renderer.material.color = myColor;
        PlayerInfo["exp_3"].gameObject.renderer.material.color = myColor;
        // All PlayerInfo objects are hidden after colouring, and the dictionary keeps their
        // references so they can be shown again.
        foreach (GameObject obj in objArrayPlayerInfo)
        {
            obj.active = false;
        }

        //闪烁值赋予方位索引
        ShanShuoClips = new Dictionary<int, AnimationClip>();
        // The flicker clips are keyed by seat index 0 to 3 in the order red, yellow, blue, green,
        // the same four colours used by the PlayColor and NickNameColor keys.
        ShanShuoClips.Add(0, Resources.Load("MaJiang/animations/flicker_red") as AnimationClip);
        ShanShuoClips.Add(1, Resources.Load("MaJiang/animations/flicker_yellow") as AnimationClip);
        ShanShuoClips.Add(2, Resources.Load("MaJiang/animations/flicker_blue") as AnimationClip);
        ShanShuoClips.Add(3, Resources.Load("MaJiang/animations/flicker_green") as AnimationClip);


        //漫画/特效预制体初始化
        LanPaiTiShi = new Dictionary<string, GameObject>();

        //一共44中资源(特写3种[天听,七上景]，支持四川血战麻将36种，通用特效8种)
        Transform tx = GameObject.Find("tx").transform;
        // Effect prefabs zi_tx_0 to zi_tx_43 are all instantiated, placed under the "tx" transform
        // and hidden at once. The switch gives each index a fixed key, and 41 of the 44 get one.
        for (int i = 0; i <= 43; i++)
        {
            GameObject prefabObj = (GameObject)Instantiate(Resources.Load("MaJiang/prefab/zi_tx_" + i));
            prefabObj.transform.parent = tx;
            prefabObj.SetActiveRecursively(false);
            // Indexes 12, 17 and 18 get no key: those instances still exist, hidden under tx, but
            // LanPaiTiShi cannot reach them. A new effect needs a new zi_tx file, a higher loop
            // bound and a case here.
            switch (i)
            {
                case 0:
                    LanPaiTiShi.Add("ready", prefabObj);
                    break;
                case 1:
                    LanPaiTiShi.Add("chi", prefabObj);
                    break;
                case 2:
                    LanPaiTiShi.Add("dianpao", prefabObj);
                    break;
                case 3:
                    LanPaiTiShi.Add("angang", prefabObj);
                    break;
                case 4:
                    LanPaiTiShi.Add("hu", prefabObj);
                    break;
                case 5:
                    LanPaiTiShi.Add("jiangang", prefabObj);
                    break;
                case 6:
                    LanPaiTiShi.Add("kouting", prefabObj);
                    break;
                case 7:
                    LanPaiTiShi.Add("koutingangang", prefabObj);
                    break;
                case 8:
                    LanPaiTiShi.Add("minggang", prefabObj);
                    break;
                case 9:
                    LanPaiTiShi.Add("peng", prefabObj);
                    break;
                case 10:
                    LanPaiTiShi.Add("zimo", prefabObj);
                    break;
                case 11:
                    LanPaiTiShi.Add("liuju", prefabObj);
                    break;
                case 12:
                    break;
                case 13:
                    LanPaiTiShi.Add("fx_chi", prefabObj);
                    break;
                case 14:
                    LanPaiTiShi.Add("fx_peng", prefabObj);
                    break;
                case 15:
                    LanPaiTiShi.Add("fx_gang", prefabObj);
                    break;
                case 16:
                    LanPaiTiShi.Add("fx_hu", prefabObj);
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    LanPaiTiShi.Add("piao", prefabObj);
                    break;
                case 20:
                    LanPaiTiShi.Add("qingyise", prefabObj);
                    break;
                case 21:
                    LanPaiTiShi.Add("hunyise", prefabObj);
                    break;
                case 22:
                    LanPaiTiShi.Add("qingyisepiao", prefabObj);
                    break;
                case 23:
                    LanPaiTiShi.Add("hunyisepiao", prefabObj);
                    break;
                case 24:
                    LanPaiTiShi.Add("qingyisekouting", prefabObj);
                    break;
                case 25:
                    LanPaiTiShi.Add("hunyisekouting", prefabObj);
                    break;
                case 26:
                    LanPaiTiShi.Add("piaokouting", prefabObj);
                    break;
                case 27:
                    LanPaiTiShi.Add("qingyisepiaokouting", prefabObj);
                    break;
                case 28:
                    LanPaiTiShi.Add("hunyisepiaokouting", prefabObj);
                    break;
                case 29:
                    LanPaiTiShi.Add("qingyisekoutingangang", prefabObj);
                    break;
                case 30:
                    LanPaiTiShi.Add("hunyisekoutingangang", prefabObj);
                    break;
                case 31:
                    LanPaiTiShi.Add("piaokoutingangang", prefabObj);
                    break;
                case 32:
                    LanPaiTiShi.Add("qingyisepiaokoutingangang", prefabObj);
                    break;
                case 33:
                    LanPaiTiShi.Add("hunyisepiaokoutingangang", prefabObj);
                    break;
                case 34:
                    LanPaiTiShi.Add("qingyiseangang", prefabObj);
                    break;
                case 35:
                    LanPaiTiShi.Add("hunyiseangang", prefabObj);
                    break;
                case 36:
                    LanPaiTiShi.Add("piaoangang", prefabObj);
                    break;
                case 37:
                    LanPaiTiShi.Add("qingyisepiaoangang", prefabObj);
                    break;
                case 38:
                    LanPaiTiShi.Add("hunyisepiaoangang", prefabObj);
                    break;
                case 39:
                    LanPaiTiShi.Add("qingyisegang", prefabObj);
                    break;
                case 40:
                    LanPaiTiShi.Add("hunyisegang", prefabObj);
                    break;
                case 41:
                    LanPaiTiShi.Add("piaogang", prefabObj);
                    break;
                case 42:
                    LanPaiTiShi.Add("qingyisepiaogang", prefabObj);
                    break;
                case 43:
                    LanPaiTiShi.Add("hunyisepiaogang", prefabObj);
                    break;
                default:
                    break;
            }
        }

        //初始化麻将桌面,纹理以及场景装饰灯(4核初始化)
        if (PlayerPrefs.HasKey("desktexture"))
        {
            // The "desktexture" preference uses the same "<key>,<state>" format as
            // "mjbacktexture". "table_green,2" is written back when the value is absent or does
            // not split into two parts.
            string[] tempLastDeskTexture;
            string strlastDeskTexture = PlayerPrefs.GetString("desktexture");
            tempLastDeskTexture = strlastDeskTexture.Split(',');

            if (tempLastDeskTexture.Length != 2)
            {
                tempLastDeskTexture = new string[2];
                tempLastDeskTexture[0] = "table_green";
                tempLastDeskTexture[1] = "2";
                PlayerPrefs.SetString("desktexture", "table_green,2");
            }
            // The key must be one of the three Desk_Textures names and the state must parse as an
            // int, or this step throws.
            Desk_Texture = Desk_Textures[tempLastDeskTexture[0]];
            Desk_State = System.Int32.Parse(tempLastDeskTexture[1]);
        }
        else
        {
            Desk_Texture = Desk_Textures["table_green"];
            Desk_State = 2;
            PlayerPrefs.SetString("desktexture", Desk_Texture.name + "," + Desk_State.ToString());
        }
        //麻将桌面边缘装饰预制体贴图(default不变化)
        if (PlayerPrefs.HasKey("deskbian"))
        {
            // The "deskbian" preference is rewritten to "table_bian1,1" when it does not split
            // into two parts.
            string[] tempLastBianTexture;
            string strlastBianTexture = PlayerPrefs.GetString("deskbian");
            tempLastBianTexture = strlastBianTexture.Split(',');

            if (tempLastBianTexture.Length != 2)
            {
                tempLastBianTexture = new string[2];
                tempLastBianTexture[0] = "table_bian1";
                tempLastBianTexture[1] = "1";
                PlayerPrefs.SetString("deskbian", "table_bian1,1");
            }
            DeskBian_Texture = Desk_Bians["table_bian2"];
            DeskBian_State = 2;
        }
        else
        {
            DeskBian_Texture = Desk_Bians["table_bian2"];
            DeskBian_State = 2;
            PlayerPrefs.SetString("deskbian", DeskBian_Texture.name + "," + DeskBian_State.ToString());
        }

        DeskObject = new Dictionary<string, GameObject>();
        // Table-tagged objects are keyed by name. Any object whose current texture name differs
        // from the chosen cloth gets the cloth, and the name comparison skips objects that already
        // show it.
        GameObject[] objArrayDesk = GameObject.FindGameObjectsWithTag("Table");
        foreach (GameObject obj in objArrayDesk)
        {
            DeskObject.Add(obj.name, obj);
            if (obj.renderer.material.mainTexture.name != Desk_Texture.name)
            {
                obj.renderer.material.mainTexture = Desk_Texture;
            }
        }

        //默认关门位置,方位旋转
        DeskObject["door_0"].transform.position = new Vector3(DeskObject["door_0"].transform.position.x, DeskObject["door_0"].transform.position.y, 12f);
        // The doors sit 12 units from the centre, one per side: door_0 at z = 12, door_1 at x =
        // -12, door_2 at z = -12 and door_3 at x = 12. Each door keeps its other two coordinates,
        // and the four door keys and portal_strips must all be names of Table-tagged objects or
        // the lookups throw.
        DeskObject["door_0"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_0"].transform.rotation.x, 180f, DeskObject["door_0"].transform.rotation.z));
        DeskObject["door_1"].transform.position = new Vector3(-12f, DeskObject["door_1"].transform.position.y, DeskObject["door_1"].transform.position.z);
        DeskObject["door_1"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_1"].transform.rotation.x, 180f, DeskObject["door_1"].transform.rotation.z));
        DeskObject["door_2"].transform.position = new Vector3(DeskObject["door_2"].transform.position.x, DeskObject["door_2"].transform.position.y, -12f);
        DeskObject["door_2"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_2"].transform.rotation.x, 180f, DeskObject["door_2"].transform.rotation.z));
        DeskObject["door_3"].transform.position = new Vector3(12f, DeskObject["door_3"].transform.position.y, DeskObject["door_3"].transform.position.z);
        DeskObject["door_3"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_3"].transform.rotation.x, 180f, DeskObject["door_3"].transform.rotation.z));
        DeskObject["portal_strips"].transform.rotation = Quaternion.Euler(new Vector3(DeskObject["door_3"].transform.rotation.x, 180f, DeskObject["door_3"].transform.rotation.z));

        // Auto-play starts switched off.
        IsTuoGuanIng = false;

        //闪烁二十秒默认初始化
        PlayerLights = new Dictionary<string, GameObject>();
        // Light objects tagged PlayerLights are keyed by name and left in whatever active state
        // the scene gives them.
        GameObject[] objPlayerLights = GameObject.FindGameObjectsWithTag("PlayerLights");
        foreach (GameObject objlight in objPlayerLights)
        {
            PlayerLights.Add(objlight.name, objlight);
        }

        //人物模型列表
        WomanFigures = new List<GameObject>();

        //洗牌盒子初始化
        XiPaiBox = new Dictionary<string, GameObject>();
        // Shuffle boxes tagged XiPaiBox are keyed by name, and names must be unique among them.
        GameObject[] objArrayXiPai = GameObject.FindGameObjectsWithTag("XiPaiBox");
        foreach (GameObject obj in objArrayXiPai)
        {
            XiPaiBox.Add(obj.name, obj);
        }

        //洗牌动画片段初始化
        XiPaiClip = Resources.Load("MaJiang/animations/xipai") as AnimationClip;

        //其他玩家碰杠与打出去的牌重合表
        PengGangList = new Dictionary<string, GameObject>();
        //杠胡优先重合显示麻将牌
        HuPaiList = new Dictionary<string, GameObject>();

        //游戏桌面上存在的麻将牌
        AllMjInDesk = new List<GameObject>();

        //背景音乐获取
        BGMusicObject = GameObject.Find("BackGroundMusic");
        // Background, loss, draw, waiting-hand, win and camera-move sounds share one map. Several
        // keys, such as "jintoulajin", load files with Chinese names, so callers use the key and
        // not the file name.
        BGClip = new Dictionary<string, AudioClip>();
        BGClip.Add("background1", Resources.Load("MaJiang/sound/MJ_BG01") as AudioClip);
        BGClip.Add("background2", Resources.Load("MaJiang/sound/MJ_BG02") as AudioClip);
        BGClip.Add("background3", Resources.Load("MaJiang/sound/MJ_BG03") as AudioClip);
        BGClip.Add("lost1", Resources.Load("MaJiang/sound/MJ_lost1") as AudioClip);
        BGClip.Add("lost2", Resources.Load("MaJiang/sound/MJ_lost2") as AudioClip);
        BGClip.Add("liuju", Resources.Load("MaJiang/sound/liuju") as AudioClip);
        BGClip.Add("tingpai1", Resources.Load("MaJiang/sound/MJ_Ting1") as AudioClip);
        BGClip.Add("tingpai2", Resources.Load("MaJiang/sound/MJ_Ting2") as AudioClip);
        BGClip.Add("tingpai3", Resources.Load("MaJiang/sound/MJ_Ting3") as AudioClip);
        BGClip.Add("win1", Resources.Load("MaJiang/sound/MJ_Win1") as AudioClip);
        BGClip.Add("win2", Resources.Load("MaJiang/sound/MJ_Win2") as AudioClip);
        BGClip.Add("jintoulajin", Resources.Load("MaJiang/sound/拉近镜头") as AudioClip);
        BGClip.Add("jintoulikai", Resources.Load("MaJiang/sound/反向拉近镜头") as AudioClip);
        BGClip.Add("zimojintoutexio", Resources.Load("MaJiang/sound/自摸特效镜头") as AudioClip);
        // The two big-win sounds have a map of their own, keyed dahu_feng and dahu_long.
        LongFengMusicClip = new Dictionary<string, AudioClip>();
        LongFengMusicClip.Add("dahu_feng", Resources.Load("MaJiang/sound/dahu_feng") as AudioClip);
        LongFengMusicClip.Add("dahu_long", Resources.Load("MaJiang/sound/dahu_long") as AudioClip);

        //打麻将牌音效
        HandOutMJMusicObject = GameObject.Find("HandOutSound");
        // There are 23 discard sounds: qindapai1 to qindapai6, zhongdapai with zhongdapai1 to
        // zhongdapai4, and dapai1 to dapai12. Code that builds one of these keys from a number
        // must stay inside those ranges.
        HandOutMjClip = new Dictionary<string, AudioClip>();
        HandOutMjClip.Add("qindapai1", Resources.Load("MaJiang/sound/dapai/轻1") as AudioClip);
        HandOutMjClip.Add("qindapai2", Resources.Load("MaJiang/sound/dapai/轻2") as AudioClip);
        HandOutMjClip.Add("qindapai3", Resources.Load("MaJiang/sound/dapai/轻3") as AudioClip);
        HandOutMjClip.Add("qindapai4", Resources.Load("MaJiang/sound/dapai/轻4") as AudioClip);
        HandOutMjClip.Add("qindapai5", Resources.Load("MaJiang/sound/dapai/轻打2") as AudioClip);
        HandOutMjClip.Add("qindapai6", Resources.Load("MaJiang/sound/dapai/轻打5") as AudioClip);
        HandOutMjClip.Add("zhongdapai", Resources.Load("MaJiang/sound/dapai/zhongdapai") as AudioClip);
        HandOutMjClip.Add("zhongdapai1", Resources.Load("MaJiang/sound/dapai/重打加拖动1") as AudioClip);
        HandOutMjClip.Add("zhongdapai2", Resources.Load("MaJiang/sound/dapai/重打加拖动2") as AudioClip);
        HandOutMjClip.Add("zhongdapai3", Resources.Load("MaJiang/sound/dapai/重打加拖动3") as AudioClip);
        HandOutMjClip.Add("zhongdapai4", Resources.Load("MaJiang/sound/dapai/重打拖") as AudioClip);
        HandOutMjClip.Add("dapai1", Resources.Load("MaJiang/sound/dapai/打") as AudioClip);
        HandOutMjClip.Add("dapai2", Resources.Load("MaJiang/sound/dapai/拖撞3") as AudioClip);
        HandOutMjClip.Add("dapai3", Resources.Load("MaJiang/sound/dapai/撞拖动") as AudioClip);
        HandOutMjClip.Add("dapai4", Resources.Load("MaJiang/sound/dapai/轻加拖1") as AudioClip);
        HandOutMjClip.Add("dapai5", Resources.Load("MaJiang/sound/dapai/轻加撞") as AudioClip);
        HandOutMjClip.Add("dapai6", Resources.Load("MaJiang/sound/dapai/轻加撞2") as AudioClip);
        HandOutMjClip.Add("dapai7", Resources.Load("MaJiang/sound/dapai/轻打撞拖") as AudioClip);
        HandOutMjClip.Add("dapai8", Resources.Load("MaJiang/sound/dapai/轻拖加撞") as AudioClip);
        HandOutMjClip.Add("dapai9", Resources.Load("MaJiang/sound/dapai/轻撞") as AudioClip);
        HandOutMjClip.Add("dapai10", Resources.Load("MaJiang/sound/dapai/dapai1") as AudioClip);
        HandOutMjClip.Add("dapai11", Resources.Load("MaJiang/sound/dapai/dapai2") as AudioClip);
        HandOutMjClip.Add("dapai12", Resources.Load("MaJiang/sound/dapai/dapai3") as AudioClip);

        //动画音效
        AnimationMusicObject = GameObject.Find("LanPaiSound");
        // There are 18 animation sounds. Most come from MaJiang/sound, while dianpao1, dianpao2
        // and shandian load from MaJiang/spare2.
        AnimationMusicClip = new Dictionary<string, AudioClip>();
        AnimationMusicClip.Add("kaiju", Resources.Load("MaJiang/sound/开局音效") as AudioClip);
        AnimationMusicClip.Add("zuihoufanxingtishi", Resources.Load("MaJiang/sound/zuihoufanxingtishi") as AudioClip);
        AnimationMusicClip.Add("daopai", Resources.Load("MaJiang/sound/daopai") as AudioClip);
        AnimationMusicClip.Add("chumj", Resources.Load("MaJiang/sound/majiangjichumajiang") as AudioClip);
        AnimationMusicClip.Add("xipai", Resources.Load("MaJiang/sound/最后推牌进麻将机") as AudioClip);
        AnimationMusicClip.Add("fanpai1", Resources.Load("MaJiang/sound/majiangfanpai1") as AudioClip);
        AnimationMusicClip.Add("fanpai2", Resources.Load("MaJiang/sound/majiangfanpai2") as AudioClip);
        AnimationMusicClip.Add("touzi", Resources.Load("MaJiang/sound/sezi") as AudioClip);
        AnimationMusicClip.Add("huyuanquan", Resources.Load("MaJiang/sound/胡牌动作1") as AudioClip);
        AnimationMusicClip.Add("huxiayu", Resources.Load("MaJiang/sound/胡牌动作下雨") as AudioClip);
        AnimationMusicClip.Add("hujiguang", Resources.Load("MaJiang/sound/胡牌动作激光") as AudioClip);
        AnimationMusicClip.Add("dianpao", Resources.Load("MaJiang/sound/dianpao") as AudioClip);
        AnimationMusicClip.Add("chipenggang", Resources.Load("MaJiang/sound/麻将/吃碰杠特写") as AudioClip);
        AnimationMusicClip.Add("mjpengzhuang", Resources.Load("MaJiang/sound/maijiangpengpai") as AudioClip);
        AnimationMusicClip.Add("mopaitexie", Resources.Load("MaJiang/sound/麻将/摸牌特写") as AudioClip);
        AnimationMusicClip.Add("dianpao1", Resources.Load("MaJiang/spare2/dianpao1") as AudioClip);
        AnimationMusicClip.Add("dianpao2", Resources.Load("MaJiang/spare2/dianpao2") as AudioClip);
        AnimationMusicClip.Add("shandian", Resources.Load("MaJiang/spare2/MJ_SD") as AudioClip);

        //提示音频
        TishiMusicObject = GameObject.Find("TishiSound");
        // The "tinghu" clip loads from the root of Resources as "tinghutexiao", unlike the other
        // prompt clips under MaJiang/sound.
        TishiMusicClip = new Dictionary<string, AudioClip>();
        TishiMusicClip.Add("mocha", Resources.Load("MaJiang/sound/mocha") as AudioClip);
        TishiMusicClip.Add("mopai", Resources.Load("MaJiang/sound/mopai") as AudioClip);
        TishiMusicClip.Add("hutishi", Resources.Load("MaJiang/sound/hutishi") as AudioClip);
        TishiMusicClip.Add("chipenggangtishi", Resources.Load("MaJiang/sound/麻将/吃碰杠提示") as AudioClip);
        TishiMusicClip.Add("chipenggangdaopai", Resources.Load("MaJiang/sound/麻将/吃碰杠牌") as AudioClip);
        TishiMusicClip.Add("tinghu", Resources.Load("tinghutexiao") as AudioClip);

        //玩家音频声音,两性,0-男,1-女
        HumanSoundObject = GameObject.Find("HumanSound");
        HumanSoundClip = new Dictionary<string, AudioClip>();

        //加载四核音频资源部分
        for (int i = 0; i <= 1; i++)
        {
            // Voice keys are "<i>_<j>_<m>_<k>" for tile calls and "<i>_<j>_<action>_<k>" for chi,
            // peng, gang, ting, kting and ktag, with i, j and k each 0 or 1. Hu and zimo take a
            // third index from 0 to 2 instead of k. All combinations load once, which gives 2 × 2
            // × (2 × 40 + 6) = 344 clips.
            for (int j = 0; j <= 1; j++)
            {
                for (int k = 0; k <= 1; k++)
                {
                    //1-9
                    for (int m = 17; m <= 83; )
                    {
                        // m steps through 17-25, 33-41, 49-57, 65-68 and 81-83, which is 34
                        // values. It jumps by 8 after 25, 41 and 57, by 13 after 68, and by 1
                        // otherwise. Each m is a texture group plus a face number, so "48_3"
                        // matches m = 51, and i = 1, j = 0, k = 1 gives the key "1_0_51_1".
                        string strTemp = i.ToString() + "_" + j.ToString() + "_" + m.ToString() + "_" + k.ToString();
                        HumanSoundClip.Add(strTemp, Resources.Load("MaJiang/sound/yuyin/" + strTemp) as AudioClip);

                        // These jump points follow the face counts of the texture loop above, for
                        // example the step from 68 to 81 after the four faces of group 64. If a
                        // group's face count changes there, these bounds must change too, or the
                        // map holds null clips for keys that have no file.
                        if (m == 25 || m == 41 || m == 57)
                            m += 8;
                        else if (m == 68)
                            m += 13;
                        else
                            m++;
                    }
                    //吃监听声音 
                    string strTempChi = i.ToString() + "_" + j.ToString() + "_chi_" + k.ToString();
                    HumanSoundClip.Add(strTempChi, Resources.Load("MaJiang/sound/yuyin/" + strTempChi) as AudioClip);

                    //碰监听声音
                    string strTempPeng = i.ToString() + "_" + j.ToString() + "_peng_" + k.ToString();
                    HumanSoundClip.Add(strTempPeng, Resources.Load("MaJiang/sound/yuyin/" + strTempPeng) as AudioClip);

                    //杠监听声音
                    string strTempGang = i.ToString() + "_" + j.ToString() + "_gang_" + k.ToString();
                    HumanSoundClip.Add(strTempGang, Resources.Load("MaJiang/sound/yuyin/" + strTempGang) as AudioClip);
                    //听监听声音 
                    string strTempTing = i.ToString() + "_" + j.ToString() + "_ting_" + k.ToString();
                    HumanSoundClip.Add(strTempTing, Resources.Load("MaJiang/sound/yuyin/" + strTempTing) as AudioClip);

                    //扣听监听声音
                    string strTempKHu = i.ToString() + "_" + j.ToString() + "_kting_" + k.ToString();
                    HumanSoundClip.Add(strTempKHu, Resources.Load("MaJiang/sound/yuyin/" + strTempKHu) as AudioClip);
                    //杠开监听声音
                    string strTempKGang = i.ToString() + "_" + j.ToString() + "_ktag_" + k.ToString();
                    HumanSoundClip.Add(strTempKGang, Resources.Load("MaJiang/sound/yuyin/" + strTempKGang) as AudioClip);
                }

                //胡监听声音
                for (int m = 0; m <= 2; m++)
                {
                    // Hu and zimo keys, such as "0_1_hu_2", sit outside the k loop, so they carry
                    // m from 0 to 2 and no k.
                    string strTemp1 = i.ToString() + "_" + j.ToString() + "_hu_" + m.ToString();
                    HumanSoundClip.Add(strTemp1, Resources.Load("MaJiang/sound/yuyin/" + strTemp1) as AudioClip);
                    string strTemp2 = i.ToString() + "_" + j.ToString() + "_zimo_" + m.ToString();
                    HumanSoundClip.Add(strTemp2, Resources.Load("MaJiang/sound/yuyin/" + strTemp2) as AudioClip);

                }

            }
        }

        //播报碎牌特效音频声音
        //吃
        HumanSoundClip.Add("fensui_chi_1", Resources.Load("MaJiang/sound/fensui/fensui_chi_1") as AudioClip);
        // The six shatter-effect clips are chi, gang and peng, each with suffix 0 and 1. They
        // share HumanSoundClip with the voice keys, and their "fensui_" prefix keeps them apart
        // from keys that begin with a digit.
        HumanSoundClip.Add("fensui_chi_0", Resources.Load("MaJiang/sound/fensui/fensui_chi_0") as AudioClip);
        //杠
        HumanSoundClip.Add("fensui_gang_0", Resources.Load("MaJiang/sound/fensui/fensui_gang_0") as AudioClip);
        HumanSoundClip.Add("fensui_gang_1", Resources.Load("MaJiang/sound/fensui/fensui_gang_1") as AudioClip);
        //碰
        HumanSoundClip.Add("fensui_peng_1", Resources.Load("MaJiang/sound/fensui/fensui_peng_1") as AudioClip);
        HumanSoundClip.Add("fensui_peng_0", Resources.Load("MaJiang/sound/fensui/fensui_peng_0") as AudioClip);



        //牌摩擦声音
        CardAudio = new Dictionary<string, AudioClip>();
        // The three tile-handling clips are keyed majiangxuanze, up and down.
        CardAudio.Add("majiangxuanze", Resources.Load("MaJiang/sound/majiangxuanze") as AudioClip);
        CardAudio.Add("up", Resources.Load("MaJiang/sound/tanqimajiang") as AudioClip);
        CardAudio.Add("down", Resources.Load("MaJiang/sound/tanxiamajiang") as AudioClip);

        //四核倒计时部分
        Timer = new Dictionary<string, AudioClip>();
        // The countdown sound source and its two clips, daojishi1 and daojishi4, are set up
        // together.
        TimeSound = GameObject.Find("TimeSound");
        Timer.Add("daojishi1", Resources.Load("MaJiang/sound/daojishi1") as AudioClip);
        Timer.Add("daojishi4", Resources.Load("MaJiang/sound/daojishi4") as AudioClip);

        //特效设定
        cameraEffect = GameObject.Find("TexiaoCamera").GetComponent<CameraEffect>();

        //玩家昵称颜色
        NickNameColor = new Dictionary<string, Color>();
        // Dividing by 255f turns a 0-255 channel into Unity's 0-1 range, for example 174 / 255f ≈
        // 0.682. Without the f suffix, integer division would make every channel below 255 equal
        // to 0.
        NickNameColor.Add("red", new Color(255 / 255f, 174 / 255f, 134 / 255f));
        NickNameColor.Add("yellow", new Color(199 / 255f, 166 / 255f, 98 / 255f));
        NickNameColor.Add("blue", new Color(105 / 255f, 194 / 255f, 231 / 255f));
        NickNameColor.Add("green", new Color(162 / 255f, 199 / 255f, 98 / 255f));

        //摸牌动画
        QiPaiSelfNum = 1;
        // All four per-seat draw counters start at 1, not 0.
        QiPaiRightNum = 1;
        QiPaiLeftNum = 1;
        QiPaiDmNum = 1;


        // Move parents are found for the right, left and opposite seats only; no move parent for
        // the local seat is looked up here.
        RightMoveParent = GameObject.Find("RightMoveParent");
        LeftMoveParent = GameObject.Find("LeftMoveParent");
        DmMoveParent = GameObject.Find("DmMoveParent");

        //多选显示
        DuoXuan = new Dictionary<string, GameObject>();
        // Objects tagged duoxuan are hidden first and then stored by name, so they stay reachable
        // through DuoXuan after GameObject.Find stops seeing them.
        GameObject[] objDuoXuan = GameObject.FindGameObjectsWithTag("duoxuan");
        foreach (GameObject obj in objDuoXuan)
        {
            //初始为隐藏
            obj.active = false;
            DuoXuan.Add(obj.name, obj);
        }

        //相同麻将牌列表
        TheSameMjs = new List<GameObject>();
        // Both tile lists start empty.
        NearMjs = new List<GameObject>();

        //麻将牌静止摩擦力 Mjfriction force
        Frictionforce = Resources.Load("MaJiang/materials/mjfriction force") as PhysicMaterial;
        

        // On a fresh tournament entry the players are displayed in the order self, right,
        // opposite, left. This happens after InitYiQuanUsers ran earlier in this method under the
        // same IsReconnect check.
        if (GlobalClass.IsYiQuanSai)
        {
            //体验赛桌面动态修改玩家基本信息
            if (!GlobalClass.IsReconnect)
            {
                DisPlayerInfo(GlobalClass.CurrentPlayer);
                DisPlayerInfo(RightPlayer);
                DisPlayerInfo(DmPlayer);
                DisPlayerInfo(LeftPlayer);
            }

            // The tournament information prefab is instantiated before the name lookups that
            // follow, so any of its objects with those names are already in the scene when
            // GameObject.Find runs.
            YiquanInfoObject = (GameObject)Instantiate(Resources.Load("MaJiang/prefab/yqs_informations") as GameObject);
            //恢复连庄数据
            LianNum = GameObject.Find("yqs_jushu");
            // The streak counter object is found while active and then hidden.
            LianNum.active = false;

            //恢复楼层数据
            yqs_jushunum = GameObject.Find("yqs_jushunum");
            yqs_dangqianwanjia = GameObject.Find("yqs_dangqianwanjia");


            //基础倍率-瑞分信息
            GameObject yqsroomrate = GameObject.Find("yqs_roombeilv");
            // The rate label is optional: when yqs_roombeilv is not in the scene, the base stake
            // is simply not shown.
            if (yqsroomrate != null)
            {
                // The label shows GlobalClass.ConfigData.diZhu as text, so a base stake of 100
                // appears as "100".
                yqsroomrate.GetComponent<SpriteText>().Text = GlobalClass.ConfigData.diZhu.ToString();
                yqsroomrate.active = true;
            }
        }

        //游戏结束动画
        DestoryClip = Resources.Load("MaJiang/animations/deatroy") as AnimationClip;

        //配牌父节点
        FaPaiParent = GameObject.Find("FaPaiParent");
        //在手牌之前先判断是否为当前玩家 和 现在是否为小局刚开始 默认为15张牌展示
        if (IsFirstMatch)
        {
            // StartCoroutine runs ShowHands right away, up to its first yield, before Init
            // continues. Fields assigned later in this method, such as GangNum and HuListTip, are
            // still unset during that first stretch. Clearing IsFirstMatch keeps a later call to
            // Init from starting the coroutine again.
            StartCoroutine(ShowHands());
            IsFirstMatch = false;

        }

        // GangNum is reset to 0 each time Init runs.
        GangNum = 0;

        //胡牌提示赋值
        HuPaiTipOjbect = new List<GameObject>();
        // Both hu hint lists start empty.
        HuListTip = new List<MaJiang>();

        //大胡赋值
        DaHu = Resources.Load("MaJiang/prefab/MJ_dahus") as GameObject;

        //遮罩预制体
        ZheZhao = Resources.Load("MaJiang/prefab/zhezhao") as GameObject;

        //牌墙遮罩预制体
        FaPaiZheZhao = Resources.Load("MaJiang/prefab/zhezhao2") as GameObject;
        //倒计时预制体
        Timeline1 = Resources.Load("MaJiang/prefab/TimeLine");

        // The two per-seat arrays hold four entries each, all false and all 0, as C# initialises
        // new arrays.
        KouTingHelp2 = new bool[4];
        KouTingHelp = new byte[4];

        //等待玩家准备 标志
        gameStatus = GameStatus.Waiting;

        //记录用户离开玩家列表
        UserLeaveList = new List<object>();
        // The enter and leave lists are typed as object, so entries of any type can be queued in
        // them.
        UserEnterList = new List<object>();

        GetGameSetting();

        // The announcement view draws with PublicSkin, the HallSkin loaded near the top of Init.
        YBMJ_announcementView = new AnnouncementView(PublicSkin);

        // GameObject.Find returns null for a System_action that is absent or inactive, and reading
        // .renderer then throws. Only the renderer is switched off; the object itself stays
        // active.
        GameObject.Find("System_action").renderer.enabled = false;

        // Each call to Init creates a new instance of ChatPrefab.
        Instantiate(ChatPrefab);

        //聊天气泡父节点
        for (int i = 0; i < 4; i++)
        {
            // ChatQiPao must already hold at least four slots. Bubbles chatbox_0 to chatbox_3 are
            // found while active and then hidden with SetActive(false).
            ChatQiPao[i] = GameObject.Find("chatbox_" + i);
            ChatQiPao[i].SetActive(false);
        }

        //夜色背景
        YeSeObject = new List<GameObject>();

        CanPiaoTing = false;
        // GameTask receives this Main instance, so it works on the fields set up above.
        RoomTaskInstance = new GameTask(this);
        // There is one haidigang flag per seat, and all four start false.
        haidigang = new bool[] { false, false, false, false };

        //牌墙索引
        PaiQiangIndex = -1;

        //增加桌面边缘装饰预制体
        GameObject bianyuan = GameObject.Find("bianyuan");
        // The scene edge "bianyuan" is hidden and a DeskBian instance takes its place. Setting
        // sharedMaterial.mainTexture changes the shared material, so every renderer using that
        // material shows the new edge texture, not only this instance.
        bianyuan.transform.active = false;
        NewTable = (GameObject)Instantiate(Resources.Load("MaJiang/spare1/DeskBian"));
        NewTable.renderer.sharedMaterial.mainTexture = DeskBian_Texture;

        //麻将桌上面菜单按钮初始化

        Main_close = GameObject.Find("Main_close");
        // The menu buttons are found while still active; only the rule content, the window and the
        // auto-play overlay are hidden afterwards.
        Main_rule = GameObject.Find("Main_rule");
        Main_setting = GameObject.Find("Main_setting");
        Main_rulcontent = GameObject.Find("Main_rulcontent");
        Mainbutton = GameObject.Find("Mainbutton");
        btn_window = GameObject.Find("btn_window");

        LaBa_btn = GameObject.Find("LaBa_btn");
        MJTex_btn = GameObject.Find("MJTex_btn");
        Quickchat_btn = GameObject.Find("Quickchat_btn");
        MatchRank_btn = GameObject.Find("MatchRank_btn");
        TableBian_btn = GameObject.Find("TableBian_btn");
        TableTex_btn = GameObject.Find("TableTex_btn");
        Tuoguan_btn = GameObject.Find("Tuoguan_btn");
        Yaoqing_btn = GameObject.Find("Yaoqing_btn");
        TuoGuanZZ = GameObject.Find("TuoGuanZZ");

        //桌子菜单初始化不显示
        NGUITools.SetActive(Main_rulcontent, false);
        // The rule content, the button window and the auto-play overlay all start hidden.
        NGUITools.SetActive(btn_window, false);
        NGUITools.SetActive(TuoGuanZZ, false);

        #region 按照钻石场功能需求
        // The seat, money and VIP objects are numbered 0 to 3 in their scene names, and the fields
        // keep that numbering.
        player_0 = GameObject.Find("Player_0");
        player_1 = GameObject.Find("Player_1");
        player_2 = GameObject.Find("Player_2");
        player_3 = GameObject.Find("Player_3");

        Moneynum_0 = GameObject.Find("Moneynum_0");
        Moneynum_1 = GameObject.Find("Moneynum_1");
        Moneynum_2 = GameObject.Find("Moneynum_2");
        Moneynum_3 = GameObject.Find("Moneynum_3");

        VIP_0 = GameObject.Find("VIP_0");
        VIP_1 = GameObject.Find("VIP_1");
        VIP_2 = GameObject.Find("VIP_2");
        VIP_3 = GameObject.Find("VIP_3");

        // All four seat buttons share User0_Press. Plain assignment replaces any press handler
        // already on them, whereas SoundControl uses += and keeps existing handlers.
        UIEventListener.Get(player_0).onPress = User0_Press;
        UIEventListener.Get(player_1).onPress = User0_Press;
        UIEventListener.Get(player_2).onPress = User0_Press;
        UIEventListener.Get(player_3).onPress = User0_Press;
      
        UIEventListener.Get(SoundControl).onPress += SoundBtn_event;
       
        // The seat buttons, money numbers and VIP marks are hidden only after their press handlers
        // are attached; UIEventListener.Get adds the listener component to an object that has
        // none.
        NGUITools.SetActive(player_0, false);
        NGUITools.SetActive(player_1, false);
        NGUITools.SetActive(player_2, false);
        NGUITools.SetActive(player_3, false);
        NGUITools.SetActive(Moneynum_0, false);
        NGUITools.SetActive(Moneynum_1, false);
        NGUITools.SetActive(Moneynum_2, false);
        NGUITools.SetActive(Moneynum_3, false);
        NGUITools.SetActive(VIP_0, false);
        NGUITools.SetActive(VIP_1, false);
        NGUITools.SetActive(VIP_2, false);
        NGUITools.SetActive(VIP_3, false);

        // Match rooms show the ranking button and hide quick chat, other rooms do the reverse, so
        // exactly one of the two buttons is visible.
        if (GlobalClass.CurrentRoomInfo.bMatchRoom == true)
        { //比赛房间不显示快速文字和音频，显示排名
            NGUITools.SetActive(Quickchat_btn, false); 
            NGUITools.SetActive(MatchRank_btn, true);
        }
        else
        {
            NGUITools.SetActive(Quickchat_btn, true); 
            NGUITools.SetActive(MatchRank_btn, false); 
        }
        #endregion

    }

}
