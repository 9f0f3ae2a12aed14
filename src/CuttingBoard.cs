/*
 * Runs the cutting board trap. Init hides both board sprites. RandomPlace or PositionBoard picks
 * the left or right board from a row number and records that row in the kitchen, and ShowBoard or
 * RevealKnife play that side's animation. KillFruit then finishes the current fruit by one of
 * three routes: a chopped-fruit prefab for the knife, or a squash on the board's side for squash
 * and marshmallow. The static SquashServed event fires when either side's smash animation ends.
 */
using UnityEngine;

public partial class CuttingBoard : MonoBehaviour {
	/// <summary>
	/// Selects the route KillFruit takes, read through currentDeathObject.
	/// </summary>
	public enum DeathObject {
		Knife,
		Squash,
		Marshmellow,
	}
	
	public int myState;
	
	public PackedSprite mySpriteLeft;
	public PackedSprite mySpriteRight;
	
	public Animation myAnim;
	public Animation myAnimLeft;
	public Animation myAnimRight;
	
	public GameObject knifeArmLeft;
	public GameObject knifeArmRight;
	
	private GameObject myFruit;
	private int boardVal;
	public GameObject SantaSquashSystem;
	public Squash squash;
	
	/// <summary>
	/// Row numbers that RandomPlace chooses from. An even number puts the board on the left, an odd
	/// one on the right.
	/// </summary>
	public int[] activeRows;
	
	private int posNum;
	
	public Transform killPosition;
	public Transform fruitPos;
	
	public AudioClip sfx_KnifeReveal;
	public AudioClip sfx_KnifeChop;
	public AudioClip sfx_fallfromsky;
	
	public ParticleEmitter bitDispenserEmit;
	public ParticleEmitter squashParticleSystemLeft;
	public ParticleEmitter squashParticleSystemRight;
	
	private BloodSpat[] bloodSpats;
	
	/// <summary>
	/// Raised from SquashSmashAnimFinished when the left or right squash emitter's position
	/// animation ends.
	/// </summary>
	public delegate void SquashEvent();
    public static SquashEvent SquashServed;
	
	public GameObject appleChop;
	public GameObject bananaChop;
	public GameObject cantaloupeChop;
	public GameObject figglecornChop;
	public GameObject holidayChop;
	public GameObject pineappleChop;
	public GameObject tomatoChop;
	public GameObject starfruitChop;
	public GameObject strawberryChop;
	
	public bool isGameOver = false;
	
	public SpriteText fieldScore;
	public Transform fieldScoreTrans;
	public GameObject fieldScoreGO;
	
	private DeathObject currentDeathObject;
	/// <summary>
	/// Set by PositionBoard and read by the squash and marshmallow kills to pick the emitter on the
	/// same side.
	/// </summary>
	private bool boardOnLeftSide;
	private AnimatePosition squashLeftSmashAnim;
	private AnimatePosition squashRightSmashAnim;
	
	private Material deathSplatEmitterMat;
	
	public void Awake() {
		if( killPosition == null ) {
			Debug.Log("killPosition is null!");
		}
		
		if( fruitPos == null ) {
			Debug.Log("fruitPos is null!");
		}
		
		bloodSpats = GetComponentsInChildren<BloodSpat>();
	}
	
