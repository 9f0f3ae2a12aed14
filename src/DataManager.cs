using UnityEngine;

/// <summary>
/// Classic mode's data: the confetti colour of a completed level, the points a kill is worth on each
/// stage, and the nuke multiplier of the last microwave nuke.
/// </summary>
public class DataManager : MonoBehaviour {
	// Our singleton (yay) instance
	public static DataManager s_Instance;
	
	public Color completedLevelFruitConfettiColor;
	public int[] levelPoints = new int[] { 10, 20, 30, 40, 50, 60 };
	public int pointsToNuke = 1;
	
	public void Awake() {
		s_Instance = this;
	}
	
	public int GetLevelPoints() {
		return levelPoints[ApplicationModel.levelStage];
	}
}
