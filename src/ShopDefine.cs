using UnityEngine;

public class ShopDefine{
	public ShopDefine(){}
	/// <summary>
	/// These values match CategoryID member for member; change both together.
	/// </summary>
	public enum PropType{
		形象 = 1,
		麻将专用 = 7,
		消耗品 = 8,
	}
	/// <summary>
	/// Values are explicit and not in declaration order (19 comes before 18). A new member needs
	/// its own unused number.
	/// </summary>
	public enum PropID{
	    Small_Speaker = 14,//小喇叭
		Big_Speaker = 16,//大喇叭
		ZuanJie_Man=17,//钻戒
		ZuanJie_Woman=19,//钻戒
		MyWatch=18,//手表
		Tatto_Man=20,//纹身
		Tatto_Woman=21,//纹身
		FoZhu_Man=22,//佛珠
		ShouLian_Woman=23,//首链
		Watch_Woman=24,//手表
		PiHuWan_Man=25,//琵琶弯
		WanWatch_Woman=26,//手表
		Fingernail_Blue=27,//蓝指甲
		Fingernail_Red=28,//红指甲
		Fingernail_Yellow=29,//黄指甲
		/// <summary>
		/// 戒指男
		/// </summary>
		kullou_ring=30,
		ying_ring=31,
		yinyang_ring=32,
		gutou_ring=33,
		lv_ring=34,
		gold_ring=35,
		glodbule_ring=36,
		yanjing_ring=37,
		xinxing_ring=38,
		mao_ring=39,
		ciqi_ring=40,
		goldfloer_ring=41,
		maonao_ring=42,
		redF_ring=43,
		zihua_ring=44,
		start_s_ring=45,
		longbanzhi_ring=46,
		banzhi_ring=47,
		/// <summary>
		/// 手表男
		/// </summary>
		pibiao_watch=48,
		dianzibiao_watch=49,
		/// <summary>
		/// 手链女
		/// </summary>
		jinshe_shoulian=50,
		pengke_shoulian=51,
		jiaoquan2_shoulian=52,
		heart_shoulian=53,
		fangxing_shoulian=54,
		jiaoquan1_shoulian=55,
		jiaodai_shoulian=56,
		start_shoulian=57,
		hudie_shoulian=58,
		Prop_59=59,
		Prop_60=60,
		Prop_61=61,
		Prop_62=62,
		Prop_63=63,
		Prop_64=64,
		Prop_65=65,
		Prop_66=66,
		Prop_67=67,
		Prop_68=68,
		/// <summary>
		/// 纹身男
		/// </summary>
		Tatto_Man1=69,
		Tatto_Man2=70,
		Tatto_Man3=71,
		Tatto_Man4=72,
		Tatto_Man5=73,
		Tatto_Man6=74,
		Tatto_Man7=75,
		Tatto_Man8=76,
		Tatto_Man9=77,
		Tatto_Man10=78,
		Tatto_Man11=79,
		Tatto_Man12=80,
		Tatto_Man13=81,
		Tatto_Man14=82,
		Tatto_Man15=83,
		Tatto_Man16=84,
		Tatto_Man17=85,
		Tatto_Man18=86,
		/// <summary>
		/// 纹身女
		/// </summary>
		Tatto_Woman1=87,
		Tatto_Woman2=88,
		Tatto_Woman3=89,
		Tatto_Woman4=90,
		Tatto_Woman5=91,
		Tatto_Woman6=92,
		Tatto_Woman7=93,
		Tatto_Woman8=94,
		Tatto_Woman9=95,
		Prop_96=96,
		Prop_97=97,
		Prop_98=98,
		Prop_99=99,
		Prop_100=100,
		Prop_101=101,
		xiuzi_point=102,	
				
	}
	/// <summary>
	/// 71–78 are also PropID values, but these are a separate set of type codes.
	/// </summary>
	public enum MaJiangZhuanYongType{
		纹身 = 71,
		戒指 = 72,
		手指甲=73,
		腕 = 74,
		拇指=75,
		食指=76, 
		无名指=77,
		小指=78,		
		/// <summary>
		/// The shop pages list the ring and wrist props under these names; each is the same prop
		/// type as the member it is set to.
		/// </summary>
		竖直拍=拇指,
		枸杞树=食指,
		劣质茶壶=无名指,
		纸杯=小指,
		茶壶=腕,
	}
	/// <summary>
	/// EShopPropList.categoryID; the same numbers as PropType.
	/// </summary>
	public enum CategoryID{
		形象 = 1,
		麻将装备 = 7,
		消耗品 = 8,
	}
}
