using UnityEngine;

/// <summary>
/// Global game state: pause, the Zen configuration and the live configuration, and the timer
/// container of each object.
/// </summary>
public static class Game
{
    public static bool Pause;
    public static int zenConfig;
    public static int liveConfig;

    /// <summary>
    /// The timer container of the object; its ultimate timer is added on first use.
    /// </summary>
    public static utComponentContainer ComponentUltimateTimer(GameObject go)
    {
        utUltimateTimer timer = go.GetComponent<utUltimateTimer>();
        if (timer == null)
            timer = go.AddComponent<utUltimateTimer>();
        return utComponentContainer.GetContainer(timer);
    }
}
