/// <summary>
/// The app's model of the last game: score, kills, hit and miss counters, accuracy, stage reached,
/// high score flag, results prompt and the platform profile.
/// </summary>
public static class ApplicationModel
{
	public static int SCORE;
	public static bool isHighScore;
	public static int levelStage;
	public static float MONKEYDRAMA_ACCURACY;
	public static int MONKEYDRAMA_HIT_ORANGE_AVATAR_COUNTER;
	public static int MONKEYDRAMA_MISS_ORANGE_AVATAR_COUNTER;
	public static int MONKEYDRAMA_APPLE_KILLS;
	public static int MONKEYDRAMA_BANANA_KILLS;
	public static int MONKEYDRAMA_TOMATO_KILLS;
	public static int MONKEYDRAMA_CANTALOUPE_KILLS;
	public static int MONKEYDRAMA_PINEAPPLE_KILLS;
	public static int MONKEYDRAMA_STRAWBERRY_KILLS;
	public static int MONKEYDRAMA_FIGGLECORN_KILLS;
	public static string MONKEYDRAMA_PRIMARYPROMPT = "";
	public static object platformProfile;
}
