/*
 * Holds the state a fruit builds up during a throw: a flight timer, cup-hit tracking and bonus
 * points added to the Scorable on the same object. Fling picks random flight values and starts the
 * timer, and CupHit and StopTimer add bonus points. The kill routes, such as RecordKill and
 * BoardDone, score the fruit and then call ResetFruit. ResetFruit restores the level's base
 * points, clears the tracking and sends the fruit and its parent back to the drop position.
 * myState is shared: it indexes both the welcome voice lines and the per-level base scores.
 */
using UnityEngine;

public partial class Fruit : MonoBehaviour {
	
	public enum Type {
		Apple,
		Banana,
		Cantaloupe,
		Pineapple,
		Strawberry,
		Tomato,
		Special,
		Holiday,
		Figglecorn,
	}
	
	public Type myType;
	public int myState;
	
	private Transform myParent;
	
	public PackedSprite mySprite;
	
	private Quaternion myStartRot;
	
	private GameObject myScorableObject;
	
	/// <summary>
	/// Awake overwrites these four limits with 25, 2, 2 and 5, so values set in the inspector are
	/// replaced.
	/// </summary>
	public float maxXForce;
	public float maxYForce;
	public float maxZForce;
	public float maxZRot;
	
	private float xMult;
	private float yMult;
	
	private float xVel;
	private float yVel;
	private float zVel;
	private float zRot;
	
	public AudioClip vo_myScream;
	public string[] voBalloonEnter;
	public string[] voWelcomeResponse;
	
	public int[] myScoreBasedOnLevel;
	
	public string lastHit;
	public int uniqueHits;
	private bool timerOn;
	private float startTime;
	private float livingTime;
	public float killTime;
	private int blenderHits = 0;
	
	private AudioClip currAudioClip;
	private bool mouthMove = false;
	
	public void Update() {
		if ( timerOn ) {
			livingTime = Time.time - startTime;
		}
	}
	
	private void Awake() {
		myParent = transform.parent;
		
		lastHit = "";
		uniqueHits = 0;
		timerOn = false;
		
		maxXForce = 25f;
		maxYForce = 2f;
		maxZForce = 2f;
		maxZRot = 5f;
	}
	
	public void MoveOnServingBoard() {
		dbManager.instance.ToFront();
	}

	public void Fling() {
		//Calculate the forces
		xMult = Random.Range( -maxXForce, maxXForce );
		yMult = Random.Range( -maxYForce, maxYForce );
		
		// Each value is scaled by the frame time at the moment of the throw. With xMult 10 and a
		// 0.02 s frame, xVel is 0.2.
		xVel = Time.deltaTime * xMult;
		yVel = Time.deltaTime * yMult;
		zVel = Time.deltaTime * Random.Range( -maxZForce, maxZForce );
		zRot = Time.deltaTime * Random.Range( -maxZRot, maxZRot );
		
		StartTimer();
	}
	
	public void StockingKill(GameObject theStocking, Transform theTrans) {
		
	}
	
	private void MoveToStockingScoredZoneDone() {
		
	}
	
	public void BlenderKill(GameObject theBlender, Transform theTrans) {
		
	}
	
	private void MoveToScoredZoneDone() {
		ResetFruit();
	}
	
	public void BoardKill(Transform boardPos) {
	}
	
	public void BoardKillSquash(Transform boardPos) {
	}
	
	public void BoardKillMarshmellow(Transform boardPos) {
	}
	
	public void MicroKill(Transform boardPos) {
	}
	
	public void NukeFruit() {
	}
	
	public void BoardDone() {
		// GameObject.Find returns only active objects, so the Microwave must be active when the
		// board finishes.
		Microwave mw = GameObject.Find("Microwave").GetComponent<Microwave>();
		// Special fruit passes a nuke multiplier of 3, and every other type passes 1.
		if( myType == Type.Special ) {
			mw.ScoreNuke(3);
		} else {
			mw.ScoreNuke(1);
		}
		ResetFruit();
	}
	
	public void VentKill(Transform theTrans) {
	}
	
	public void RecordKill() {
		Kitchen.s_Instance.DisplayFieldScore( this.GetComponent<Scorable>().points );
		// HolidayScore is raised only for Holiday fruit, and only when something has subscribed to
		// it.
		if( myType == Type.Holiday && HolidayScore != null )
			HolidayScore();
		
		iTween.StopByName("BreathingAg");
		ResetFruit();
	}
	
	public void VentDone() {
		ResetFruit();
	}
	
	public void WallHit() {
		
	}
	
