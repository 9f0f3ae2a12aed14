/*
 * Voices the orange character: OnEnable subscribes to many game events, each handler picks a clip
 * and plays it on the shared voice channel after a short delay, and Update animates the mouth by
 * myState. Convo lines go through PlayMistletoeAudio, which waits 4 seconds, plays an entry of
 * voMistletoeInteraction and can raise MistletoeAudioComplete once the voice channel is silent.
 * Other lines set currAudioClip and call PlayOrangeAudio, which reads the field only after 0.2 s,
 * so a later assignment in that window changes what an earlier call plays. Per-fruit flags
 * alternate so that servings of a fruit take turns between a response and a welcome line.
 */
using UnityEngine;
using System.Collections;

public class Orange : MonoBehaviour
{
    /// <summary>
    /// The flag is always passed as true, by PlayMistletoeAudioCo.
    /// </summary>
    public delegate void OrangeAudioComplete( bool dispatchCompleteEvent );
    
    /// <summary>
    /// Raised only when a convo line started with dispatchEvent true has finished; Mistletoe
    /// subscribes to it.
    /// </summary>
    public static OrangeAudioComplete MistletoeAudioComplete;
    /// <summary>
    /// Picks the mouth frames in Update: 0 shows frame 1, 1 to 3 pick between two frames each, and
    /// other values leave the frame alone.
    /// </summary>
    public int myState;
	public static Orange s_Instance = null;
	public PackedSprite mySprite;    
    public GameObject cuttingBoard;
    private bool mouthMove = false;
    
    /// <summary>
    /// These are not randomised in this class; rndBlenderEnter, rndFlickDelay and rndGenericKill
    /// serve as fixed indexes into voBlenderEnter, voFruitWelcome and voGameOver.
    /// </summary>
    public int rndFruitServed;
    public int rndFlickDelay;
    public int rndBlenderEnter;
    public int rndBlenderDone;
    public int rndGenericKill;

    public AudioClip[] voRSG;
    public AudioClip[] voFruitWelcome;
    
    public AudioClip[] voBlenderEnter;
    public AudioClip[] voStockingEnter;
    public AudioClip[] voBuddyTalk;
    public AudioClip[] voGameOver;
    /// <summary>
    /// Indexed by convo number; calls here use indexes up to 13, so it needs at least 14 clips.
    /// </summary>
    public AudioClip[] voMistletoeInteraction;
    
    public AudioClip voBuddyHit;
    public AudioClip voBankShot;
    public AudioClip voBoardEnter;
    public AudioClip voMegaBonus;
    public AudioClip voLevelUp;
    public AudioClip voNewHS;
    public AudioClip voBalloonEnter;
    public AudioClip voBalloonBonus;
    public AudioClip voHolidayBonus;
    public AudioClip voMicroOpen;

    private AudioClip currAudioClip;
    
    /// <summary>
    /// Each FruitServed call for a fruit flips its flag, alternating a response with a no-response
    /// welcome line.
    /// </summary>
    private bool appleServed = false;
    private bool bananaServed = false;
    private bool tomatoServed = false;
    private bool cantaloupeServed = false;
    private bool pineappleServed = false;
    private bool strawberryServed = false;
    private bool holidayServed = false;
    private bool figglecornServed = false;
    private bool specialServed = false;
    private bool squashServed = false;
    
    private Fruit fruitToRespond;
    private bool fruitResponse = false;
    
    /// <summary>
    /// Every subscription here has a matching removal in OnDisable; a new handler must be added to
    /// both lists.
    /// </summary>
    void OnEnable()
    {
        DynamicTransitionManager.DynamicTranitionComplete += RSG;
        CuttingBoard.FruitServed += FruitServed;
        BuddyCatch.OrangeBuddy += BuddyHit;
        Fruit.HolidayScore += HolidayScore;
        Fruit.OnBalloonScore += BalloonScore;
        Balloon.BalloonEnter += BalloonEnter;
        BlenderBase.BlenderEnter += BlenderEnter;
        StateManager.BoardEnter += BoardEnter;
        StateManager.OrangeOutro += GameOver;
        StateManager.LevelUp += LevelUp;
        StateManager.NewHS += NewHS;
        StateManager.PlayDialogAudio += PlayMistletoeAudio;
        // NukoMicro.mouthMove calls the parameterless PlayOrangeAudio, which replays whatever
        // currAudioClip holds.
        NukoMicro.mouthMove += PlayOrangeAudio;
        BoardManager.CabinetOpened += CabinetOpened;
        CuttingBoard.SquashServed += SquashServed;
        
    }
    
