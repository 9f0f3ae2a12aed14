/// <summary>
/// The badges earned.
/// </summary>
public static class Badge_Manager
{
    public static Badge_Manager_ZenBadges myZenBadges = new Badge_Manager_ZenBadges();
}
