using UnityEngine;
using System;

/// <summary>
/// Classic mode's stage machine. Each stage that ends moves ApplicationModel.levelStage on and
/// announces the level up and the transition to the next stage; after the last stage the game is
/// over and the orange's outro (and its high score line) are announced.
/// </summary>
public class StateManager : MonoBehaviour
{
	public static StateManager s_Instance;
	
	public static Action BoardEnter;
	public static Action LevelUp;
	public static Action NewHS;
	public static Action OrangeOutro;
	
	/// <summary>
	/// The orange's dialog lines: the same event as the mistletoe's convo.
	/// </summary>
	public static Mistletoe.MistletoeAudioDelegate PlayDialogAudio
	{
		get { return Mistletoe.PlayMistletoeConvoAudio; }
		set { Mistletoe.PlayMistletoeConvoAudio = value; }
	}
	
	public const int LAST_STAGE = 5;
	
	private bool gameOver = false;
	
	void Awake()
	{
		s_Instance = this;
	}
	
	public bool GameOver()
	{
		return gameOver;
	}
	
	public void StageManager( object stageData )
	{
		if( gameOver )
			return;
		if( ApplicationModel.levelStage < LAST_STAGE )
		{
			ApplicationModel.levelStage++;
			if( LevelUp != null )
				LevelUp();
			if( DynamicTransitionManager.DynamicTranitionComplete != null )
				DynamicTransitionManager.DynamicTranitionComplete( ApplicationModel.levelStage );
			return;
		}
		gameOver = true;
		if( OrangeOutro != null )
			OrangeOutro();
		if( ApplicationModel.isHighScore && NewHS != null )
			NewHS();
	}
}