	public void BalloonScore(int theScore) {
		FontUtils.CreateNumbersString("0123456789x", theScore, GetComponent<Scorable>().scoreTextSprite);
		
		GameObject go = new GameObject();
		MoveToPosition goMTP = go.AddComponent<MoveToPosition>();
		// A new empty object is moved from the parent's position to a point five units along the
		// parent's up axis.
		goMTP.Initialize(myParent.position, myParent.position + myParent.up * 5, 1f, false);
		if( OnBalloonScore != null )
			OnBalloonScore();
	}
	
	public void BalloonEnterSilent() {
		transform.position = myParent.position;
		transform.rotation = myParent.rotation;
		transform.localScale = myParent.localScale;
		myParent.gameObject.SetActiveRecursively(false);
		mySprite.gameObject.SetActiveRecursively( true );
	}
	
	public void BalloonEnterSpeak() {
		// Removing before adding keeps BalloonEnterSilent subscribed at most once, however often
		// this runs.
		MoveToPosition goMTP = myParent.GetComponent<MoveToPosition>();
		goMTP.MoveToDone -= BalloonEnterSilent;
		goMTP.MoveToDone += BalloonEnterSilent;
	}
	
	public void PlayFruitAudio() {
		AudioManager.s_Instance.Play(vo_myScream, transform.position);
	}
	
	public void PlayFruitWelcomeResponse() {
		// Plays the line at myState, then advances and wraps it. With three lines, the states go
		// 0, 1, 2, 0.
		string hitSoundFilePath = OnDemandRemoteResources.RESOURCE_PATH_AUDIO + voWelcomeResponse[myState];
		currAudioClip = Resources.Load(hitSoundFilePath, typeof(AudioClip)) as AudioClip;
		AudioManager.s_Instance.Play(currAudioClip, transform.position);
		myState++;
		if( myState >= voWelcomeResponse.Length ) {
			myState = 0;
		}
	}
	
	public void BalloonDrop(int theScore) {
		// delay for this amount of time to plop the balloon
		StartCoroutine(BalloonDropDelay(theScore));
	}
	
	public void ResetFruit() {
		// myScoreBasedOnLevel needs an entry for every myState value reached, or this index fails.
		this.GetComponent<Scorable>().myPoints = myScoreBasedOnLevel[myState];
		UniqueHit.beenUsedForScoring = false;
		if( myScorableObject != null ) {
			Destroy(myScorableObject);
		}
		myParent = transform.parent;
		iTween.StopByName("ScoredZone");
		
		iTween.StopByName("ScoredZone1");
		iTween.StopByName("ScoredZone2");
		
		iTween.StopByName("BreathingAg");
		// Removing a handler that was never added has no effect, so both handlers are removed
		// without checking.
		GetComponent<MoveToPosition>().MoveToDone -= MoveToScoredZoneDone;
		GetComponent<MoveToPosition>().MoveToDone -= MoveToStockingScoredZoneDone;
		lastHit = "";
		uniqueHits = 0;
		livingTime = 0;
		mySprite.gameObject.SetActiveRecursively( false );
		// Both the parent and the fruit go to DropFruitPosition, which must be an active object
		// for Find to return it.
		myParent.transform.position = GameObject.Find("DropFruitPosition").transform.position;
		this.transform.position = GameObject.Find("DropFruitPosition").transform.position;
		dbManager.instance.PostMessage("Idle");
	}
	
	public void BonusBuddyHit() {
		
	}
	
	public void CupHit(string blenderName) {
		// Only a change of cup counts. Hits A, A, B, A give three unique hits and nine bonus
		// points.
		if( lastHit != blenderName ) {
			lastHit = blenderName;
			uniqueHits++;
			this.GetComponent<Scorable>().myPoints += 3;
		}
	}
	
	public void ShelfHit(string shelfName) {
		
	}
	
	public void ObjectHit(string objectName) {
		
	}
	
	public void GroundHit() {
	}
	
	public void StartTimer() {
		timerOn = true;
		startTime = Time.time;
	}
	
	public void StopTimer() {
		timerOn = false;
		livingTime = Time.time - startTime;
		startTime = 0.0f;
		// Staying in flight longer than killTime earns 3 points. Flung at 10.0 s and stopped at
		// 12.5 s with killTime 2, the fruit gets them.
		if( livingTime > killTime ) {
			this.GetComponent<Scorable>().myPoints += 3;
		}
	}
	
	public void ChangeAudioLevel(float level) {
		AudioManager.s_Instance.ChangePitch(level);
	}
	
	public void ChangeAudioLevelInstantly(float level) {
		AudioManager.s_Instance.ChangePitchInstantly(level);
	}
}
