using UnityEngine;

/// <summary>
/// Present only in challenge mode; its instance tells the other scripts which mode is running.
/// </summary>
public class ModeChallenge : MonoBehaviour
{
	public static ModeChallenge s_Instance;
	
	void Awake()
	{
		s_Instance = this;
	}
}
