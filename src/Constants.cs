/// <summary>
/// Parts of timer names.
/// </summary>
public static class Constants
{
    public const string dot = ".";
    public const string myOrange = "Orange";
}