    void OnDisable()
    {
        DynamicTransitionManager.DynamicTranitionComplete -= RSG;
        CuttingBoard.FruitServed -= FruitServed;
        BuddyCatch.OrangeBuddy -= BuddyHit;
        Fruit.HolidayScore -= HolidayScore;
        Fruit.OnBalloonScore -= BalloonScore;
        Balloon.BalloonEnter -= BalloonEnter;
        BlenderBase.BlenderEnter -= BlenderEnter;
        StateManager.BoardEnter -= BoardEnter;
        StateManager.OrangeOutro -= GameOver;
        StateManager.LevelUp -= LevelUp;
        StateManager.NewHS -= NewHS;
        StateManager.PlayDialogAudio -= PlayMistletoeAudio;
        NukoMicro.mouthMove -= PlayOrangeAudio;
        BoardManager.CabinetOpened -= CabinetOpened;
        CuttingBoard.SquashServed -= SquashServed;
        
    }
    
    // Use this for initialization
    public void Awake()
    {
        // The first instance claims s_Instance; a later one destroys its GameObject at the end of
        // the frame.
        if ( s_Instance == null )
            s_Instance = this;
        else if ( s_Instance != this )
            Destroy( this.gameObject );
        
        AnimatePosition animPos = GetComponent<AnimatePosition>();
        // Starts at AnimatePosition.notScrolling x and y, keeping the current z.
        transform.localPosition = new Vector3( animPos.notScrolling.x, animPos.notScrolling.y, transform.localPosition.z );
    }
    
    public void Update()
    {
        // Runs every frame, so states 1 to 3 pick a new random mouth frame each frame.
        switch( myState ) {
            case 0:
                mySprite.SetFrame( 1 );
                break;
            case 1:
                // Each case alternates between its two mouth frames: 7 or 8, 3 or 4, 5 or 6.
                mySprite.SetFrame( Random.Range( 7, 9 ) );
                break;
            case 2:
                mySprite.SetFrame( Random.Range( 3, 5 ) );
                break;
            case 3:
                mySprite.SetFrame( Random.Range( 5, 7 ) );
                break;
        }
    }

    public void Init()
    {
        GetComponent<ObjectVisibility>().ToggleForSeconds( 5.0f, true, 0.5f, new Color( 1,1,1,0), true );
        PlayMistletoeAudio( 3, false );   
    }
    
    public void RSG( int theStage )
    {
        StartCoroutine( PlayRSG( theStage ) );
    }

    private void SquashServed()
    {
        squashServed = true;
    }
    
