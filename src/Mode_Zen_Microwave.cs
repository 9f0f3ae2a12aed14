/*
 * Runs the microwave door, fruit capture, cooking and nuke scoring. OpenDoor works only from
 * states 0 and 1: it opens the door, takes the trigger off its layer, and schedules FruitLaunch
 * and CloseDoor. FruitCatch keeps the caught fruit, sets state 4 for a strawberry or 3 otherwise,
 * and a second later pulls it in and closes the door. CookFruit sends that fruit MicroKill and
 * credits the badge, and AddPower flips Mode_Zen.microON.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Mode_Zen_Microwave : MonoBehaviour 
{
    public int myState;

    // **** new code **** //
    int microPower;
    bool isActive;

    public Animation myAnim;
    public GameObject myTrigger;
    public PackedSprite nukeButtonAnim;
    public GameObject blast;

    GameObject myFruit;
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

    public int[] myScoreBasedOnConfig;

    // Use this for initialization
	void Start () 
    {
	}
	
    // Update is called once per frame
	void Update () 
    {
        if (Game.Pause)
            return;

        currOpenTime = Time.time;
	}

    public void Init()
    {
        startOpenTime = Time.time;
        currOpenTime = Time.time;

        microPower = 0;
        isActive = true;

        Mode_Zen.s_Instance.microON = true;

        nukeButtonAnim.spriteName = "NukeButtonAll-Active";
    }

    public void AddPower()
    {  
        // Init sets isActive, and the first AddPower or OpenDoor clears it, so the power toggles
        // at most once per Init.
        if (!isActive)
            return;
 
        isActive = false;
        microPower = 0;

        Mode_Zen.s_Instance.microON = !Mode_Zen.s_Instance.microON;

        if (Mode_Zen.s_Instance.microON)
        {
            nukeButtonAnim.spriteName = "NukeButtonAll-Active";
        }
        else
        {
            nukeButtonAnim.spriteName = "NukeButtonAll-Inactive";
        }
    }

    public void OpenDoor()
    {
        if (myState > 1)
            return;

        myState = 2;

        utSimpleAudioManager.instance.PlayOneShot(sfx_DoorOpen, gameObject, SoundVenue.Zen);

        myAnim.CrossFade("MicrowaveDoorOpen", 0.3f);
        // The trigger is off the Trigger layer while the door is open; CloseDoor restores it.
        myTrigger.layer = LayerMask.NameToLayer("Default");

        utComponentContainer theContainer = Game.ComponentUltimateTimer(gameObject);
        float delay = .35f;
        // Both timers share a name: FruitLaunch runs 0.35 s after the call and CloseDoor 1.15 s
        // after it.
        theContainer.AddTimer("Microwave.OpenDoor", delay, false, FruitLaunch);
        theContainer.AddTimer("Microwave.OpenDoor", delay + 0.8f, false, CloseDoor);

        GamepadManager.VibrateRumble("MicroOpen");

        isActive = false;
    }

    void CloseDoor()
    {
        // In state 3 the fruit is stepped right by 2 local units until x reaches 1.7125, all
        // within this frame. From -28 that takes 15 steps and ends at 2.
        if (myState == 3)
        {
            while (myFruit.transform.localPosition.x < 1.7125f)
            {
                myFruit.transform.localPosition = myFruit.transform.localPosition + new Vector3(2, 0, 0);
            }
        }
        myState = 0;
        myAnim.CrossFade("MicrowaveDoorClose", 0.3f);
        myTrigger.layer = LayerMask.NameToLayer("Trigger");

        // The close clip plays twice, with 35% and 45% of its length in seconds passed as the
        // fourth argument.
        float firstVol = sfx_DoorClose.length * .35f;
        float secondVol = sfx_DoorClose.length * .45f;
        utSimpleAudioManager.instance.PlayOneShot(sfx_DoorClose, gameObject, SoundVenue.Zen, firstVol, 0.0f, 0.0f, 1.0f, 1.0f, false);
        utSimpleAudioManager.instance.PlayOneShot(sfx_DoorClose, gameObject, SoundVenue.Zen, secondVol, 0.0f, 0.0f, 1.0f, 1.0f, false);
    }

    public void FruitCatch(GameObject fruit)
    {
        myFruit = fruit;

        if (myFruit.GetComponent<Mode_Zen_Fruit>().myType == Mode_Zen_Fruit.Type.Strawberry)
        {
            myState = 4;
        }
        else
        {
            myState = 3;
        }

        utComponentContainer theContainer = Game.ComponentUltimateTimer(gameObject);
        theContainer.AddTimer("Microwave.FruitCatch", 1, false, () => StartCoroutine(FruitCatch(0)));
    }

    private IEnumerator<object> FruitCatch(float theDelay)
    {
        yield return new WaitForSeconds(theDelay);

        myFruit.layer = LayerMask.NameToLayer("ZenFruit00");
        myFruit.transform.position = fruitPos.position; 

        // Steps left by 28 until x is at most -1.5625, so a fruit starting at 0 ends at -28 after
        // one step, before CloseDoor runs.
        while (myFruit.transform.localPosition.x > -1.5625f)
        {
            myFruit.transform.localPosition = myFruit.transform.localPosition + new Vector3(-28, 0, 0);
        }
        CloseDoor();
    }

    public void SetMicroTimer()
    {
        utComponentContainer theContainer = Game.ComponentUltimateTimer(gameObject);
        var myTimer = theContainer.AddTimer("Microwave.CookFruit", 0.05f, false, CookFruit);
        myTimer.AddPlayMusic(1.0f, sfx_MicroCooking.name, gameObject.name);
    }
    
    public void CookFruit()
    {
        Mode_Zen_Fruit cookedFruit = myFruit.GetComponent<Mode_Zen_Fruit>();
        myFruit.SendMessage("MicroKill", fruitPos);
        Badge_Manager.myZenBadges.UpdateCount(Badge_Zen.Microwave, cookedFruit.myScoreBasedOnConfig[Game.zenConfig]);
    }

    public void ScoreNuke(int nukeMultiplier)
    {
        // The config base score is multiplied by the multiplier: a base of 50 with multiplier 3
        // adds 150 under "Nuke".
        Mode_Zen.s_Instance.AddMicroScore(myScoreBasedOnConfig[Game.zenConfig] * nukeMultiplier, "Nuke");
    }

    public void DisplayFieldScore(int theScore)
    {
    }

    public void FieldScoreComplete()
    {
    }
}
