using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.IO;


public class mgr_BalloonPop : MonoBehaviour {
	public enum GameMode {
		Init = 0,
		Countdown = 1,
		PlayTime = 2,
		WaveExpired = 3,
		GameOver = 4,
		Results = 5,
		Restart = 6,
	}
	
	public GameObject IAP_ZeroAddsGO;
	public GameObject IAP_OrangeBtn;
	public GameObject blackScreen;
	public GameObject blackScreenRes;
	[HideInInspector]
	public string lastIAPButtonPressed;
	public GameMode myMode;
	public int fruitState;
	public bool isGamePaused;
	public UIPanelManager gameMenu;
	public UIButton pauseButton;
	public Camera myCam;
	public bool updateNextBalloonTimerHUD;
	private int CountDownStep;
	
	// Our singleton (yay) instance
	public static mgr_BalloonPop s_Instance;
	
	public float gameSpeed;
	public int myPlatform;
	public int totWaves;
	public int currWave;
	public int totPoppableBalloons;
	public int totBalloonsPopped;
	public int totPoppableBalloonsInCurrentWave;
	public int totBalloonsPoppedInCurrentWave;
	[HideInInspector]
	public Mode_BalloonPop_Balloon nextActiveBalloon;
	public GameObject progBar;
	public float lvlProg;
	public UIProgressBar lvlProgressDisplay;
	public float[] lvlPointGates;
	private bool progRefill;
	public float[] levelBonusTime;
	public float[] buddyBonusTime;
	public GameObject ballooonIconHUD;
	public GameObject balloonIconPrefab;
	public GameObject[] balloonIcons;
	private int maxBalloonsInIconRow;
	private float wavePunchScaleLength;
	private float wavePunchScaleLengthMIN;
	private float wavePunchScaleLengthMAX;
	private float progBarValueToLength;
	private float progBarValueToLengthMIN;
	private float progBarValueToLengthMAX;
	public SpriteText timeDisplay;
	public int totBalloonMisses;
	public int totBalloonHits;
	public int[] hitCounts;
	public int[] missCounts;
	public float gameFlings;
	public GameObject cdObj;
	public PackedSprite cdSprite;
	private int cdStep;
	public GameObject cdWaveNumObj;
	public PackedSprite cdWaveNumSprite;
	private int cdWaveNumStep;
	public float timeBetweenWaves;
	public GameObject kitchen;
	public float knockScore;
	public bool knockActive;
	public Transform fruitParent;
	public Transform[] lvlParents;
	public int checkedOutFruits;
	public GameObject[] currLvlFruits;
	public GameObject[] lvl1Fruits;
	public GameObject[] lvl2Fruits;
	public GameObject[] lvl3Fruits;
	public GameObject[] lvl4Fruits;
	public GameObject[] lvl5Fruits;
	private int currFruitCount;
	private GameObject activeFruit;
	public GameObject holidayFruit;
	public GameObject servingBoard;
	public Rect[] flickZones;
	private Rect flickZone;
	private bool flickLocked;
	private float touchStartTime;
	public float minSwipeDist;
	public float maxSwipeDist;
	public float maxSwipeTime;
	public float swipeDist;
	public float swipeTime;
	public float swipeVelocity;
	public float touchStopXPos;
	public GameObject titleKitchen;
	public GameObject titleCarnage;
	public GameObject titleSplat;
	public GameObject pauseMenu;
	public bool isVOActive;
	public bool isSFXActive;
	public bool isMUSActive;
	public AudioClip swipeSound;
	public AudioClip balloonIconAdded;
	public AudioClip balloonIconRemoved;
	public bool isSpecialActive;
	public bool isVibrationActive;
	public GameObject messages;
	public PackedSprite messageSprite;
	public GameObject results;
	public int fruitActive;
	public GameObject pauseLoadingTxtGO;
	private int iconPoolMAX;
	private int socialType;
	[HideInInspector]
	public bool isLiteVersion;
	private bool vungleAdPlaying;
	[HideInInspector]
	public bool useVungleInterstialManager;
	[HideInInspector]
	public MoPubManager adManager;
	