    public void FruitServed( int theFruit, GameObject fruitServed )
    {
        // Integer Random.Range excludes its max, so randomFruitRsp is always 0 and rndFlickVO is 1
        // or 2.
        int randomFruitRsp = Random.Range( 0, 1 );
        int rndFlickVO = Random.Range( 1, 3 );
        
        // Cases 0 to 5 skip pieces named Fig or FigThief; 3 always queues convo 13; 6 and 7
        // alternate with no name check; 8 queues convo 9; 9 queues convo 4 only while squashServed
        // is false, which SquashServed also sets.
        switch( theFruit ) {
            case 0:
                if ( fruitServed.name != "Fig" && fruitServed.name != "FigThief" ) {
                    // First apple: flag false, set true and respond; second apple: flag true,
                    // reset and play the welcome line; the third responds again. Each break leaves
                    // the switch.
                    if ( appleServed == false ) {
                        appleServed = true;
                        PlayOrangeAudioFruitServed( fruitServed );
                        break;
                    }
                    if ( appleServed == true ) {
                        appleServed = false;
                        PlayOrangeAudioFruitServedNoResponse();
                        break;
                    }
                }
                break;
            case 1:
                if ( fruitServed.name != "Fig" && fruitServed.name != "FigThief" ) {
                    if ( bananaServed == false ) {
                        bananaServed = true;
                        PlayOrangeAudioFruitServed( fruitServed );
                        break;
                    }
                    if ( bananaServed == true ) {                    
                        bananaServed = false;
                        PlayOrangeAudioFruitServedNoResponse();
                        break;
                    }
                }
                break;
            case 2:
                if ( fruitServed.name != "Fig" && fruitServed.name != "FigThief" ) {
                    if ( tomatoServed == false ) {
                        tomatoServed = true;
                        PlayOrangeAudioFruitServed( fruitServed );
                        break;
                    }
                    if ( tomatoServed == true ) {                                    
                        tomatoServed = false;
                        PlayOrangeAudioFruitServedNoResponse();
                        break;
                    }
                }
                break;
            case 3:
                if ( fruitServed.name != "Fig" && fruitServed.name != "FigThief" ) {
                    //note default case. default response is for cantaloupes only
                    mySprite.CurrentAnimation.framerate = 20f;
                    PlayMistletoeAudio( 13, false );
                    break;
                }
                break;
            case 4:
                if ( fruitServed.name != "Fig" && fruitServed.name != "FigThief" ) {
                    if ( pineappleServed == false ) {
                        pineappleServed = true;
                        PlayOrangeAudioFruitServed( fruitServed );
                        break;
                    }
                    if ( pineappleServed == true ) {                    
                        pineappleServed = false;
                        PlayOrangeAudioFruitServedNoResponse();
                        break;
                    }
                }
                break;
            case 5:
                if ( fruitServed.name != "Fig" && fruitServed.name != "FigThief" ) {
                    if ( strawberryServed == false ) {
                        strawberryServed = true;
                        PlayOrangeAudioFruitServed( fruitServed );
                        break;
                    }
                    if ( strawberryServed == true ) {
                        strawberryServed = false;
                        PlayOrangeAudioFruitServedNoResponse();
                        break;
                    }
                }
                break;
                
            case 6:
                if ( holidayServed == false ) {
                    holidayServed = true;
                    PlayOrangeAudioFruitServed( fruitServed );
                    break;
                }
                if ( holidayServed == true ) {
                    holidayServed = false;
                    PlayOrangeAudioFruitServedNoResponse();
                    break;
                }
                break;
            case 7:
                if ( figglecornServed == false ) {
                    figglecornServed = true;
                    PlayOrangeAudioFruitServed( fruitServed );
                    break;
                }
                if ( figglecornServed == true ) {
                    figglecornServed = false;
                    PlayOrangeAudioFruitServedNoResponse();
                    break;
                }
                break;
            case 8:
                // Also records the served fruit and sets fruitResponse, as
                // PlayOrangeAudioFruitServedCo does.
                PlayMistletoeAudio( 9, false );
                fruitToRespond = fruitServed.GetComponent<Fruit>();
                fruitResponse = true;
                break;
            case 9:
                if ( squashServed == false ) {
                    // The squash timer limit becomes 17.3 measures in seconds; at 2 s per measure
                    // that is 34.6 s.
                    float tInitDelay = TimingManager.SecPerMeasure * 17.3f;
                    squashServed = true;
                    cuttingBoard.GetComponent<CuttingBoard>().squashTimer.timeLimit = tInitDelay;
                    PlayMistletoeAudio( 4, false );
                    break;
                }
                break;
        }
    }
    
