/// <summary>
/// Where the audio resources that are loaded on demand are found.
/// </summary>
public static class OnDemandRemoteResources
{
	public const string RESOURCE_PATH_AUDIO = "Audio/";
}
