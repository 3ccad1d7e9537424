/// <summary>
/// 道具 (GetPropNumResult.propID); the numbers are those of ShopDefine.PropID.
/// </summary>
public enum PropType
{
	Laba = (int)ShopDefine.PropID.Small_Speaker,	//小喇叭
}
