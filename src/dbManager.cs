using System.Collections.Generic;

/// <summary>
/// The game's bridge to the app that embeds it: posted messages are kept in order for that app,
/// and "UpdateScore" adds to the game's score.
/// </summary>
public class dbManager
{
	public static dbManager instance = new dbManager();
	
	public List<string> messages = new List<string>();
	public bool inFront = false;
	
	public void PostMessage(string messageName) {
		messages.Add(messageName);
	}
	
	public void PostMessage(string messageName, int value) {
		messages.Add(messageName + " " + value);
		if( messageName == "UpdateScore" )
			ApplicationModel.SCORE += value;
	}
	
	public void ToFront() {
		inFront = true;
	}
}