    public void BlenderEnter( string theFruit, bool isBank )
    {
        switch( theFruit )
        {
            // Every string reaches default, so theFruit does not change the outcome.
            default :
                // 0 or 1, since the integer max is exclusive; it only picks the sound name, and
                // both names play voBankShot.
                int rndOrangeVt = Random.Range( 0, 2 );
                // rndBlenderEnter is a fixed index, so every blender entry uses the same clip
                // while that field is unchanged.
                currAudioClip = voBlenderEnter[rndBlenderEnter];
                PlayOrangeAudio();

                // The bank-shot clip plays at once, while the orange line queued just above waits
                // 0.2 s, so the bank shot starts first.
                if ( isBank == true )
                    if ( rndOrangeVt == 0 )
                        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "OrangeBankShot01", voBankShot, false );
                    else
                        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "OrangeBankShot02", voBankShot, false );
                break;
        }
    }
    
    public void StockingEnter( string theFruit, bool isBank )
    {
        switch( theFruit )
        {
            default :
				// Any clip may be chosen. An empty array throws.
				currAudioClip = voStockingEnter[Random.Range( 0, voStockingEnter.Length )];
                PlayOrangeAudio();
                int rndOrangeVt = Random.Range( 0, 2 );    
                if ( isBank == true )
                    if ( rndOrangeVt == 0 )
                        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "OrangeBankShot01", voBankShot, false );
                    else
                        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "OrangeBankShot02", voBankShot, false );
                break;
        }
    }
    
    public void BoardEnter()
    {
  		// Only stores the clip; a later PlayOrangeAudio call, such as from NukoMicro.mouthMove,
  		// plays it.
  		currAudioClip = voBoardEnter;
    }
    
    public void CabinetOpened()
    {
        // Waits 0.5 s, then plays voMicroOpen through the 0.2 s delayed path, 0.7 s in all.
        StartCoroutine( CabinetOpenedOrangeDialog( 0.5f ) );
    }
    
    public void BuddyHit()
    {
        // Reads the BuddyCatch singleton; buddy 1 gets convo 6, any other buddy a random
        // stocking-enter clip.
        switch( BuddyCatch.s_Instance.buddyID )
        {
            case 1:
                PlayMistletoeAudio( 6, false );
                break;
            default:
                currAudioClip = voStockingEnter[Random.Range( 0, voStockingEnter.Length )];
                PlayOrangeAudio();
                break;
        }
    }
    
    public void VentEnter()
    {
        currAudioClip = voBoardEnter;

        PlayOrangeAudio();
        // Pauses both of the cutting board's timers along with playing the line.
        cuttingBoard.GetComponent<CuttingBoard>().squashTimer.Pause();
        cuttingBoard.GetComponent<CuttingBoard>().rsgTimer.Pause();
    }
    
    public void BalloonEnter()
    {
        currAudioClip = voBalloonEnter;

		StartCoroutine( PlayOrangeAudio( 0.2f ) );
    }
    
    public void BalloonScore()
    {
        PlayMistletoeAudio( 7, false );
    }
    
    /// <summary>
    /// The 0.2f argument is a float, so this starts the HolidayScore coroutine; the line plays
    /// about 0.4 s later, 0.2 s there plus 0.2 s in PlayOrangeAudio.
    /// </summary>
    public void HolidayScore()
    {
        StartCoroutine( HolidayScore( 0.2f ) );
    }
    
    /// <summary>
    /// playAudio does not change anything; this behaves exactly like the parameterless overload.
    /// </summary>
    public void HolidayScore( bool playAudio )
    {
        StartCoroutine( HolidayScore( 0.2f ) );
    }
    
    public void MicroOpen()
    {
        PlayMistletoeAudio( 1, false );
    }
    
    public void LevelUp()
    {
        // Uses the same convo line as the first squash serving.
        PlayMistletoeAudio( 4, false );
        
    }
    
    public void GameOver()    //Game over voice plays outside state manager
    {
        // rndGenericKill is a fixed index into voGameOver.
        currAudioClip = voGameOver[rndGenericKill];
        PlayOrangeAudio();
        
    }
    
    public void NewHS()
    {
        PlayMistletoeAudio( 8, false );
    }
    
    /// <summary>
    /// dispatchEvent is passed through; every direct call in this class passes false, so only the
    /// StateManager.PlayDialogAudio subscription can ask for a completion event.
    /// </summary>
    private void PlayMistletoeAudio( int convoIndex, bool dispatchEvent )
    {
        // All convo lines start after a 4-second delay.
        StartCoroutine( PlayMistletoeAudioCo( 4.0f, convoIndex, dispatchEvent ));
    }

    public void PlayOrangeAudio()
    {
        StartCoroutine( PlayOrangeAudio( 0.2f ) );
    }
    
    public void PlayOrangeAudioFruitServed( GameObject fruitServed )
    {
        StartCoroutine( PlayOrangeAudioFruitServedCo( 0.2f, fruitServed ) );
    }
    
    public void PlayOrangeAudioFruitServedNoResponse()
    {
        StartCoroutine( PlayOrangeAudioFruitServedNoResponseCo( 0.2f ) );
    }
    
    IEnumerator PlayRSG( int rsgStageID )
    {
        // Float Random.Range can return its max, so the max is reduced by 0.1 and floored: with 3
        // clips, 0 to 2.9 gives index 0, 1 or 2. An empty voRSG gives -1.
        int theRSG = Mathf.FloorToInt( Random.Range( 0.0f, voRSG.Length - 0.1f ) );
        
        // Convo 11 waits 4 s while the RSG clip below plays after 2.5 s, so the RSG line comes
        // first.
        PlayMistletoeAudio( 11 , false );

        yield return new WaitForSeconds(2.5f);
        
        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "OrangeRSG", voRSG[theRSG], false );
        
        yield return null;
    }
    
	IEnumerator HolidayScore( float theDelay )
    {
        yield return new WaitForSeconds( theDelay );
        
		currAudioClip = voHolidayBonus;
        PlayOrangeAudio();
    }

	IEnumerator BalloonScore( float theDelay )
    {
        yield return new WaitForSeconds( theDelay );
        
		currAudioClip = voBalloonBonus;
        PlayOrangeAudio();
    }

	IEnumerator CabinetOpenedOrangeDialog( float theDelay )
    {
        yield return new WaitForSeconds( theDelay );
        
		currAudioClip = voMicroOpen;
        PlayOrangeAudio();
    }
    
    IEnumerator PlayMistletoeAudioCo( float theDelay, int convoIndex, bool dispatchEvent )
    {
        // mouthMove goes true at once, before the 4 s wait, and false only once the voice channel
        // stops.
        mouthMove = true;
		yield return new WaitForSeconds( theDelay );
                        
		AudioManager.Play2DAudio( AudioManager.VoiceAudio, "MistletoeConvo", voMistletoeInteraction[convoIndex], true );
        
        // Waits on the shared VoiceAudio source, so any other voice clip still playing also delays
        // completion.
        while( AudioManager.VoiceAudio.isPlaying )
            yield return null;
        
        mouthMove = false;
        
        if( dispatchEvent )
        	if ( MistletoeAudioComplete != null )
            	MistletoeAudioComplete( true );
    }
    
    IEnumerator PlayOrangeAudio( float theDelay )
    {
        mouthMove = true;
        yield return new WaitForSeconds( theDelay );
 
        // Compares references, so only the exact voBuddyHit asset is played under the buddy-hit
        // sound name.
        if ( currAudioClip == voBuddyHit )         
	        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "OrangeBuddyHit", currAudioClip, false );
		else AudioManager.Play2DAudio( AudioManager.VoiceAudio, "Orange", currAudioClip, false );
        
        while( AudioManager.VoiceAudio.isPlaying )
            yield return null;
        
        mouthMove = false;
    }
    
    /// <summary>
    /// Nothing is waited on here; the only audio is convo 12, queued when rndFruit is 0, which
    /// Random.Range(0, 2) gives about half the time.
    /// </summary>
    IEnumerator PlayOrangeAudioFruitServedCo( float theDelay, GameObject fruitServed )
    {
        mouthMove = true;
       
        fruitToRespond = fruitServed.GetComponent<Fruit>();
        fruitResponse = true;
        int rndFruit = Random.Range( 0, 2 );
        switch( rndFruit )
        {
            case 0:
                PlayMistletoeAudio( 12, false );
                break;
            case 1:
                break;
            default:
                break;
        }
        yield return null;
    }
    
    IEnumerator PlayOrangeAudioFruitServedNoResponseCo( float theDelay )
    {
        mouthMove = true;
        
        // Plays at once without using theDelay; rndFlickDelay is a fixed index into
        // voFruitWelcome.
        AudioManager.Play2DAudio( AudioManager.VoiceAudio, "Orange", voFruitWelcome[rndFlickDelay], false );
        
        while( AudioManager.VoiceAudio.isPlaying )
            yield return null;
        
        mouthMove = false;
    }
}
