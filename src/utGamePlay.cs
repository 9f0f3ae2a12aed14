using System.Collections.Generic;

/// <summary>
/// The Zen game's clock (seconds of play) and its log of gameplay events.
/// </summary>
public class utGamePlay
{
    public float currTime;
    public readonly List<utGamePlayEvent> events = new List<utGamePlayEvent>();

    public void AddEvent(utGamePlayEvent gameplayEvent)
    {
        events.Add(gameplayEvent);
    }
}
