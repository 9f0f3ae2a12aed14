/// <summary>
/// Gameplay flags.
/// </summary>
public static class GameplayManager
{
    public static bool isTutorial;
}
