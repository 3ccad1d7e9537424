/// <summary>
/// 飘听类型 (LanPaiAction.lanPaiPiaoTingType); 0 to 4 are the piao-ting kinds.
/// </summary>
public enum MingTangType
{
	不是漂听 = 255,
}
