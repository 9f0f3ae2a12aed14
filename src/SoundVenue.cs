/// <summary>
/// Where a sound plays.
/// </summary>
public static class SoundVenue
{
    public const string Zen = "Zen";
}
