/// <summary>
/// A gameplay event: when it happened and what it was.
/// </summary>
public class utGamePlayEvent
{
    public readonly float time;
    public readonly string name;

    public utGamePlayEvent(float time, string name)
    {
        this.time = time;
        this.name = name;
    }
}
