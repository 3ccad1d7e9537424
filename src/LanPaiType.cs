/// <summary>
/// 多选栏牌的种类 (MoreSelectAction.MoreLanPaiType)
/// </summary>
public enum LanPaiType
{
	ChiPai = 0,			//吃牌
	AnGang = 1,			//暗杠
	KouTingAnGang = 2,	//扣听暗杠
	MingGang = 3,		//明杠(坚杠)
}
