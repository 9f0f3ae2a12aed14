/*
 * Spawns and retires the mistletoe and its paired stocking. Outside the tutorial, an interval
 * timer calls StartMistletoeGamePlay, which picks random spawn spots, shows the mistletoe, plays a
 * behold clip and subscribes for its despawn. When the orange finishes its convo line,
 * MistletoeAudioComplete plays the second behold clip and, on request, invokes EndGamePlay, which
 * defaults to spawning the stocking. systemActive and stockingActive gate spawning and shutdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Mode_Zen_Mistletoe : MonoBehaviour
{
    public delegate void MistletoeAudioDelegate(int convoIndex, bool dispatchCompleteEvent);
    public static MistletoeAudioDelegate PlayMistletoeConvoAudio;
    public delegate void MistletoeStartGameplay(int spawnIndex);
    public static MistletoeStartGameplay StartGameplay;
    public delegate void MistletoeGameplay();
    /// <summary>
    /// StartMistletoeGamePlay fills EndGamePlay with SpawnStocking while it is still null.
    /// </summary>
    public static MistletoeGameplay EndGamePlay;
    public static Mode_Zen_Mistletoe s_Instance;
    public ParticleSystem poof;
    public Renderer meshRenderer;
    public Mode_Zen_Stocking stocking;
    public PackedSprite mySprite;
    public AudioClip[] voOrangeInteraction;
    public AudioClip[] voBehold;
    private Dictionary<int, bool> mistletoeClipOrangeInitiation;

    //Audio 
    private AudioClip currAudioClip;
    
    // transform to manage
    private Transform myTransform;
    private Transform poofTransform;

	//Activation and flags
	private bool systemActive =false;
    private bool mistletoeShutdownActive = false;
    private bool stockingShutdownActive = false;
	private bool stockingActive = false;
    private bool systemAudioComplete = false;
	
	//lists and indexes
	private int currentConvoIndex =0;

	//controllers 
	private AnimatePosition animPos;

    // convo variables
    private int mistletoeSpawnIndex = 0;
    private int stockingSpawnIndex = 0;

    void OnEnable()
    {
        if (!GameplayManager.isTutorial)
        {
            utComponentContainer theContainer = utComponentContainer.GetContainer(Mode_Zen.s_Instance.utUltimateTimer);
            // The timer is created with bounds 10 and 70 and has the first behold clip attached.
            utIntervalTimer theTimer = theContainer.AddIntervalTimer(Constants.myOrange + Constants.dot + "GameplayInit", new float[] { 10, 70 }, true, StartMistletoeGamePlay, true);
            theTimer.AddPlayMusic(0.0f, voBehold[0].name, this.name);
        }

        // This handler is removed again in OnDisable, so re-enabling adds no second handler.
        Mode_Zen.PlayMistletoeConvoAudio += PlayMistletoeAudio;
    }

    void OnDisable()
    {
        Mode_Zen.PlayMistletoeConvoAudio -= PlayMistletoeAudio;
    }

	/******************
	 * unity methods  *
	 ******************/ 

	// Use this for initialization
	void Start () 
    {
	}
	
	void Awake()
    {
        s_Instance = this;
        myTransform = GetComponent<Transform>();
        poofTransform = poof.transform;
        animPos = GetComponent<AnimatePosition>();
        mistletoeClipOrangeInitiation = new Dictionary<int, bool>();
        utUtils.SetContentsTrue(mistletoeClipOrangeInitiation, voOrangeInteraction.Length);

        Mode_Zen_Orange.MistletoeAudioComplete += MistletoeAudioComplete;
	}

    private void StartMistletoeGamePlay(int[] validSpawnIndexes)
    {
        // Each picks one of the valid indexes at random.
        mistletoeSpawnIndex = validSpawnIndexes[UnityEngine.Random.Range(0, validSpawnIndexes.Length)];
        // The stocking draws its index independently, so both props may land on the same index.
        stockingSpawnIndex = validSpawnIndexes[UnityEngine.Random.Range(0, validSpawnIndexes.Length)];

        stocking.SetSpawnIndex(stockingSpawnIndex);
        SpawnMistletoe();

        Mode_Zen.s_Instance.SubscribeMistletoeDeath(DespawnMistletoeDueToShutdown);
        // Assigned only while null, so a handler already there is kept and SpawnStocking is never
        // added twice.
        if (EndGamePlay == null)
        {             
            EndGamePlay = SpawnStocking;
        }
    }

    private void SpawnMistletoe()
    {
        poof.Play();
        utSimpleAudioManager.instance.PlayOneShot(poof.audio.name, meshRenderer.gameObject, SoundVenue.Zen, 1f, 0);
        systemActive = true;
        // Mode_Zen_Kitchen reads this alpha (above 0.1) to allow buddy 5.
        mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, 1.0f);
        meshRenderer.enabled = true;
        animPos.EnableAnimation(this, 0.5f, mistletoeSpawnIndex);

        //fade up audio
        Mode_Zen.s_Instance.ChangePropAudioLevel(0, 1f / 3);
        // The behold clip that plays depends on systemAudioComplete: index 0 before the orange has
        // finished its line, 1 after.
        StartMistletoeDialog();
        Mode_Zen.s_Instance.MistletoeSpawned();
    }

    private void DespawnMistletoeDueToShutdown()
    {
        mistletoeShutdownActive = true;
        if(!stockingActive)
             systemActive = false;

        mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, 0.0f);
        meshRenderer.enabled = false;
        ShutdownSystem(0);
        Mode_Zen.s_Instance.MistletoeDespawned();

        Mode_Zen_Orange.s_Instance.GetComponent<AudioSource>().Stop();
        Mode_Zen.s_Instance.GetComponent<AudioSource>().Stop();
        AudioSource[] audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        for (int i = 0; i < audioSources.Length; i++)
        {
            if (audioSources[i].clip == Mode_Zen_Mistletoe.s_Instance.voBehold[Mode_Zen_Mistletoe.s_Instance.systemAudioComplete ? 1 : 0])
            {
                audioSources[i].Stop();
            }
        }
    }

	private void StartMistletoeDialog()
	{
		utSimpleAudioManager.instance.PlayOneShot(voBehold[systemAudioComplete? 1 : 0], gameObject, gameObject.tag, 1.0f, 1.5f, 0.0f, 1.0f, 1.0f, false);
	}

	private void SpawnStocking()
	{
        if (systemActive && !GameplayManager.isTutorial)
		{
		    stockingActive = true;
            stocking.EnableStocking(this, 3);
		}
	}

	// zone 0 = top of shelf, zone 1 = mistletoe, zone 2 = stocking
	private void ShutdownSystem(int zone)
	{
        if(zone != 0)
		    poof.Play();
		
		mySprite.color = new Color(mySprite.color.r,mySprite.color.g,mySprite.color.b, 0.0f);
		meshRenderer.enabled = false;
		systemActive =false;
		
		// Before the orange's line completes, a playing mistletoe voice is just stopped; after it
		// completes, Mode_Zen is told of the death instead.
		if(systemAudioComplete == false && GetComponent<AudioSource>().isPlaying && Mode_Zen_Mistletoe.s_Instance.GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Stop();
        else if (systemAudioComplete)
        {
            Mode_Zen.s_Instance.NotifyMistletoeDeath();
        }
	}

    private void StockingEndGamePlay()
    {
        stockingActive = false;
        ShutdownSystem(2);
        GetComponent<AudioSource>().Stop();
        Mode_Zen.s_Instance.NotifyMistletoeDeath();
    }

    private void MistletoeAudioComplete(bool dispatchComplete)
    {
        // The flag is set even when inactive, so the next spawn's dialog picks voBehold[1].
        systemAudioComplete = true;
        if (systemActive)
        {
            currAudioClip = voBehold[1];
            StartCoroutine(MistletoeAudioComplete00(0.1f, dispatchComplete));
        }
    }

    private IEnumerator<object> MistletoeAudioComplete00(float delay, bool dispatchComplete)
    {
        yield return new WaitForSeconds(delay);

		utSimpleAudioManager.instance.PlayOneShot(voBehold[1], gameObject, gameObject.tag, 1.0f, 1.5f, 0.0f, 1.0f, 1.0f, false);

        GetComponent<AudioSource>().Stop();
        // EndGamePlay runs only when the orange asked for the event to be dispatched.
        if (dispatchComplete && EndGamePlay != null)
            EndGamePlay();
        yield return null;
    }

} // end of class
