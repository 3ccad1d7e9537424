using UnityEngine;
public class YbmjMessageID {
	/// <summary>
	/// Values count up from 100 until an explicit value is given. SpecialAnGang is pinned at 122
	/// and GeneralMyAnGang restarts at 111, so the later implicit members run from 112 through 120;
	/// RestoreShouPai and PiaoTing are pinned again.
	/// </summary>
	public enum ReceiveID{GameStart=100,//游戏开始
		SendCard,//给玩家发牌
		LiuJu,//本局结束：流局
		HuPaiEnd,//本局结束：有人胡牌
		ZiMoEnd,//自摸本局结束
		MySendPai,//轮到我出牌啦
		OtherSendPai,//服务器通知别的玩家出牌
		ChiPai,//吃牌通知
		PengPai,//碰牌通知
		MingGang,//明杠通知
		JianGang,//坚杠
		SpecialAnGang=122,//特殊暗杠
		GeneralMyAnGang=111,
		GeneralOtherAnGang,//一般暗杠
		SpecialKouTingAnGang,//扣听的特殊暗杠
		GeneralMyKTAnGang,//扣听的一般暗杠
		GeneralOtherKTAnGang,//扣听的一般暗杠
		CircleEnd,//一圈结束
		NetCutCome,//玩家掉线
		KouTing,//扣听消息
		ChuPai,//牌优先出牌
		RestoreShouPai=130,//还原手牌
		PiaoTing=132,//飘听
		LiuJuJiaBei,//流局加倍
	};
	public enum RequestID{
		/// <summary>
		/// Room-level requests run from 50 through 55. The game actions below restart at 1, so the
		/// two groups must stay in separate numeric ranges.
		/// </summary>
		ASS_GM_FORCE_EXIT = 50, 	   //强制退出	B--> 强退用户 B--> 房间中清除该玩家	
		ASS_REQUEST_ENTER,                 //用户已进入房间 U--> 服务 服务将玩家列表发至玩家端	
		ASS_REQUEST_RECOME,        //用户已进入房间	LONG U--> 服务 服务将玩家列表发至玩家端
		ASS_REQUEST_LEFT,               //用户离开	U--> 服务 该用户从服务中清除
		ASS_REQUEST_READY,             //用户准备 U--> 服务 服务器发送至所有玩家	
		ASS_REQUEST_TRUSTEE, 	    //用户托管	无参数  半托管状态
	
		//麻将消息类型
		ASS_REQUEST_CHUPAI = 1,         //出牌
		ASS_REQUEST_CHIPAI, 	     //吃牌
		ASS_REQUEST_PENGPAI, 	     //碰牌
		ASS_REQUEST_MINGGANG, 	     //明杠
		ASS_REQUEST_JIANGANG, 	     //坚杠
		ASS_REQUEST_ANGANG, 	     //暗杠
		ASS_REQUEST_ZIMO, 	     //自摸
		ASS_REQUEST_QUIT, 	     //退出
		ASS_REQUEST_TING, 	     //听牌
		ASS_REQUEST_PEIDANPAI, 	     //配单牌
		ASS_REQUEST_PEISHOUPAI,     //配手牌
		ASS_REQUEST_KTANGANG, 	     //扣听暗杠
        ASS_REQUEST_HUPAI, 		     //胡牌
		ASS_REQUEST_TINGPAI,     //听牌
		/// <summary>
		/// Pinned at 19, which leaves 15 through 18 unnamed; ASS_GAME_PEIPAI follows as 20.
		/// </summary>
		ASS_REQUEST_SENDLASTCARD = 19,  //服务器发结牌或局部牌信息
		
		ASS_GAME_PEIPAI
		
	};

}