	private void AddLiteListeners() {
	}
	
	private void OnEnable() {
	}
	
	private void OnDisable() {
	}
	
	private void vungleViewDidDisappearEvent() {
	}
	
	private void onAdLoaded() {
	}
	
	private void onAdFailed() {
	}
	
	private void interstitialDidLoadAdEvent() {
	}
	
	private void interstitialDidFailToLoadAdEvent() {
	}
	
	public void Awake() {
	}
	
	public void Start() {
	}
	
	private void InitializeAdsEnabled() {
	}
	
	private void FormatResultsMenuForAdsEnabled() {
	}
	
	private void OnDestroy() {
	}
	
	public void Update() {
	}
	
	private void ModeConfigurationCompleted(object obj, BalloonPopConfigEventArgs e) {
	}
	
	public void Init() {
	}
	
	private void InitializeBalloons() {
	}
	
	public void StartCountdown() {
	}
	
	private void CountdownStep(int theStep) {
	}
	
	private void CDStepComplete() {
	}
	
	private void CreateBalloonIconHUD() {
	}
	
	private void PlayBalloonIconAddedSE() {
	}
	
	private void ClearBalloonIconHUD() {
	}
	
	private void BalloonIconOutroFinish(object completionObj) {
	}
	
	private void PlayBalloonIconRemovedSE() {
	}
	
	private void StartGame() {
	}
	
	public void KillBalloon(int balloonIndex) {
	}
	
	public void ScoreBalloon(int balloonIndex) {
	}
	
	private void CheckForWaveCompletion() {
	}
	
	private void FillProgressHUD(float percent) {
	}
	
	private void EndGame() {
	}
	
	public void FruitCheckOut() {
	}
	
	public void FruitCheckIn() {
	}
	
	public void ExtendedPlay() {
	}
	
	public void LoadFruit() {
	}
	
	public void ServeFruit() {
	}
	
	public void NextLevel() {
	}
	
	public void WaveExpired() {
	}
	
	public void GameOver() {
	}
	
	private void GameStats() {
	}
	
	private void ResultsScreen() {
	}
	
	public void MessageComplete() {
	}
	
	public void MessageCompleteLvlUp() {
	}
	
	private void SetInputZones() {
	}
	
	public void OnApplicationPause(bool theState) {
	}
	
	private void CreatePauseMenuAdBanner() {
	}
	
	private void DestroyPauseMenuAdBanner() {
	}
	
	private void CreateResultsMenuAdBanner() {
	}
	
	public void PurchasePauseAlertCancel() {
	}
	
	public void PurchasePauseAlertFullVersion() {
	}
	
	public void PurchasePauseAlertRemoveAds() {
	}
	
	public void PurchaseResultsAlertCancel() {
	}
	
	public void PurchaseResultsAlertFullVersion() {
	}
	
	public void PurchaseResultsAlertRemoveAds() {
	}
	
	private void AlertButtonClicked(string buttonName) {
	}
	
	private void receiptValidationFailed(string error) {
	}
	
	private void receiptValidationRawResponseReceived(string response) {
	}
	
	private void receiptValidationSuccessful() {
	}
	
	private void productListReceived(List<StoreKitProduct> productList) {
	}
	
	private void productListRequestFailed(string message) {
	}
	
	private void restoreTransactionsFailed(string message) {
	}
	
	private void restoreTransactionsFinished() {
	}
	
	private void paymentQueueUpdatedDownloadsEvent(List<StoreKitDownload> downloadList) {
	}
	
	private void productPurchaseAwaitingConfirmationEvent(StoreKitTransaction transaction) {
	}
	
	private void purchaseSuccessful(StoreKitTransaction transaction) {
	}
	
