/*
 * Runs the stocking target: myState goes from 0 up to 4, choosing which of four cup textures
 * Update shows and where caught fruit is placed. StartStockingFruitCatch advances the state and,
 * once it is already 4, raises EndGamePlay, which Mistletoe answers with the stocking out
 * animation. Mistletoe.StartGameplay supplies a spawn index, and DisplayFieldScore plays a
 * floating score text that FieldScoreComplete resets.
 */
using UnityEngine;

public class Stocking : MonoBehaviour {
	public delegate void StockingGameplay();

	/// <summary>
	/// Raised by SystemShutdown; Mistletoe subscribes StockingEndGamePlay to it.
	/// </summary>
	public static StockingGameplay EndGamePlay;
    public Collider[] fruitTriggers;
	public Renderer meshRenderer;
	public ParticleSystem poof;
    private int currentSpawnIndex = 0;
    /// <summary>
    /// 0 to 3 pick the cup texture; 4 is the end state, reached after four StartStockingFruitCatch
    /// calls or set by GameOver.
    /// </summary>
    public int myState;
    public Transform myFruitTarget;
    
    public AudioClip sfx_FruitCatch;
    public AudioClip sfx_CupHit;
    
    public float fruitCatchLength;
    private float startFruitCatchTime;
    private float currFruitCatchTime;
    
    public int multValue = 1;
    
    public bool allowMultipleFruitToBeScored = false;
    
    private bool bankShot = false;
    
    public SpriteText fieldScore;
    public Transform fieldScoreTrans;
    public GameObject fieldScoreGO;
    
    private string fruitType;
    private Transform stockingTransform;
    private Transform poofTransform;
    
	bool systemActive = false;
	bool shutdownActive = false;
    
    private Fruit caughtFruit;
    
    public void OnEnable()
    {
		Mistletoe.StartGameplay += StartStockingGameplay;
    }
    public void OnDisable()
    {
		Mistletoe.StartGameplay -= StartStockingGameplay;
    }
    
    public void Start()
    {
    }

    public void Update()
    {        
        // Loads and assigns a texture every frame while myState is below 4; at 4 the last texture
        // stays.
        if ( myState < 4 )
        {
            if ( myState == 0 )
                meshRenderer.material.mainTexture = Resources.Load("Art/Orange&Mistletoe/Textures/tex_mistletoeCup_001", typeof(Texture2D)) as Texture2D;
            else if ( myState == 1 )
                meshRenderer.material.mainTexture = Resources.Load("Art/Orange&Mistletoe/Textures/tex_mistletoeCup_002", typeof(Texture2D)) as Texture2D;
            else if ( myState == 2 )
                meshRenderer.material.mainTexture = Resources.Load("Art/Orange&Mistletoe/Textures/tex_mistletoeCup_003", typeof(Texture2D)) as Texture2D;
            else if ( myState == 3 )
                meshRenderer.material.mainTexture = Resources.Load("Art/Orange&Mistletoe/Textures/tex_mistletoeCup_004", typeof(Texture2D)) as Texture2D;
		}
    }
    
    public void Init()
    {
        // The identity rotation (0, 0, 0, 1) clears any tilt.
        transform.localRotation = new Quaternion(0,0,0,1);
        stockingTransform = transform;
        poofTransform = poof.transform;
    }

