/*
 * Holds the shared scene state of a four-seat mahjong table and runs the opening of a hand: the
 * dealer's dice throw, then the other seats' first draws. ZhiSaiZi turns the dealer's seat index
 * into a table direction with getPlayerDirection. It places that seat's hand model at a fixed pose
 * picked by the player's Sex flag, plays a clip at 1.6 speed and starts LightEast, which one
 * second later swaps that direction's wind tile to its red texture. MaPai moves the right,
 * opposite and left hands to their start positions and starts their draw coroutines 0.1 seconds
 * apart, beginning from the dealer side. Each draw coroutine waits, then hands QiPaiDiGui that
 * seat's hand, draw count, coordinates and a seat index from 0 to 3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Main:GameParent {
	
	#region ---物体变量

	//基础物体
	public GameObject SelfHand,RightHand,DmHand,LeftHand;
	public GameObject LeftHandMan,LeftHandWoman;

	//七牌用的物体
	private int QiPaiSelfNum,QiPaiRightNum,QiPaiLeftNum,QiPaiDmNum;
	//翻牌用的物体
	private List<GameObject> RightMoveListSP = new List<GameObject>(),DmMoveListSP = new List<GameObject>(),LeftMoveListSP = new List<GameObject>();
	private Vector3 RightParentEndPos,DmParentEndPos,LeftParentEndPos;
	private GameObject RightMoveParent,DmMoveParent,LeftMoveParent,RightJustMj,DmJustMj,LeftJustMj;

	//移动手牌父物体的标记
	public bool IsMoveRightShouPai,IsMoveLeftShouPai,IsMoveDmShouPai;
	private Vector3 RightInsertPos,DmInsertPos,LeftInsertPos;
	private Vector3 RightHandEndPos,DmHandEndPos,LeftHandEndPos;
	private bool MoveRightHand,MoveDmHand,MoveLeftHand;

	//玩家出牌的变量
	private int OutRand = -1;
	private GameObject OutMjObject;
	private DeskDircetion OutMjDirection,JianGangDirection;
	private Vector3 OutMjPos;
	private int MusicType;
	private Vector3 OutPaiPos;
	private string OutPaiName = string.Empty;
	private bool IsXieZaiMj_self,IsXieZaiMj_right,IsXieZaiMj_dm,IsXieZaiMj_left;
	private PhysicMaterial Frictionforce;

	//自摸的物体
	private GameObject ZiMoObject;
	private DeskDircetion ZimoDirection;

	//亮牌相关物体
	private DeskDircetion LanPaiDirection;
	private List<GameObject> LanPaiMjList;
	private List<Vector3> LanPaiMjVet3;	//亮牌时要显示的麻将
	private int LanPaiPos, LanPaiType;//0为亮牌1为胡牌地雷显示听牌	
	private bool IsXieZaiLanPai;
	private bool HuType;//用来对比显示用，亮牌和基本不显示	
	private DeskDircetion KTHuPaiDirection;
	private bool JingTouTeXiao;

	//标识发牌的位置

	public bool CanTing;//用于控制杠是否要显示听牌？
	
	

	#endregion


	#region ---玩家数据变量

	/// <summary>
	/// ZhiSaiZi reads the Sex flag of whichever of these sits in the dealer's direction, so that
	/// player must be non-null when the dice are thrown from that seat.
	/// </summary>
	public UserInfo LeftPlayer, RightPlayer, DmPlayer;

	private bool started = false;
	public int OutCardIndex = -1;//玩家要出的牌的下标	
	private List<object> UserLeaveList, UserEnterList;//控制玩家离开加入时间间隔

	#endregion


	#region ---物体容器

	//玩家的出牌字典（最下标的第一个数字为轮次，第二个为方向，第三个为手牌flag）
	//玩家亮牌字典（最下标的第二个数字为亮牌计数，第二个为方向）

	public bool CanOutCard = false;	

	#endregion


	#region ---亮牌相关变量

	private GameObject TuoGuangButton;

	//申请亮牌
	private bool[] KouTingHelp2;//统计每一张麻将是否已经取消亮牌
	
	#endregion

	//麻将出牌提示指针
	private MaJiang LastPlayerOutMj = new MaJiang(0);//这个是上一个出牌玩家所出的牌	

	#region ---牌墙变量

	private int PaiQiangNum;//当前剩余牌量
	private GameObject GeWei, ShiWei;//表示牌墙剩余牌量的个位与十位
	private Texture[] jishuqi;//牌墙剩余牌量贴图
	private int Direction;//直角铜的方向，用来移动牌墙
	private DeskDircetion PaiQiangReduceDirection;//用来显示   ?

	#endregion



	public Dictionary<string, GameObject> JieSuanKuang;//用来管理每个玩家的结算框，好隐藏对应结算框
	public GameObject MyOutPaiParent;
	public Dictionary<string, GameObject> PlayerInfo;//玩家信息的字典	
	private MaJiang MustOutPai = new MaJiang (0);//这表示麻将刚从手牌里删除时，要流入的出牌牌堆
	public Dictionary<string, GameObject> ZiMoTeXiaoCamera;//自摸要切换   的6个相机
	private GameObject ZimoTeXiaoBG;//自摸的介质，也就是模拟自摸特效的背景
	private int EastDeskIndex;//庄家的序数位置
	private GameObject LianNum;//重生记录
	private List<GameObject> MyHuaPaiList, LeftHuaPaiList, RightHuaPaiList, DmHuaPaiList;//玩家花牌容器
	private Dictionary<string, GameObject> PengGangList;	//玩家碰杠牌容器

	//(音效部分)
	#region ---声音播放器与剪辑

	//播放器
	private GameObject BGMusicObject;//背景音乐播放器
	private GameObject HandOutMJMusicObject;	//手动出牌音乐播放器
	private GameObject TishiMusicObject;		//提示音乐播放器
	private GameObject FireObject;				//发牌器
	private GameObject ZaPaiSnd;					//砸牌音乐播放器
	//播放器剪辑集合
	private Dictionary<string ,AudioClip> BGClip;//背景音乐部分
	private Dictionary<string, AudioClip> HandOutMjClip;	//手动出牌音乐剪辑
	private Dictionary<string, AudioClip> LongFengMusicClip;	//动画音乐剪辑
	private Dictionary<string, AudioClip> TishiMusicClip;//提示语音剪辑	

	//玩家语音音频源
	private GameObject HumanSoundObject;	//玩家说话
	private Dictionary<string, AudioClip> HumanSoundClip;	//玩家说话剪辑

	#endregion

	private Dictionary<string, Color> NickNameColor; //玩家昵称颜色

	//听牌部分


	//用于我自己的按钮不会叠加的情况下，所记录的暗杠的牌
	private MaJiang KtAnGang;	

	//点炮时要显示的麻将物体
	//********************************************

	//2013-7-22 在这个注释所在的这个地方添加了几个即时结算用的变量
	private List<int> fanXings = new List<int>();
	private List<int> fanShus = new List<int>();
	private List<byte> minggang = new List<byte>();
	private List<byte> angang = new List<byte>();
	private List<int> endpointList = new List<int>();
	private List<int> endwalletList = new List<int>();
	//--------------------------
	
	private bool IsShowZhuaPaiAtOnce=true;//判断是否拖动第一张牌，假如玩家是热拖很快的话，到摸牌时就显示摸牌
	private bool IsBuPaiReducePaiQiang;
	private bool IsCircleEnd;//完结局发出摸牌命令将牌全部发出来
	/// <summary>
	/// LightEast reads Eswn from this user one second after the dice start. It must be assigned by
	/// then, or the texture lookup throws a NullReferenceException.
	/// </summary>
	private UserInfo ZhuangjiaUser;//庄降下来来点的画布要使用
	private AnimationClip  DestoryClip;//这张牌消除的动画	
	private List<int> FirstPlayer;
	private List<int> SecondPlayer;
	private List<int> ThirdPlayer;
	private List<int> ForthPlayer;//每次拿到本家的坐位索引时，即初始化上面4个值，其中firstplayer是本家，其下是来来点牌的顺序
	
	//点牌
	private bool IsPlayPaiQaingstep1;
	private bool IsPlayPaiQaingstep2;
	private GameObject PaiDian;
	private Vector3 PaiDianEndPos;

	//玩家的摆牌父容器，牌堆父容器
	private GameObject MyPQParent,DmPQParent,LeftPQParent,RightPQParent;
	public GameObject MySPParent;
	private bool IsPlayShopPai;//是否播放上牌动画

	//玩家手牌容器
	private List<GameObject> MyPaiQiang, LeftPaiQiang, RightPaiQiang, DmPaiQiang;//牌墙容器
	private Dictionary<int, List<GameObject>> DicPaiQaing;//玩家一下子抓的牌的集合
	
	public Dictionary<string, GameObject> DuoXuan;//复用的麻将
	public Dictionary<string, GameObject> Tempfanxings;//复用的麻将
	private int ShaiZiNum;//记录骰子点数，用于计算从哪一张麻将上开始摸牌

	//发牌动画的一些变量
	private bool SpDhStep1, SpDhStep2, SpDhStep3, SpDhStep4;
	private int pos,PaiQiangIndex;//摸牌显示动画中要用的变量，pos每次加2
	private GameObject Mj;//中间临时变量	
	private float speedPaiQaing,speedShouPaiRotation;//中间临时变量

	//庄家标识索引牌堆
	private int ZhuangJiaIndex;//是愿游戏开始，就要记录庄家的索引值	

	//湖南房间界面
	private Dictionary<string, GameObject> UserMoney;
	private Dictionary<string, GameObject> NickName;
	public Dictionary<string, GameObject> Button_LanPai;
	private GameObject TimeCount;//出牌倒计时
	private Dictionary<string, GameObject> PlayerLights;
	private DeskDircetion OutPaiDirection;
	private Dictionary<string, GameObject> LanPaiTiShi;

	//引导玩家出牌的动画
	private int LastOutPlayerDeskIndex = -1;//上个玩家出牌的坐位索引
	private Dictionary<int, AnimationClip> ShanShuoClips;//闪烁动画

	//洗牌动画
	private Dictionary<string, GameObject> XiPaiBox;//麻将放回麻将盒
	private bool IsStartXiPai=false;
	private List<GameObject> AllMjInDesk;//存储所有的麻将物体
	private AnimationClip XiPaiClip;

	//胡牌显示分数
	private Dictionary<string, GameObject> HuPaiList;

#region ---掷骰子与风牌

	//掷骰子
	private bool IsEndTouzi=false;

	/// <summary>
	/// LightEast maps directions to these objects: current to 0141, right to 0143, opposite to
	/// 0145, left to 0147.
	/// </summary>
	private GameObject Btn_Feng_0141,Btn_Feng_0143,Btn_Feng_0145,Btn_Feng_0147;//设置东和底分风牌的显示
	/// <summary>
	/// Keys are looked up as the dealer's Eswn text plus "_red". Every wind value a dealer can hold
	/// needs such an entry, or the indexer throws KeyNotFoundException.
	/// </summary>
	private Dictionary<string, Texture> Texture_Feng;
	private Dictionary<string, UnityEngine.Object> Texture_UserLogo;

	private GameObject yqs_dangqianwanjia,yqs_jushunum;
 
	private Dictionary<string, GameObject> Prefab_Feng;//预设的风，把他加载到本家手上

	private Texture jiesuanjinbi_match;

	#region 番型动画
		
	private Dictionary<string, GameObject> FanxingPrefab;//用来存储番型动画	

	private Dictionary<string, GameObject> dicYiQuanSai;
	public GameObject YiquanParticleSystem;//一圈赛的特效
		
	#endregion

#endregion

#region  ---------自摸特效所用变量
	private AnimationClip  OpenDoor;//冰门开门的动画	
	public Dictionary<string, Texture> ZhezhaoTexture;
	
#endregion


	//用于引擎播放两张自摸闪烁牌
	private GameObject EndCollider; //结算时的物体
	private GameObject ZimoCamera02,ZimoCamera13;

	#region --- 贴图类（材质播放器材质）

	//可自定义麻将
	private Dictionary<string, Texture> Mj_Textures;	//可自定义麻将
	//玩家手牌根物体在容器，其的子物体若被洗牌算法筛选到的话，会变成AllMj中的物体
	private Dictionary<string, GameObject> SelfHandParent;
	private Dictionary<string, GameObject> RightHandParent;
	private Dictionary<string, GameObject> DmHandParent;
	private Dictionary<string, GameObject> LeftHandParent;
	private Dictionary<string, Texture> Desk_Textures;//桌子贴图
	private Dictionary<string, Texture> Desk_Bians;//桌边
	private Dictionary<string, Texture> DaHu_Textures;//大胡动画
	private AnimationClip  anclip;//掷骰子动画

	//自己游戏中的牌子
	private Dictionary<string, Texture> PlayColor;
	//当前发牌牌手的头像
	private Texture CurrentPlayHeadphoto;
	public MaJiang JustOutMaJiang;//最后打出麻将
	public GameObject MJ_Table;
	public bool Zimobright;//若是自摸发生了转置时用这个参数来切换模式（自摸翻三倍）
	public int ZimoInt=-1;

	private bool DropHuPai;
	private bool IsCanHuPai;
	private Vector3 PengGangPos;
	private GUISkin Myskin;
	private Texture Mj_Texture;
	private int Mj_State = 1;
	private Dictionary<string, GameObject> DeskObject;
	private int Desk_State = 1;
	private int DeskBian_State = 1;
	private Texture Desk_Texture;
	private Texture DeskBian_Texture;
	private bool Setup;
	/// <summary>
	/// Evaluated once, when the instance is constructed, from the screen size at that moment, so it
	/// does not follow later resolution changes. It centres a 318 by 282 box: on a 1280 by 720
	/// screen, x is 640 - 158 = 482 and y is 360 - 155 = 205.
	/// </summary>
	private Rect SetupRect = new Rect(Screen.width / 2 - 158, Screen.height / 2 - 155, 318, 282);
	private bool ShowSoundslider;
	private float AllSoundvolume = 0.7f;
	private bool ShowExitDiag;
	private UnityEngine.Object _TuoGuanPrefab;
	private GameObject TuoGuanGO;
	private Dictionary<string, Vector3> CameraPos;
	private Dictionary<string, Quaternion> CameraRotate;
	private List<GameObject> HuPaiTipOjbect;
	private GameObject MainCam;
	private List<MaJiang> HuListTip;
	private Dictionary<string, GameObject> PlayerInfoObject;
	private bool IsFirstMatch = true;
	private int WinDeskindex = -1;
	private Mesh RightMesh, LeftMesh, RightMesh_Woman, LeftMesh_Woman;
	private CameraEffect cameraEffect;
	public Material RenderMaterial02;
	public Material RenderMaterial13;
	private GameObject YiquanInfoObject;

	public GameObject ZheZhao;

	#endregion

	public GameObject DaHu;
	public GameObject FaPaiZheZhao;
	public Dictionary<string, AudioClip> CardAudio;//发牌声音
	public UnityEngine.Object Timeline1;
	private List<GameObject> YeSeObject;//用来存储叶子模型
	public GameObject TimeSound;//时钟声音来源地	
	public Dictionary<string, AudioClip> Timer;//时钟声的存储	

	//显示角色登录进桌子的名字
	public string MouserEnterObjName=string.Empty;
	private System.Random Rand;
	private HuMenSoundEnum[]  YuYinShound;//通过这个变量直接传到YYPlayer.js中去播放声音
	private List<GameObject> PropObjList;//用于发道具时，发送者，与接收者之间的距离
	private GameObject TopRoomInfo;
		
	//湖南麻将公告
	private  AnnouncementView  YBMJ_announcementView;

	public GameObject dianpao01;
	public GameObject dianpao02;
	public GameObject dianpao03;
	private GameObject dianpao04;
	private GameObject dianpao05;
	public GameObject Zimo01;
	public GameObject gangpaiani;
	public GameObject HuPaihint;	
	public GameObject Peng;

	//比赛用的按钮变量
	private List<GameObject> WomanFigures; //使用的是API提供的贴图
	/// <summary>
	/// Fixed at four slots, the same count as the seats handled in the dice and draw code.
	/// </summary>
	private GameObject[] ChatQiPao = new GameObject[4];//玩家表情聊天气泡的容器
	public UnityEngine.Object ChatPrefab;

	//听牌相关
	public bool CanPiaoTing=false;
	private bool leftPlayerPiaoTing = false;
	private bool DmPlayerPiaoTing = false;
	private bool rightPlayerPiaoTing = false;

    // 新游戏录制相关变量
    private GameObject RoomText;
    private int AllFanShu = 1;
    private MyTimer TingPaiTimer;

	#region ---UI元素
	GameObject Main_close;
	GameObject Main_rule;
	GameObject Main_setting;
	GameObject QucikSp;	//快捷聊天
	GameObject QucikSP_BG;
	GameObject KuaiSuItem;	//快速聊天item
	GameObject KuaiSuGrid;	//快速聊天Grid
	Dictionary<int, GameObject> KuaiSuItemlist;
	GameObject touchcancel;
	GameObject lengquezhezhao;
	DateTime time1;
	DateTime time2;

	GameObject Firewall;
	int hongdian = 0;

	private bool[] haidigang;
	GameObject NewTable;
	GameObject vip;	//vip界面，暂时不用
	GameObject vipDM;
	GameObject vipleft;
	GameObject vipright;
	GameObject Main_rulcontent;
	GameObject Mainbutton;
	GameObject btn_window;
	GameObject LaBa_btn;
	GameObject MJTex_btn;
	GameObject Quickchat_btn;
	GameObject MatchRank_btn;
	GameObject TableBian_btn;
	GameObject TableTex_btn;
	GameObject Tuoguan_btn;  //托管和取消托管按钮
	GameObject Yaoqing_btn; //邀请好友按钮
	public GameObject TuoGuanZZ; //托管遮罩
	public GameObject PlayInfo0;
	public GameObject PlayInfo1;
	public GameObject PlayInfo2;
	public GameObject PlayInfo3;
	public GameObject PlayNick0;
	public GameObject PlayNick1;
	public GameObject PlayNick2;
	public GameObject PlayNick3;
	public GameObject player_0;
	public GameObject player_1;
	public GameObject player_2;
	public GameObject player_3;
	GameObject Moneynum_0;
	GameObject Moneynum_1;
	GameObject Moneynum_2;
	GameObject Moneynum_3;
	GameObject VIP_0;
	GameObject VIP_1;
	GameObject VIP_2;
	GameObject VIP_3;
	GameObject hongdianjiabei1;
	GameObject hongdianjiabei2;
	GameObject liujujiabei1;
	GameObject liujujiabei2;
	GameObject ChatWindow;
	int chongfujinruflg;
	GameObject NoMoneyTip;
	GameObject SoundControl;
	private bool IsOpenSound = true;
	GameObject head_0;
	GameObject head_1;
	GameObject head_2;
	GameObject head_3;
	GameObject XiaXianTip;
	GameObject XX_confirm;
	GameObject hupai;
	GameObject Shaizigai;
	#endregion

	bool flag = false;
	bool flg = false;
	bool flag1 = false;

	/// <summary>
	/// Anchored to the bottom-right corner, also fixed at construction time. On a 1280 by 720
	/// screen this gives x = 1280 - 286 = 994, y = 720 - 438 = 282, size 233 by 279.
	/// </summary>
	Rect windowRect =new Rect(Screen.width - 286, Screen.height - 438, 233, 279);
	Rect windowRect1;
	Rect windowRect2;
	Rect anniu;
	Rect anniu1;
	
	Rect box;
	Rect box1;


	/// <summary>
	/// Also taken from the screen width at construction: 1250 on a 1280-wide screen.
	/// </summary>
	float posA = Screen.width - 30;
	string sstr=string.Empty;
	string substr=string.Empty;

	string  sanjiao="sanjiao2";

	bool  brulecont=false; 
	bool bBtnWindow;//按钮展开


	#region ---进度条用
	public GameObject SelfTime;
	public GameObject RightTime;
	public GameObject DmTime;
	public GameObject LeftTime;
	#endregion


	#region ---掷骰子与起牌

	/// <summary>
	/// 庄家掷骰子，播放对应方向的手部动画，然后点亮庄家的风牌
	/// </summary>
	private void ZhiSaiZi(int zhuangjiaIndex) {
		// Stays null if the direction matches none of the four cases, so the speed step below is
		// skipped. LightEast is still started, but its switch then changes nothing.
		AnimationState handState = null;
		DeskDircetion direction = getPlayerDirection(zhuangjiaIndex);
		switch (direction) {
		case DeskDircetion.当前:
			// Sex true plays "button02" from the closer pose, false plays "button01" from a
			// slightly shifted one. The four true-poses are the same point turned around the table
			// centre: (0, -48.73) for self, (48.73, 0) right, (0, 48.73) opposite, (-48.73, 0)
			// left in x and z.
			handState = GlobalClass.CurrentPlayer.Sex
				? PlayZhiSaiZi(SelfHand, new Vector3(0f, 12.78f, -48.73f), "button02")
				: PlayZhiSaiZi(SelfHand, new Vector3(1f, 14f, -49f), "button01");
			break;
		case DeskDircetion.右边:
			handState = RightPlayer.Sex
				? PlayZhiSaiZi(RightHand, new Vector3(48.73f, 12.78f, 0f), "button02")
				: PlayZhiSaiZi(RightHand, new Vector3(49f, 14f, 0f), "button01");
			break;
		case DeskDircetion.对面:
			handState = DmPlayer.Sex
				? PlayZhiSaiZi(DmHand, new Vector3(0f, 12.78f, 48.73f), "button02")
				: PlayZhiSaiZi(DmHand, new Vector3(-1f, 14f, 49f), "button01");
			break;
		case DeskDircetion.左边:
			handState = LeftPlayer.Sex
				? PlayZhiSaiZi(LeftHand, new Vector3(-48.73f, 12.78f, 0f), "button02")
				: PlayZhiSaiZi(LeftHand, new Vector3(-49f, 14f, -1f), "button01");
			break;
		}
		if (handState != null) {
			// Speed can only be set on the state returned after Play has started the clip. 1.6
			// makes the throw play 1.6 times faster, e.g. a 2-second clip ends in 1.25 seconds.
			handState.speed = 1.6f;
		}
		// Started whatever the direction, so the red wind tile always appears one second after the
		// throw begins, not when the hand animation ends.
		StartCoroutine(LightEast(direction));
	}

	//把手放到指定位置并播放掷骰子动画
	private AnimationState PlayZhiSaiZi(GameObject hand, Vector3 position, string clipName) {
		// The hand is moved before playing, so the clip starts from the seat's pose rather than
		// wherever the hand last stood.
		hand.transform.position = position;
		hand.animation.Play(clipName);
		// The state is fetched by the same clip name, so the caller can change its speed. The
		// caller checks for null before using it.
		return hand.animation[clipName];
	}

	//一秒后把庄家方向的风牌换成红色
	private IEnumerator LightEast(DeskDircetion dir) {
		// The delay is fixed and independent of the 1.6 clip speed set by ZhiSaiZi.
		yield return new WaitForSeconds(1f);
		switch (dir) {
		case DeskDircetion.当前:
			// The same dealer key is used in every branch; only the target object differs.
			Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
			break;
		case DeskDircetion.右边:
			Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
			break;
		case DeskDircetion.对面:
			Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
			break;
		case DeskDircetion.左边:
			Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng[ZhuangjiaUser.Eswn.ToString() + "_red"];
			break;
		}
	}

	//其他三家按庄家的位置依次起牌
	private void MaPai() {
		// Only the three other hands are moved to start positions; the self hand keeps its place
		// and SelftQiPai is not started from here.
		RightHand.transform.position = new Vector3(49.95f, 12.81f, -3.9f);
		DmHand.transform.position = new Vector3(3.9f, 12.81f, 49.95f);
		LeftHand.transform.position = new Vector3(-49.95f, 12.81f, 3.9f);
		// The start order follows right, opposite, left, beginning at the dealer. For a left-side
		// dealer, left starts at 0 s, right at 0.1 s, opposite at 0.2 s. A self dealer falls
		// through to the right-side order because the self hand does not draw here. With no
		// default case, any other direction starts no draws.
		switch (getPlayerDirection(ZhuangJiaIndex)) {
		case DeskDircetion.当前:
		case DeskDircetion.右边:
			StartCoroutine(RightQiPai(0f));
			StartCoroutine(DmQiPai(0.1f));
			StartCoroutine(LeftQiPai(0.2f));
			break;
		case DeskDircetion.对面:
			StartCoroutine(DmQiPai(0f));
			StartCoroutine(LeftQiPai(0.1f));
			StartCoroutine(RightQiPai(0.2f));
			break;
		case DeskDircetion.左边:
			StartCoroutine(LeftQiPai(0f));
			StartCoroutine(RightQiPai(0.1f));
			StartCoroutine(DmQiPai(0.2f));
			break;
		}
	}

	/// <summary>
	/// Waits, then starts the self draw with seat index 0. QiPaiSelfNum is read after the wait, not
	/// when this coroutine was started, so changes made during the delay take effect.
	/// </summary>
	private IEnumerator SelftQiPai(float seconds) {
		// This coroutine ends right after starting QiPaiDiGui. It does not wait for the draw to
		// finish, so callers cannot chain on its completion.
		yield return new WaitForSeconds(seconds);
		StartCoroutine(QiPaiDiGui(SelfHand, QiPaiSelfNum, 7.95f, 12.81f, -50f, 0));
	}

	/// <summary>
	/// Right seat, index 1. Its coordinates (50, 9.15) in x and z turn a quarter around the table
	/// centre to the opposite seat's (-9.15, 50) and the left seat's (-50, -9.15).
	/// </summary>
	private IEnumerator RightQiPai(float seconds) {
		yield return new WaitForSeconds(seconds);
		// QiPaiRightNum is read when the delay ends, like the other seats' counts.
		StartCoroutine(QiPaiDiGui(RightHand, QiPaiRightNum, 50f, 12.81f, 9.15f, 1));
	}

	/// <summary>
	/// Opposite seat, index 2. MaPai gives it a 0 s delay when the dealer sits opposite, otherwise
	/// 0.1 s or 0.2 s.
	/// </summary>
	private IEnumerator DmQiPai(float seconds) {
		yield return new WaitForSeconds(seconds);
		StartCoroutine(QiPaiDiGui(DmHand, QiPaiDmNum, -9.15f, 12.81f, 50f, 2));
	}

	/// <summary>
	/// Left seat, index 3. It starts first only when the dealer sits to the left, and last when the
	/// dealer is self or right.
	/// </summary>
	private IEnumerator LeftQiPai(float seconds) {
		yield return new WaitForSeconds(seconds);
		StartCoroutine(QiPaiDiGui(LeftHand, QiPaiLeftNum, -50f, 12.81f, -9.15f, 3));
	}

	#endregion
}
