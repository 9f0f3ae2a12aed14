/// <summary>
/// Progress handed over by an external package: a positive index picks the ad's own voice line,
/// which plays once.
/// </summary>
public static class ExternalPackageProgressStore
{
	public static int s_AdSpecificVOIndex = 0;
	
	public static void VOPlayed()
	{
		s_AdSpecificVOIndex = 0;
	}
}