	private void purchaseCancelled(string error) {
	}
	
	private void purchaseFailed(string error) {
	}
	
	private void UnlockAds() {
	}
	
	public void PurchaseCleanup() {
	}
	
	public void PurchaseAdRemovalFromPause() {
	}
	
	public void PurchaseAdRemovalFromResults() {
	}
	
	private void UpgradeDelayFromPause() {
	}
	
	private void DestroyResultsMenuAdBanner() {
	}
	
	public void PauseGame() {
	}
	
	public void ResumeGame() {
	}
	
	public void RestartGame() {
	}
	
	public void MainMenu() {
	}
}


public class BalloonPopConfigEventArgs : System.EventArgs {
	public readonly GameObject gameobject;
	
	public BalloonPopConfigEventArgs(GameObject go) {
        gameobject = go;
    }
}


public class mgr_Config_BalloonPop : MonoBehaviour {
	/*
	 * This manager/component inits the BalloonPop mode by parsing XML data into co-routing/thread safe objects.
	 * 
	 * The ultimate purpose is to generate a "Mode" class that contains the configuration data for performing
	 * this mode of the game - this is a data storage and handling object.
	 * 
	 * When done it dispatches a "mode configuration complete" event so that the game manager can start the game.
	 * 
	 * -- To dispatch (evoke callback) the "mode configuration complete" event, we use a C# Event
	 *    and EventHandler object.
	 * */
	
	// Singleton (yay) instance
	public static mgr_Config_BalloonPop s_Instance;
	
	public TextAsset modeXMLHeader;
	
	// Class for deserialized Mode data
	private BalloonPopHeader mode;
	private StringReader modeXMLReader;
	
	// Class for deserialized Wave data
	private SerializableWave[] waveObjects;
	public Wave[] waves;
	
	// Data for check the types of balloons that we've previously set in gameobjects within the scene
	private int[] modeConfiguration;
	
	private string masterConfiguration;
	
	// ----
	// These are all the balloon prefabs that should be available
	// ---
	public GameObject appleBalloonPrefab;
	public GameObject bananaBalloonPrefab;
	public GameObject cantaloupeBalloonPrefab;
	public GameObject pineappleBalloonPrefab;
	public GameObject strawberryBalloonPrefab;
	public GameObject tomatoBalloonPrefab;
	public GameObject holidayBalloonPrefab;
	public GameObject figglecornBalloonPrefab;

	
	// -----------------------------//
	// "mode configure complete" event and custom event handler
	// -----------------------------//
 	
	// Delegate
	public event EventHandler<BalloonPopConfigEventArgs> MODE_CONFIGURATION_COMPLETE;
	
	private string MasterConfiguration
    {
        set { masterConfiguration = value; }
    }
	
	/*
	 * This is an evokation of the DIY handler.
	 * 
	 * For readability this is just an extension of the event itself.
	 * */
	protected virtual void OnModeConfigurationComplete(BalloonPopConfigEventArgs e) {
        EventHandler<BalloonPopConfigEventArgs> handler = MODE_CONFIGURATION_COMPLETE;
		
        if (handler != null) {
            handler(this, e);
        }
    }

	// -----------------------------//
	// INIT Configuration
	// -----------------------------//
	void Awake() {
		// Register our instance as the 'one true way'
		// (no other instances are allowed to exist at runtime).
		s_Instance = this;
	}
	
	
	void Start() {
		// mode configuration is called explicitly through Init() instead of at Start()
	}

	private void Init() {
		// load the configuration data from the XML file
		DeserializeModeData();
		
		// assign all the modifier data to our GameObjects and Components
		SetModeGameObjectsRuntimeData();

		// done with configuration, report back "we are done" so that the
		// manager can start game
		
		DispatchModeConfigComplete();
	}
	
	// -----------------------------//
	// MODE Configuration
	// -----------------------------//
	
