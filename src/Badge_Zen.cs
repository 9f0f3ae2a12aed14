/// <summary>
/// Zen mode's badges.
/// </summary>
public enum Badge_Zen
{
    Balloon,
    Combo,
    Figgleporter,
    Marshmallow,
    Microwave,
    Squash,
}
