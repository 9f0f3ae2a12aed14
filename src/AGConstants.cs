/// <summary>
/// Game Center ids: the leaderboard and the achievements for points, stages and accuracy.
/// </summary>
public static class AGConstants
{
	/// <summary>
	/// Every id below is a dotted string grouped by its prefix; Leaderboard is nested inside
	/// Achievement even though it holds the leaderboard id, so callers reach it as
	/// AGConstants.Achievement.Leaderboard.KEY_LEADERBOARD.
	/// </summary>
	public static class Achievement
	{
		public static class Leaderboard
		{
			public const string KEY_LEADERBOARD = "leaderboard.score";
		}
		
		/// <summary>
		/// Each point key's suffix matches the number in its name.
		/// </summary>
		public static class Points
		{
			public const string KEY_100PTS = "points.100";
			public const string KEY_1000PTS = "points.1000";
			public const string KEY_5000PTS = "points.5000";
		}
		
		/// <summary>
		/// Stage keys begin at stage 2; there is no key for stage 1.
		/// </summary>
		public static class Progress
		{
			public const string KEY_STAGE2 = "progress.stage2";
			public const string KEY_STAGE3 = "progress.stage3";
			public const string KEY_STAGE4 = "progress.stage4";
			public const string KEY_STAGE5 = "progress.stage5";
			public const string KEY_STAGE6 = "progress.stage6";
		}
		
		/// <summary>
		/// The ids here carry no thresholds; whatever awards them decides when each one is earned.
		/// </summary>
		public static class Accuracy
		{
			public const string KEY_BAD_EGG = "accuracy.badegg";
			public const string KEY_ASPIRING = "accuracy.aspiring";
			public const string KEY_DECENT = "accuracy.decent";
			public const string KEY_ABOVE_AVERAGE = "accuracy.aboveaverage";
			public const string KEY_SO_CLOSE = "accuracy.soclose";
			public const string KEY_ALMOST_PERFECT = "accuracy.almostperfect";
		}
	}
}