	/* 
	 * XML Data needs to be correct or else you will get an error - because we decided
	 * to use strict coupling (i.e. matching the structure declaration our code
	 * to our XML file) so that things are more controlled by code.
	*/
	
	private void GenerateModeConfigData() {
		modeXMLReader = new StringReader(modeXMLHeader.text);
				
		// now we finally "read the mode configuration file"
		mode = (BalloonPopHeader)BalloonPopHeader.DeserializeMode(modeXMLReader.ReadToEnd());
	}
	
	private void DeserializeModeData() {
		this.GenerateModeConfigData();
		
		// Symbol definitions for when we "found the prefab descriptor in the text file so we could take action"
		const int appleBalloon = 0;
		const int bananaBalloon = 1;
		const int cantaloupeBalloon = 2;
		const int pineappleBalloon = 3;
		const int strawberryBalloon = 4;
		const int tomatoBalloon = 5;
		const int holidayBalloon = 6;
		const int figglecornBalloon = 7;
		
		/*
		 * Now we can inject configuration data into object instances if the instance of the item is right
		 * see the BalloonPopHeader.cs class for notes that helps you specifiy the data. 
		 */
		
		modeConfiguration = new int[mode.modeElements.Length];
		
		for(int i = 0; i < mode.modeElements.Length; i++) {
			// if we have found the magic word "apple_balloon", then assign modeConfiguration[i] = 0;
			// return and we can enact the action (assign a public class object to a public gameobject)
			if(mode.modeElements[i].GetComponent.ToLower() == "apple_balloon") {
				modeConfiguration[i] = appleBalloon;
			} else if(mode.modeElements[i].GetComponent.ToLower() == "banana_balloon") {
				modeConfiguration[i] = bananaBalloon;
			} else if(mode.modeElements[i].GetComponent.ToLower() == "cantaloupe_balloon") {
				modeConfiguration[i] = cantaloupeBalloon;
			} else if(mode.modeElements[i].GetComponent.ToLower() == "pineapple_balloon") {
				modeConfiguration[i] = pineappleBalloon;
			} else if(mode.modeElements[i].GetComponent.ToLower() == "strawberry_balloon") {
				modeConfiguration[i] = strawberryBalloon;
			} else if(mode.modeElements[i].GetComponent.ToLower() == "tomato_balloon") {
				modeConfiguration[i] = tomatoBalloon;
			} else if(mode.modeElements[i].GetComponent.ToLower() == "holiday_balloon") {
				modeConfiguration[i] = holidayBalloon;
			} else if(mode.modeElements[i].GetComponent.ToLower() == "figglecorn_balloon") {
				modeConfiguration[i] = figglecornBalloon;
			}
		}
		
		// for the most part the Class.Property accessors are provided - to simplify the process.
		masterConfiguration = mode.DeviceName;
		
		// debug log of the mode data, only in the editor
#if UNITY_EDITOR
		DebugLogModeData();
#endif
	}
	
	private void DebugLogModeData() {
		modeXMLReader.ReadToEnd();
		string modeXMLDebug = mode.SerializeMode(OUTPUT_TYPE.TO_STRING);		
		
		Debug.Log("::: " + modeXMLDebug + " :::");
	}
	
	private void CreateModeGameObjects() {
	}
	
	private void SetModeGameObjectsRuntimeData() {
	}
	
	private void DispatchModeConfigComplete() {
		// if you don't have a BalloonPopConfigEventArgs object to pass, don't forget the e can be null
        BalloonPopConfigEventArgs e = new BalloonPopConfigEventArgs(gameObject);
		
        if (MODE_CONFIGURATION_COMPLETE != null)
            MODE_CONFIGURATION_COMPLETE(this, e);
        else
			OnModeConfigurationComplete(e);
	}
	
	// take wave data and instantiate it
	private void DeserializeWaveData(int waveNum) {
	}
}
