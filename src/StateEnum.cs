/// <summary>
/// Empty class that only has a parameterless constructor and holds no state.
/// </summary>
public class StateEnum
{

    public StateEnum()
    {
    }
}