	// Use this for initialization
	public void Start () {
		// A side whose emitter has no AnimatePosition never reports the end of its smash, so it
		// never raises SquashServed.
		squashLeftSmashAnim = squashParticleSystemLeft.GetComponent<AnimatePosition>();
		squashRightSmashAnim = squashParticleSystemRight.GetComponent<AnimatePosition>();
		if(squashLeftSmashAnim != null)
		{
			squashLeftSmashAnim.AnimFinished += SquashSmashAnimFinished;
		}
		if(squashRightSmashAnim != null)
		{
			squashRightSmashAnim.AnimFinished += SquashSmashAnimFinished;
		}
		
		deathSplatEmitterMat = bitDispenserEmit.GetComponent<ParticleRenderer>().sharedMaterial;
		ParticleAnimator particleAnimator = bitDispenserEmit.GetComponent<ParticleAnimator>();
		// The colour array is edited and written back through the property, so the first particle
		// colour becomes the level's confetti colour.
		Color[] colors = particleAnimator.colorAnimation;
		colors[0] = DataManager.s_Instance.completedLevelFruitConfettiColor;
		particleAnimator.colorAnimation = colors;
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void OnTriggerEnter(Collider other) {
		// Only solid bodies are frozen. Trigger colliders are left alone, and a collider with no
		// attached rigidbody is ignored.
		if( other.attachedRigidbody != null && !other.isTrigger )
		{
			other.attachedRigidbody.isKinematic = true;		
		}
	}
	
	public void Init() {
		myState = 0;
		boardVal = 100000;
		dbManager.instance.PostMessage("Pieces");
		dbManager.instance.ToFront();
		
		// Both sides start hidden with colliders off, so nothing hits the board until
		// PositionBoard enables one side.
		mySpriteLeft.gameObject.SetActiveRecursively( false );
		mySpriteLeft.collider.enabled = false;
		
		mySpriteRight.gameObject.SetActiveRecursively( false );
		mySpriteRight.collider.enabled = false;
	}
	
	public void RandomPlace() {
		// The int overload of Random.Range excludes the upper bound, so every entry can be picked,
		// and activeRows must not be empty. With {1, 4}, index 1 gives row 4, which is even, so
		// the board goes on the left.
		posNum = Random.Range( 0, activeRows.Length );
		PositionBoard( activeRows[posNum] );
	}
	
	public void PositionBoard(int thePos) {
		if (thePos % 2 == 0)
		{
			boardOnLeftSide = true;
			myAnim = myAnimLeft;
			mySpriteLeft.gameObject.SetActiveRecursively( true );
			mySpriteLeft.collider.enabled = true;
			mySpriteLeft.PlayAnim();
			// Only the right collider is switched off here. The right sprite object keeps whatever
			// active state it already had.
			mySpriteRight.collider.enabled = false;
		}
		else
		{
			boardOnLeftSide = false;
			myAnim = myAnimRight;
			mySpriteRight.gameObject.SetActiveRecursively( true );
			mySpriteRight.collider.enabled = true;
			mySpriteRight.PlayAnim();
			mySpriteLeft.collider.enabled = false;
		}
		
		// The position is stored as the kitchen state.
		Kitchen.s_Instance.myState = thePos;
	}
	
	public void ShowBoard() {
		// myAnim is whichever side PositionBoard last chose, so PositionBoard has to run before
		// this.
		myAnim.Play();
	}
	
	public void BoardWait() {
		StartCoroutine(ClearBoard());
	}
	
	private void BoardAtRest() {
		StartCoroutine( CuttingBoardWait() );
	}
	
	public void RevealKnife() {
		myAnim.Play();
	}
	
	private void SquashSmashAnimFinished(EZAnimation anim)
	{
		SquashServed();
	}
	
	public void KillFruit() {
		// An enum value outside the three cases does nothing.
		switch(currentDeathObject)
		{
			case DeathObject.Knife:
				KillFruitViaKnife();
				break;
			case DeathObject.Squash:
				KillFruitViaSquash();
				break;
			case DeathObject.Marshmellow:
				KillFruitViaMarshmellow();
				break;
		}
	}
	
	private void KillFruitViaMarshmellow()
	{
		// Returns while either squash emitter is active, so a new squash cannot start over one
		// that is still running.
		if(squashParticleSystemLeft.gameObject.active || squashParticleSystemRight.gameObject.active) 
		{
			return;
		}
		
		ParticleEmitter myEmitter;
		Vector3 forward;
		if( boardOnLeftSide )
		{
			myEmitter = squashParticleSystemLeft;
			// The direction handed to StartSquash on this route is SantaSquashSystem's right axis
			// negated, not an axis of the emitter.
			forward = SantaSquashSystem.transform.right * -1.0f;
		}
		else
		{
			myEmitter = squashParticleSystemRight;
			forward = SantaSquashSystem.transform.right * -1.0f;
		}
		
		SantaSquashSystem.SetActiveRecursively( true );
		squash.StartSquash(gameObject, myEmitter, forward);
	}
	
	private void KillFruitViaSquash()
	{
		if(squashParticleSystemLeft.gameObject.active || squashParticleSystemRight.gameObject.active) 
		{
			return;
		}
		SantaSquashSystem.SetActiveRecursively( true );
		
		ParticleEmitter myEmitter;
		if( boardOnLeftSide ) 
		{
			myEmitter = squashParticleSystemLeft;
		}
		else
		{
			myEmitter = squashParticleSystemRight;
		}
		
		// The squash route aims along the chosen emitter's backward axis.
		Vector3 forward = myEmitter.transform.forward * -1.0f;
		
		squash.StartSquash(this.gameObject, myEmitter, forward);
	}
	
	private void StartSquashEmit()
	{
		// Looping is turned off on the shared audio source before the falling sound starts, so the
		// sound plays once.
		AudioManager.s_Instance.GetAudioSource().loop = false;
		AudioManager.s_Instance.Play(sfx_fallfromsky);
		if( boardOnLeftSide )
		{
			squashParticleSystemLeft.gameObject.SetActiveRecursively( true );
			squashParticleSystemLeft.emit = true;
		}
		else
		{
			squashParticleSystemRight.gameObject.SetActiveRecursively( true );
			squashParticleSystemRight.emit = true;
		}
	}
	
	private void KillFruitViaKnife()
	{
		GameObject chopObject = null;
		
		// Without a current fruit there is nothing to chop, so no prefab is spawned.
		if( gameManager.currFruit == null )
		{
			return;
		}

		// Each fruit type maps to its own chop prefab, and Special uses starfruitChop. An
		// unassigned prefab leaves chopObject null and skips the spawn.
		switch(gameManager.currFruit.GetComponent<Fruit>().myType)
		{
			case Fruit.Type.Apple:
				chopObject = appleChop;
				break;
			case Fruit.Type.Banana:
				chopObject = bananaChop;
				break;
			case Fruit.Type.Cantaloupe:
				chopObject = cantaloupeChop;
				break;
			case Fruit.Type.Figglecorn:
				chopObject = figglecornChop;
				break;
			case Fruit.Type.Holiday:
				chopObject = holidayChop;
				break;
			case Fruit.Type.Pineapple:
				chopObject = pineappleChop;
				break;
			case Fruit.Type.Special:
				chopObject = starfruitChop;
				break;
			case Fruit.Type.Strawberry:
				chopObject = strawberryChop;
				break;
			case Fruit.Type.Tomato:
				chopObject = tomatoChop;
				break;
		}
		
		if( chopObject )
		{
			// The clone starts its chop animation and is then moved onto killPosition.
			GameObject chopClone = Instantiate(chopObject) as GameObject;
			FruitChop fruitChop = chopClone.GetComponent<FruitChop>();
			fruitChop.DoChopAnim();
			chopClone.transform.position = killPosition.transform.position;
		}
	}
	
	public void DisplayFieldScore(int theScore) {
		fieldScoreGO.active = true;
		Debug.Log("--> CuttingBoard score = " + theScore);
		dbManager.instance.PostMessage("UpdateScore", theScore);
		// Writes theScore into fieldScore, then clones fieldScoreTrans and activates the clone so
		// it shows.
		FontUtils.CreateNumbersString("0123456789x", theScore, fieldScore);
		GameObject fs = (Instantiate(fieldScoreTrans) as Transform).gameObject;
		fs.SetActiveRecursively(true);
	}
	
	public void FieldScoreComplete() {
		fieldScoreGO.active = false;
		fieldScoreGO.SetActiveRecursively(false);
	}
	
	public void SquashSmashAudioFinished() {
		// Restores normal pitch on the shared audio source once the smash sound has ended.
		AudioManager.s_Instance.GetAudioSource().pitch = 1;
	}
	
	public void GameOver() {
		isGameOver = true;
	}
}
