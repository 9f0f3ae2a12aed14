using UnityEngine;

/// <summary>
/// The score of a classic fruit: its running points, the text that shows its balloon score, and its
/// fruit data (talk lines and ball colour).
/// </summary>
public class Scorable : MonoBehaviour {
	public int myPoints;
	public SpriteText scoreTextSprite;
	public Scorable_FruitData myFruit = new Scorable_FruitData();
	
	public int points {
		get { return myPoints; }
	}
}

[System.Serializable]
public class Scorable_FruitData {
	public string[] VoTalk = new string[0];
	public Color ballColor;
}
