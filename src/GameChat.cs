/// <summary>
/// Wraps one chat text string in a mutable str property.
/// </summary>
public class GameChat
{
    public GameChat(string str)
    {
        _str = str;
    }
    private string _str;

    public string str
    {
        set { _str = value; }
        get { return _str; }
    }
}
