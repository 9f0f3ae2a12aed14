/*
 * Runs the kitchen's background traps and is reached through the static s_Instance, which stays
 * null until Start runs. It plays the cabinet, buddy and vent animations, tints vent splatter with
 * the current fruit's ball colour, shakes the camera on door and dish hits, and shows the level
 * score. myState is written by Init, BuddyHit and CuttingBoard.PositionBoard, so each reader sees
 * whichever of them wrote last. BuddyStart and OpenVentStart do nothing when gameManager.currFruit
 * is null.
 */
using UnityEngine;
using System;

public partial class Kitchen : MonoBehaviour {
	
	public static Kitchen s_Instance = null;
	
	public Animation myAnim;
	
	public int myState;
	public int currCabinet;
	
	public GameObject myBuddy;
	public PackedSprite myBuddyAnim;
	public string[] aniBuddyNormal;
	public string[] aniBuddyTalk;
	public string[] voBuddyTalk;
	public string[] voPearTalk;
	public string[] voMarshmallowTalk;
	public string[] voGPawLemmonTalk;
	public string[] voPassionTalk;
	public string[] voMidgetAppleTalk;
	public string[] voGrapefruitTalk;
	
	public GameObject dishes;
	
	private bool ventOpen;
	public GameObject ventTrigger;
	public Transform ventFruitTarget;
	
	public ParticleEmitter ventSplatterLeft;
	public ParticleEmitter ventSplatterRight;
	
	private AudioClip currAudioClip;
	
	private AudioClip sfx_ventKill;
	private AudioClip sfx_closeVent;
	
	public GameObject myCam;
	
	public SpriteText fieldScore;
	public Transform fieldScoreTrans;
	public GameObject fieldScoreGO;
	
	private Material matVentSplatter;
	
	// Use this for initialization
	void Start () 
	{
		s_Instance = this;
		
		matVentSplatter = ventSplatterLeft.GetComponent<ParticleRenderer>().sharedMaterial;
		ParticleAnimator particleAnimator = ventSplatterLeft.GetComponent<ParticleAnimator>();
		Color[] colors = particleAnimator.colorAnimation;
		// The edited array is assigned back, so the animator's first colour becomes the level's
		// confetti colour.
		colors[0] = DataManager.s_Instance.completedLevelFruitConfettiColor;
		particleAnimator.colorAnimation = colors;
	}
	
	public void Init() {
		myState = 0;
		
		myBuddy.SetActiveRecursively( false );
		ventTrigger.SetActiveRecursively( false );
		
		currCabinet = 0;
	}
	
	public void NewLevel(int theLevel) {
		GetComponent<Animation>().Play( "Cabinet_Knock" );
	}
	
	public void KnockStart() {
		
	}
	
	public void OpenCabinetStart() {
		this.GetComponent<Animation>().Play( "Open_NormalCabinet" );
		// CabinetOpened is raised only when something has subscribed.
		if( BoardManager.CabinetOpened != null )
			BoardManager.CabinetOpened();
	}
	
	public void BuddyHit() {
		// Stopping all coroutines cancels any WaitForBuddyClose still pending from an earlier
		// talk.
		StopAllCoroutines();
		// The talk index is kept in myState for BuddyStart, so the fruit's VoTalk needs at least
		// as many entries as aniBuddyTalk.
		int buddyNum = UnityEngine.Random.Range(0, aniBuddyTalk.Length);
		myState = buddyNum;
	}
	
	public void BuddyStart() {
		string clipName = "";
		GameObject currFruit = gameManager.currFruit;
		
		if ( currFruit != null ) {
			clipName = currFruit.GetComponent<Scorable>().myFruit.VoTalk[myState];	
			
			AudioManager.s_Instance.Play(clipName, transform.position);
				
			myBuddy.SetActiveRecursively( true );
			myBuddyAnim.PlayAnim( aniBuddyTalk[myState] );
			
			StartCoroutine(WaitForBuddyClose());
		}
	}
	
