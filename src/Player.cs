/// <summary>
/// A player at the table; a UserInfo with nothing added.
/// </summary>
public class Player : UserInfo
{
}
