/// <summary>
/// 手牌移动动画事件的参数; the numbers of Main.MoveEnd (1 right, 2 opposite, 3 left).
/// </summary>
public enum PaiMove
{
	RightMoveActiveEvent = 1,	//右边
	DmMoveActiveEvent = 2,		//对面
	LeftMoveActiveEvent = 3,	//左边
}