	public void CloseCabinetStart() {
		this.GetComponent<Animation>().Play( "Close_NormalCabinet" );
	}
	
	public void OpenVentStart() {
		if( !ventOpen ) {
			GameObject currFruit = gameManager.currFruit;
			
			if( currFruit == null ) {
				return;
			}
			
			// The vent opens only for a fruit whose parent sits at the vent target's parent
			// position. Unity's Vector3 equality allows only tiny differences.
			if( currFruit.transform.parent.position == ventFruitTarget.parent.position ) {
				this.GetComponent<Animation>().Play( "Open_VentCabinet" );
				ventOpen = true;
				AudioManager.s_Instance.Play ( Resources.Load("Audio/Vent_Open", typeof(AudioClip)) as AudioClip, transform.position);
			}
		}
	}
	
	public void VentFruitCatch(GameObject fruit) {
		BoxCollider theVentBox = ventTrigger.GetComponent<BoxCollider>();
		// Disabling the trigger box stops a second catch until the box is enabled again.
		theVentBox.enabled = false;
		
		string hitSoundFilePath;
		ParticleEmitter myEmitter;
		// A fruit left of the left emitter splats on the left; anything else, including an equal
		// x, uses the right.
		if( fruit.transform.position.x < ventSplatterLeft.transform.position.x )
		{
			hitSoundFilePath = OnDemandRemoteResources.RESOURCE_PATH_AUDIO + "Explosion_Vent_Left";
			// The tint comes from gameManager.currFruit and is set on the shared material taken
			// from the left emitter in Start.
			matVentSplatter.SetColor("_TintColor", gameManager.currFruit.GetComponent<Scorable>().myFruit.ballColor);
			currAudioClip = Resources.Load(hitSoundFilePath, typeof(AudioClip)) as AudioClip;
			AudioManager.s_Instance.Play(currAudioClip, transform.position);
			myEmitter = ventSplatterLeft;
		}
		else
		{	
			hitSoundFilePath = OnDemandRemoteResources.RESOURCE_PATH_AUDIO + "Explosion_Vent_Right";
			matVentSplatter.SetColor("_TintColor", gameManager.currFruit.GetComponent<Scorable>().myFruit.ballColor);
			currAudioClip = Resources.Load(hitSoundFilePath, typeof(AudioClip)) as AudioClip;
			AudioManager.s_Instance.Play(currAudioClip, transform.position);
			myEmitter = ventSplatterRight;
		}
		
		myEmitter.gameObject.SetActiveRecursively(true);
		myEmitter.emit = true;
	}
	
	public void CloseVentStart() {
		// Clearing the flag lets OpenVentStart open the vent again.
		ventOpen = false;
		AudioManager.s_Instance.Play ( Resources.Load("Audio/Vent_Close", typeof(AudioClip)) as AudioClip, transform.position);
		
	}
	
	public void VentHit() {
		
	}
	
	public void DoorHit() {
		// Only a myState above 3 shakes the camera. When PositionBoard set it, that means rows 4
		// and up.
		if( myState > 3 ) {
			myCam.GetComponent<Cameras>().Shake(1);
		}
	}
	
	public void DishHit() {
		myCam.GetComponent<Cameras>().Shake(1);
	}
	
	public void DisplayFieldScore(int theScore)
	{
		// Shows the level's points from DataManager, and only when they are above zero.
		if(DataManager.s_Instance.GetLevelPoints() > 0)
        {
			dbManager.instance.PostMessage("UpdateScore", DataManager.s_Instance.GetLevelPoints());
			FontUtils.CreateNumbersString("0123456789x", DataManager.s_Instance.GetLevelPoints(), fieldScore);
			GameObject fs = (Instantiate(fieldScoreTrans) as Transform).gameObject;
			fs.SetActiveRecursively(true);
        }
	}
	
	public void FieldScoreComplete() {
		fieldScoreGO.active = false;
		fieldScoreGO.SetActiveRecursively(false);
	}
}
