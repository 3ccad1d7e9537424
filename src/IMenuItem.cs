/// <summary>
/// 菜单项接口
/// </summary>
public interface IMenuItem
{
	/// <summary>
	/// 用于绘制菜单
	/// </summary>
	void draw();
	/// <summary>
	/// 执行菜单命令
	/// </summary>
	void execute();
}