    public void FruitCatch( GameObject fruit )
    {
        // caughtFruit keeps the last fruit with a Fruit component; a fruit without one leaves the
        // previous reference in place.
        if( fruit.GetComponent<Fruit>() )
            caughtFruit = fruit.GetComponent<Fruit>();
        // State 0 places the fruit higher and scales it by 0.53598; any later state uses a lower
        // spot and 0.33598, so a fruit at scale 1 ends at about 0.536 or 0.336. Negative states
        // place nothing.
        if ( myState == 0 )
        {
            fruit.transform.position = new Vector3( transform.position.x + 0.0635f, transform.position.y - 0.5585f, transform.position.z  - 0.119f );
            fruit.transform.localScale = new Vector3( fruit.transform.localScale.x * 0.53598f, fruit.transform.localScale.y * 0.53598f, fruit.transform.localScale.z * 0.53598f );
            // Assigning parent keeps the world position and scale just set, since Unity adjusts
            // local values on reparenting.
            fruit.transform.parent = myFruitTarget;
        }
        else if (myState > 0 )
        {
            fruit.transform.position = new Vector3( transform.position.x + 0.0835f, transform.position.y - 0.7185f, transform.position.z  - 0.119f );
            fruit.transform.localScale = new Vector3( fruit.transform.localScale.x * 0.33598f, fruit.transform.localScale.y * 0.33598f, fruit.transform.localScale.z * 0.33598f );
            fruit.transform.parent = myFruitTarget;
        }
    }
    
    public void DisplayFieldScore( int theScore )
    {
        // 50 shows "+50"; 0 and negative scores show as they are, such as "-20".
        if ( theScore > 0 )
            fieldScore.Text = "+" + theScore;
        else
            fieldScore.Text = "" + theScore;
        
        fieldScoreGO.transform.position = fieldScoreTrans.position;
        fieldScore.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Resets local y to 0 and z to 0.1, keeping x, before the move animation plays.
        fieldScore.transform.localPosition = new Vector3( fieldScore.transform.localPosition.x, 0.0f, 0.1f );
        fieldScoreGO.animation.wrapMode = WrapMode.Default;
        fieldScoreGO.animation["FieldScoreTextMove"].speed = 1.0f;
        fieldScoreGO.animation.Play("FieldScoreTextMove");
    }
    
    public void FieldScoreComplete()
    {
        fieldScoreGO.transform.position = fieldScoreTrans.position;
        fieldScore.Text = "";
        // 0.45 is the resting size; DisplayFieldScore sets 1 again for the next score.
        fieldScore.transform.localScale = new Vector3 ( 0.45f, 0.45f, 0.45f );
    }
    
    public void StartStockingFruitCatch()
    {
        // States go 0, 1, 2, 3, 4 over four calls; each further call, at 4, raises the end event
        // instead.
        if ( myState < 4 )
            myState++;
        else
        {
            SystemShutdown();
        }
    }

    public void FruitReset()
    {
        // Unity's object test makes a destroyed fruit count as missing.
        if( caughtFruit )
            caughtFruit.StocktingCatchComplete();
    }
    
    public void StopStockingFruitCatch()
    {
		switch ( myState )
		{
		    default:
                break;
		}
    }
    
    private void RemoveActiveFruit()
    {
        // Removes only the first child of the target; an empty target makes GetChild throw.
        Destroy( myFruitTarget.GetChild(0).gameObject );
    }
    
    public void GameOver()
    {
        // Disables touch input for all touchable objects, sets the end state and raises the end
        // event.
        TouchableObject.inputEnabled = false;
        myState = 4;
        SystemShutdown();
    }
    public void ChangeAudioLevel(float level)
    {
        // Each call adds level and clamps to 1.29 to 1.32: from 1.29, three StockingHit calls
        // reach 1.32 and it stays there.
        AudioManager.s_Instance.audio3DConfig.minDistance = Mathf.Clamp( AudioManager.s_Instance.audio3DConfig.minDistance + level, 1.29f, 1.32f);
    }
    
    public void StockingHit()
    {
		ChangeAudioLevel(.01f);
        AudioManager.Play2DAudio( AudioManager.EffectsAudio, "StockingCatch", sfx_FruitCatch, false );
    }
    
    private void SystemShutdown()
    {
        if( EndGamePlay != null )
            EndGamePlay();
    }
    
    private void StartStockingGameplay( int spawnIndex )
    {
    	systemActive = true;
        // Only stored here together with systemActive.
        currentSpawnIndex = spawnIndex;
    }
}
