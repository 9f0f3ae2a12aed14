/*
 * Runs the microwave trap through myState: 0 after Init, 1 after OpenDoor and 2 after CloseDoor.
 * AddPower arms it on the first power-up, enabling the trigger and nuke button and moving
 * LimeCollider into the microwave. CookFruit then cooks the fruit, or only shakes if the microwave
 * is unarmed. While the door is open, Update closes it once openLength seconds have passed since
 * SetMicroTimer. CloseDoor returns LimeCollider to LimeStageLoop.
 */
using UnityEngine;

public partial class Microwave : MonoBehaviour {
	
	public int myState;
	int microPower;
	bool isActive = false;
	
	public Animation myAnim;
	public GameObject myTrigger;
	public PackedSprite nukeButtonAnim;
	
	public GameObject blast;
	
	private GameObject myFruit;
	public Transform fruitPos;
	
	public float openLength;
	float startOpenTime;
	float currOpenTime;
	
	public AudioClip sfx_MicroButton_Inactive;
	public AudioClip sfx_MicroButton_Activated;
	public AudioClip sfx_MicroBeep;
	public AudioClip sfx_MicroCooking;
	public AudioClip sfx_Nuke;
	public AudioClip sfx_DoorOpen;
	public AudioClip sfx_DoorClose;
	
	public SpriteText fieldScore;
	public Transform fieldScoreTrans;
	public GameObject fieldScoreGO;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// startOpenTime stays 0 until SetMicroTimer runs, so an open door with no timer never
		// closes here. With openLength 3 and a timer set at 10 s, the door closes on the first
		// frame after 13 s.
		if ( myState == 1 && startOpenTime != 0 ) {
			currOpenTime = Time.time - startOpenTime;
			// The microwave's own collider is switched off on every frame the door is open.
			collider.enabled = false;
			if ( currOpenTime > openLength ) {
				CloseDoor();
				currOpenTime = 0;
			}
		}
	}

	public void Init () {
		myState = 0;
		microPower = 0;
		
		blast.SetActiveRecursively( false );
		myTrigger.SetActiveRecursively( false );
		nukeButtonAnim.gameObject.SetActiveRecursively( false );
	}

	public void AddPower () {
		microPower++;
		
		// Only the first call arms the microwave. Later calls just raise the count until Init
		// resets it to 0.
		if ( microPower == 1 ) {
			isActive = true;
			myTrigger.SetActiveRecursively( true );
			nukeButtonAnim.gameObject.SetActiveRecursively( true );
			nukeButtonAnim.PlayAnim("NukeButton_Active");
			AudioManager.s_Instance.Play( sfx_MicroButton_Activated );
			
			if( GameObject.Find("LimeCollider") != null )
			{
				GameObject limeColliderObj = GameObject.Find("LimeCollider");
				limeColliderObj.transform.parent = GameObject.Find("MicrowaveLime").transform;
				// LimeCollider is reparented under MicrowaveLime and placed at its origin.
				limeColliderObj.transform.localPosition = new Vector3(0, 0, 0);
			}
			else
			{
				Debug.Log("I can't open the microwave asset");
			}
		}
	}

	public void OpenDoor () {
		myAnim.Play( "Open_Microwave" );
		myState = 1;
		AudioManager.s_Instance.Play( sfx_DoorOpen );
	}
	
	private void CloseDoor () {
		myAnim.Play( "Close_Microwave" );
		myState = 2;
		
		iTween.StopByName("spinTheTable");
		blast.SetActiveRecursively( false );
		
		if( GameObject.Find("LimeCollider") != null )
		{
			dbManager.instance.PostMessage("ShowMasterPlate");
			GameObject limeColliderObj = GameObject.Find("LimeCollider");
			limeColliderObj.transform.parent = GameObject.Find("LimeStageLoop").transform;
		}
	}

	public void FruitCatch( GameObject fruit ) {
		Kitchen.s_Instance.myCam.GetComponent<Cameras>().Shake( 1 );
	}
	
	public void SetMicroTimer() {
		startOpenTime = Time.time;
	}
	
	public void CookFruit() {
		iTween.StopByName("microOpen");
		iTween.StopByName("microClose");
		
		// An unarmed microwave only shakes and plays the inactive sound.
		if ( !isActive ) {
			myAnim.Play( "Shake_Microwave" );
			AudioManager.s_Instance.Play ( sfx_MicroButton_Inactive );
			return;
		}
		
			iTween.StopByName("spinTheTable");
			AudioManager.s_Instance.StopAll();
			nukeButtonAnim.gameObject.SetActiveRecursively( false );
			AudioManager.s_Instance.Play ( sfx_MicroBeep );
			
			myTrigger.SetActiveRecursively( false );
			
			// Find sees only active objects, so a hidden or missing Microwave_Plate takes the else.
			if ( GameObject.Find("Microwave_Plate") != null ) {
				myAnim.Play( "MicroWaveCookFruitOld" );
			} else {
				myAnim.Play( "MicroWaveCookFruit" );
			}
			
			StartCoroutine( MicroWaveStart( 5.4f ) );
	}
	
	public void ScoreNuke( int nukeMultiplier ) {
		// update the score and other things
		AudioManager.s_Instance.Play( sfx_Nuke );
		// Stores the multiplier in DataManager before posting CheckIfSafeHouseExists.
		DataManager.s_Instance.pointsToNuke = nukeMultiplier;
		dbManager.instance.PostMessage("CheckIfSafeHouseExists");
	}
	
	public void DisplayFieldScore(int theScore) {
		// Logs and posts theScore, writes it into fieldScore, then activates a clone of
		// fieldScoreTrans.
		fieldScoreGO.active = true;
		Debug.Log("--> Microwave score = " + theScore);
		dbManager.instance.PostMessage("UpdateScore", theScore);
		FontUtils.CreateNumbersString("0123456789x", theScore, fieldScore);
		GameObject fs = (Instantiate(fieldScoreTrans) as Transform).gameObject;
		fs.SetActiveRecursively(true);
	}
	
	public void FieldScoreComplete() {
		fieldScoreGO.active = false;
		fieldScoreGO.SetActiveRecursively(false);
	}
}
