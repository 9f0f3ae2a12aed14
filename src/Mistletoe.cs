/*
 * Drives a single mistletoe object and the stocking it owns. Awake claims the static instance,
 * places the object at its non-scrolling position and fills a table of 14 convo flags.
 * SpawnMistletoe plays the in animation and sound and asks the handler on PlayMistletoeConvoAudio
 * to play the convo at the mistletoe spawn index. It then resets the stocking and raises
 * StartGameplay with the stocking spawn index, so StartMistletoeGamePlay must have set both
 * indexes first. A board shutdown or the stocking's own end event plays the stocking out animation
 * and raises EndGamePlay, and a shutdown also plays the mistletoe out animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mistletoe : MonoBehaviour
{
	/// <summary>
	/// Invoked without a null check by StartMistletoeDialog, so a handler must be attached before
	/// the mistletoe spawns.
	/// </summary>
	public static MistletoeAudioDelegate PlayMistletoeConvoAudio;
	/// <summary>
	/// Raised by SpawnStocking with the stocking spawn index; Stocking subscribes
	/// StartStockingGameplay to it.
	/// </summary>
	public static MistletoeStartGameplay StartGameplay;
	/// <summary>
	/// Raised after the stocking out animation starts, whether from a shutdown or from
	/// Stocking.EndGamePlay.
	/// </summary>
	public static MistletoeGameplay EndGamePlay;
	/// <summary>
	/// Set by the first Awake; any later instance destroys its own GameObject.
	/// </summary>
	public static Mistletoe s_Instance = null;
    public ParticleSystem poof;
	public Renderer meshRenderer;
    public Stocking stocking;
    public PackedSprite mySprite;    
    public AudioClip[] voOrangeInteraction;
    public AudioClip[] voBehold;
    /// <summary>
    /// Keys 1 to 14, filled in Awake; only key 9 starts true.
    /// </summary>
    Dictionary<int, bool> mistletoeClipOrangeInitiation;
    
	private AudioClip currAudioClip;
    private Transform myTransform;
    private Transform poofTransform;
	
	private bool systemActive = false;
    /// <summary>
    /// Set true together with stockingShutdownActive in ShutdownSystem.
    /// </summary>
    private bool mistletoeShutdownActive = false;
    private bool stockingShutdownActive = false;
    private bool stockingActive = false;
    private bool systemAudioComplete = false;
    
    private int currentConvoIndex = 0;
    
    private AnimatePosition animPos = null;
    /// <summary>
    /// Taken from the first and second entries of the array given to StartMistletoeGamePlay.
    /// </summary>
    private int mistletoeSpawnIndex = 0;
    private int stockingSpawnIndex = 0;
    	
	public delegate void MistletoeAudioDelegate( int convoIndex, bool dispatchCompleteEvent);
	public delegate void MistletoeGameplay();
	public delegate void MistletoeStartGameplay( int spawnIndex );
	
	/// <summary>
	/// Each subscription is removed in OnDisable, so a disabled mistletoe gets no shutdown,
	/// stocking-end or audio events.
	/// </summary>
	void OnEnable()
	{
		BoardManager.ShutdownSystem += ShutdownSystem;
		Stocking.EndGamePlay += StockingEndGamePlay;
		Orange.MistletoeAudioComplete += MistletoeAudioComplete;
	}
	
	void OnDisable()
	{
		BoardManager.ShutdownSystem -= ShutdownSystem;
		Stocking.EndGamePlay -= StockingEndGamePlay;
		Orange.MistletoeAudioComplete -= MistletoeAudioComplete;
	}
	
	void Start()
	{
	}
	
	void Awake()
	{
        // Destroy takes effect at the end of the frame, so the rest of Awake still runs on a
        // duplicate.
        if ( s_Instance == null )
            s_Instance = this;
        else if ( s_Instance != this )
            Destroy( this.gameObject );
            
        myTransform = transform;
        poofTransform = poof.transform;
        
        animPos = GetComponent<AnimatePosition>();
        // Keeps the current z and takes x and y from AnimatePosition.notScrolling, so
        // AnimatePosition must be on the same GameObject.
        Vector3 theStartPos = new Vector3( animPos.notScrolling.x, animPos.notScrolling.y, myTransform.localPosition.z );
        myTransform.localPosition = theStartPos;
        
        mistletoeClipOrangeInitiation = new Dictionary<int, bool>();
        mistletoeClipOrangeInitiation.Add( 1, false );
        mistletoeClipOrangeInitiation.Add( 2, false );
        mistletoeClipOrangeInitiation.Add( 3, false );
        mistletoeClipOrangeInitiation.Add( 4, false );
        mistletoeClipOrangeInitiation.Add( 5, false );
        mistletoeClipOrangeInitiation.Add( 6, false );
        mistletoeClipOrangeInitiation.Add( 7, false );
        mistletoeClipOrangeInitiation.Add( 8, false );
        mistletoeClipOrangeInitiation.Add( 9, true );
        mistletoeClipOrangeInitiation.Add( 10, false );
        mistletoeClipOrangeInitiation.Add( 11, false );
        mistletoeClipOrangeInitiation.Add( 12, false );
        mistletoeClipOrangeInitiation.Add( 13, false );
        mistletoeClipOrangeInitiation.Add( 14, false );        
	}
	
	private void StartMistletoeGamePlay( int[] validSpawnIndexes )
	{
        systemActive = true;
        
        // The array needs at least two entries, or indexing throws; entry 0 picks the convo and
        // entry 1 goes to the stocking.
        mistletoeSpawnIndex = validSpawnIndexes[0];
        stockingSpawnIndex = validSpawnIndexes[1];
	}

    private void SpawnMistletoe()
    {
   		const string theAnim = "MistletoeAnimation";
		Animation anim = myTransform.GetComponent<Animation>();
		// Play is skipped while any clip on this Animation is still playing, so a spawn during
		// another animation shows no in animation.
		if( !anim.isPlaying )
			anim.Play( theAnim );
        
        StartMistletoeDialog();
		AudioManager.Play2DAudio( AudioManager.EffectsAudio, "Mistletoe", null, false );
		
		// The stocking starts in the same frame, after the dialog and sound are requested.
		SpawnStocking();
    }
    
    private void DespawnMistletoeDueToShutdown()
    {
        // Ends the stocking first, which also raises EndGamePlay, before the mistletoe's own out
        // animation is started.
        StockingEndGamePlay();

		const string theAnim = "MistletoeOutAnimation";
		Animation anim = myTransform.GetComponent<Animation>();
		// ClampForever holds the last frame of the out animation instead of looping or resetting.
		anim.wrapMode = WrapMode.ClampForever;
		if( !anim.isPlaying )
			anim.Play( theAnim );
    }
    
    private void StartMistletoeDialog()
    {
        // The true flag asks the handler to report completion when the line ends.
        PlayMistletoeConvoAudio( mistletoeSpawnIndex, true );
    }
    
    private void SpawnStocking()
    {
        stocking.Init();
        if( StartGameplay != null )
            StartGameplay( stockingSpawnIndex );
    }
    
    private void ShutdownSystem( int zone )
    {
        // Any zone value leads to the same shutdown of both the mistletoe and the stocking.
        mistletoeShutdownActive = stockingShutdownActive = true;
        DespawnMistletoeDueToShutdown();
    }
    
    private void StockingEndGamePlay()
    {
		const string theAnim = "StockingOutAnimation";
		// The out animation belongs to the stocking's GameObject, not this one.
		Animation anim = stocking.gameObject.GetComponent<Animation>();
   		anim.wrapMode = WrapMode.ClampForever;
		if( !anim.isPlaying )
			anim.Play( theAnim );

        if( EndGamePlay != null )
        	EndGamePlay();
    }
    
    private void MistletoeAudioComplete( bool dispatchComplete )
    {
        // Only records the flag; nothing else is started here.
        systemAudioComplete = dispatchComplete;
    }
}
