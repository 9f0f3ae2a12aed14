/// <summary>
/// A cutting board countdown with a time limit, which can be paused.
/// </summary>
public class CuttingBoard_Timer {
	public float timeLimit;
	public bool isPaused = false;
	
	public void Pause() {
		isPaused = true;
	}
}
