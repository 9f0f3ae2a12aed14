/*
 * Sequences the cabinet, buddy window and vent through Animation cross-fades, utility timers and
 * myState. Init clears the buddy choice, starts the idle and knock clips, and adds a 1 s knock
 * timer plus an interval timer whose completion goes to Mode_KitchenUtils along with ventOpen.
 * KnockStart moves the state to 1, OpenCabinetStart picks a cabinet into currCabinet and sets 2,
 * and BuddyStart shows the buddy and later sets ventOpen. OpenVentStart and CloseVentStart (states
 * 5 and 6) switch the vent trigger's layer. currCabinet selects the clip and field-score variant
 * for those later steps, and the miss handlers log an event and queue the orange's game-over line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Mode_Zen_Kitchen : MonoBehaviour 
{
    public Animation myAnim;
    public static Mode_Zen_Kitchen s_Instance;

    public int myState;
    [HideInInspector]
    public int currCabinet;

    //Buddy Characters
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
    public int currentBuddy;

    //dishes
    public GameObject dishes;

    //vents
    bool ventOpen;
    public GameObject ventTrigger;
    public Transform ventFruitTarget;
    public ParticleEmitter ventSplatterLeft;
    public ParticleEmitter ventSplatterRight;

    AudioClip currAudioClip;
    AudioClip sfx_ventKill;
    AudioClip sfx_closeVent;

    //field score
    public GameObject myCam;
    public SpriteText fieldScore;
    public Transform fieldScoreTrans;
    public GameObject fieldScoreGO;

    public SpriteText leftCabFieldScore;
    public GameObject leftCabFieldScoreGO;

    public SpriteText rightCabFieldScore;
    public GameObject rightCabFieldScoreGO;

    Material matVentSplatter;

	// Use this for initialization
    void Start()
    {
    }

    public void Init()
    {
        //buddy initialization
        currentBuddy = 999;

        //start knock event
        myAnim.wrapMode = WrapMode.ClampForever;
		
        myAnim.CrossFade("CabinetIdle", 0.5f);

        myAnim.wrapMode = WrapMode.ClampForever;
        // Putting the knock on layer 1 lets it play over the idle clip on layer 0 instead of
        // fading it out.
        myAnim["CabinetKnock"].layer = 1;
        myAnim.CrossFade("CabinetKnock",0.5f);


        utComponentContainer theContainer = Game.ComponentUltimateTimer(gameObject);
        theContainer.AddTimer("KitchenKnockEvent", 1.0f, true, false, KnockStart);
        
        theContainer.AddIntervalTimer("Kitchen.Init_Kitchen00", new float[]{3,7}, true, OnIntervalComplete);      
    }
    
    //start game/game config stuff
    public void GameStarted()
    {
        Mode_Zen.s_Instance.musicHalfway = false;
        ventOpen = false;
    }

    public void GameConfigChange()
    {
        myAnim.CrossFade("CabinetIdle", 0.5f);
    }

    public void NewConfig()
    {
        if (Game.zenConfig < 3)
        {
            // Clip names carry the zenConfig number, so config 1 tunes "CabinetIdle_C1" and its
            // siblings. Configs 0–2 run idle at 0.75 and doors and vent at 1.0; higher configs
            // slow idle to 0.5, shelf clips to 0.95 and doors and vent to 0.75. Every suffixed
            // clip must exist on myAnim.
            myAnim["CabinetIdle_C" + Game.zenConfig].speed = 0.75f;
            myAnim["CabinetOpenShelf_C" + Game.zenConfig].speed = 1.0f;
            myAnim["CabinetCloseShelf_C" + Game.zenConfig].speed = 1.0f;
            myAnim["CabinetOpen_C" + Game.zenConfig].speed = 1.0f;
            myAnim["CabinetClose_C" + Game.zenConfig].speed = 1.0f;
            myAnim["VentOpen_C" + Game.zenConfig].speed = 1.0f;
            myAnim["VentClose_C" + Game.zenConfig].speed = 1.0f;
        }
        else
        {
            myAnim["CabinetIdle_C" + Game.zenConfig].speed = 0.5f;
            myAnim["CabinetOpenShelf_C" + Game.zenConfig].speed = 0.95f;
            myAnim["CabinetCloseShelf_C" + Game.zenConfig].speed = 0.95f;
            myAnim["CabinetOpen_C" + Game.zenConfig].speed = 0.75f;
            myAnim["CabinetClose_C" + Game.zenConfig].speed = 0.75f;
            myAnim["VentOpen_C" + Game.zenConfig].speed = 0.75f;
            myAnim["VentClose_C" + Game.zenConfig].speed = 0.75f;
        }
    }

    //check for interval completde
    public void OnIntervalComplete(object obj, UltimateTimerEventArgs e)
    {
        // While the cabinet is idle, each completed interval also fades the Kitchen prop audio.
        if (myState == 0)
            Mode_Zen.s_Instance.ChangePropAudioLevel("Kitchen", 0, 3);
    
        // ventOpen is passed by reference so the helper can read and change the flag that
        // BuddyStart's timer sets.
        Mode_KitchenUtils.IntervalCompleteCheck(ref ventOpen, this, e);
    }

    public void GameOver()
    {
        myAnim.Stop("CabinetIdle");
        myAnim.Stop("CabinetKnock");
        ventOpen = false;
    }

    //knock event
    public void KnockStart()
    {
        // Knocks are ignored during the first 20 s of gameplay time.
        if (Mode_Zen.s_Instance.utGamePlay.currTime < 20.0f)
            return;

        // Only states 0 and 1 knock. A first knock uses the generic clip, a repeat uses the
        // variant for currCabinet, and either one leaves the state at 1.
        if (myState < 2)
        {
			myAnim.wrapMode = WrapMode.ClampForever;
            if(myState == 0)
                myAnim.CrossFade("CabinetPartialKnock", 0.5f);
            else
                myAnim.CrossFade("CabinetPartialKnock" + currCabinet, 0.5f);

            myState = 1;
        }
    }

    //cabinet opening
    public void OpenCabinetStart()
    {
        // Any state above 1 means a cabinet or the vent is already in use, so the call is ignored.
        if (myState > 1)
            return;

        GamepadManager.VibrateRumble("CabinetOpen");

        myState = 2;
        // Integer Random.Range excludes 3, so the cabinet is 0, 1 or 2.
        int cabinetNum = UnityEngine.Random.Range(0, 3);

        currCabinet = cabinetNum;

        myAnim["KnockResetTimer"].weight = 0.0f;

		myAnim.wrapMode = WrapMode.ClampForever;
        myAnim.CrossFade("CabinetHorzOpen_C" + cabinetNum, 0.5f);
    }

    //fruit got hit by buddy
    public void BuddyHit(GameObject fruit)
    {
		myAnim.wrapMode = WrapMode.ClampForever;

        myAnim.CrossFade("CabinetHorzReverse_C" + currCabinet, 4.0f);
    }

    //buddy start action
    public void BuddyStart()
    {
        utComponentContainer theContainer = Game.ComponentUltimateTimer(gameObject);

        myAnim.CrossFade("CabinetIdle_C" + currCabinet, 0.3f);

        // 999 is Init's no-buddy marker. The first BuddyStart after Init picks 0–4, and later
        // calls keep that choice.
        if (currentBuddy == 999)
            currentBuddy = UnityEngine.Random.Range(0, 5);

        // From zenConfig 2 up, with the mistletoe visible, a coin flip switches to buddy 5. That
        // choice then sticks until Init, since only 999 triggers a new pick.
        if (Game.zenConfig > 1 && UnityEngine.Random.Range(0, 2) == 0 && Mode_Zen_Mistletoe.s_Instance.mySprite.color.a > 0.1f)
            currentBuddy = 5;

        theContainer.AddTimer("BuddyStart", 0.15f, false, CloseCabinetStart);

        // Per-buddy windows scaled by 0.00666666 (about 1/150) give the delay before ventOpen
        // turns true. Buddy 0 draws 150–549, about 1.0 to 3.66 s; buddy 5 draws 500–899, about
        // 3.33 to 5.99 s.
        int[][] buddyWindows = { new[] { 150, 550 }, new[] { 100, 500 }, new[] { 250, 650 }, new[] { 200, 600 }, new[] { 250, 650 }, new[] { 500, 900 } };

        theContainer.AddTimer("BuddyStart00", UnityEngine.Random.Range(buddyWindows[currentBuddy][0], buddyWindows[currentBuddy][1]) * 0.00666666f, false, () => ventOpen = true);
        myBuddy.SetActive(true);

		myAnim.wrapMode = WrapMode.ClampForever;
        myAnim.CrossFade("ButlerWindowOpen_" + currentBuddy, 0.3f);

        Mode_Zen.s_Instance.isBuddyOut = true;

        // Buddies 4 and 5 also play the vent-kill sound as they appear.
        if (currentBuddy == 4 || currentBuddy == 5)
            utSimpleAudioManager.instance.PlayOneShot(sfx_ventKill, myBuddy, SoundVenue.Zen);
    }

    //hide animation
    public void CloseCabinetStart()
    {
		myAnim.wrapMode = WrapMode.ClampForever;
        myAnim.CrossFade("CabinetHorzClose_C" + currCabinet, 0.3f);
    }

    public void OpenVentStart()
    {
        GamepadManager.VibrateRumble("VentOpen");

        myState = 5;
        utSimpleAudioManager.instance.PlayOneShot(sfx_ventKill, myBuddy, SoundVenue.Zen);

        // The vent trigger sits on the ZenFruitKill layer only while open; CloseVentStart returns
        // it to Default.
        ventTrigger.layer = LayerMask.NameToLayer("ZenFruitKill");

        myAnim.wrapMode = WrapMode.ClampForever;
        myAnim.CrossFade("VentOpen_C" + currCabinet, 0.3f);

        // Every board fruit gets ObjectHit("VentDoor_L"), which resets those with a running timer;
        // the same message goes out on close.
        List<GameObject> allFruit = Mode_Zen_Board.s_Instance.GetAllFruitOnBoard();

        foreach (GameObject fruit in allFruit)
        {
            fruit.SendMessage("ObjectHit", "VentDoor_L");
        }

        ventSplatterLeft.GetComponent<ParticleRenderer>().particleRenderMode = ParticleRenderMode.SortedBillboard;
        ventSplatterRight.GetComponent<ParticleRenderer>().particleRenderMode = ParticleRenderMode.SortedBillboard;

        utComponentContainer theContainer = Game.ComponentUltimateTimer(gameObject);

        // The vent closes itself 3.5 s after opening.
        theContainer.AddTimer("VentCloseInterval", 3.5f, false, CloseVentStart);
    }

    public void VentFruitCatch(GameObject fruit)
    {
        fruit.SendMessage("VentKill", ventFruitTarget);
    }

    public void CloseVentStart()
    {
        GamepadManager.VibrateRumble("VentClose");

        myState = 6;
        ventTrigger.layer = LayerMask.NameToLayer("Default");
        myAnim.wrapMode = WrapMode.ClampForever;
        myAnim.CrossFade("VentClose_C" + currCabinet, 0.3f);
        ventOpen = false;
        ventSplatterLeft.GetComponent<ParticleRenderer>().particleRenderMode = ParticleRenderMode.Billboard;
        ventSplatterRight.GetComponent<ParticleRenderer>().particleRenderMode = ParticleRenderMode.Billboard;

        List<GameObject> allFruit = Mode_Zen_Board.s_Instance.GetAllFruitOnBoard();

        foreach (GameObject fruit in allFruit)
        {
            fruit.SendMessage("ObjectHit", "VentDoor_L");
        }

        utSimpleAudioManager.instance.PlayOneShot(sfx_closeVent, gameObject, SoundVenue.Zen);
    }

    public void VentHit()
    {
        // Each miss records an event at the current gameplay time and has the orange's GameOver
        // line run 1 s later.
        Mode_Zen.s_Instance.utGamePlay.AddEvent(new utGamePlayEvent(Mode_Zen.s_Instance.utGamePlay.currTime, "VentFruitCatchMiss"));
		Mode_Zen.s_Instance.utUltimateTimer.AddTimer(new utUltimateTimerData(1.0f, "VentFruitCatchMissVO", Mode_Zen_Orange.s_Instance.GameOver));
    }

    public void DoorHit()
    {
        Mode_Zen.s_Instance.utGamePlay.AddEvent(new utGamePlayEvent(Mode_Zen.s_Instance.utGamePlay.currTime, "CabinetDoorCatchMiss"));
		Mode_Zen.s_Instance.utUltimateTimer.AddTimer(new utUltimateTimerData(1.0f, "CabinetFruitCatchMissVO", Mode_Zen_Orange.s_Instance.GameOver));
    }

    public void DishHit()
    {
        Mode_Zen.s_Instance.utGamePlay.AddEvent(new utGamePlayEvent(Mode_Zen.s_Instance.utGamePlay.currTime, "DishCatchMiss"));
        Mode_Zen.s_Instance.utUltimateTimer.AddTimer(new utUltimateTimerData(1.0f, "DishFruitCatchMissVO", Mode_Zen_Orange.s_Instance.GameOver));
    }

    //field score
    public void DisplayFieldScore(int theScore)
    {
        // Travel grows linearly with the score: 100 moves the label by -8 in local y and +2 in z
        // over 1 s, and 50 moves it by -4 and +1.
        float tempVelY = 8.0f * theScore / 100.0f * -1;
        float tempVelZ = 2.0f * theScore / 100.0f;

        iTween.MoveBy(fieldScoreGO, iTween.Hash("y", tempVelY, "z", tempVelZ, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "FieldScoreComplete", "oncompletetarget", gameObject));
    }

    public void DisplayCabinetFieldScore(int theScore)
    {
        float tempVelY = 8.0f * theScore / 100.0f * -1;
        float tempVelZ = 2.0f * theScore / 100.0f;

        // Cabinet 0 uses the left label, and any value other than 0 or 1 uses the right one.
        // Cabinet 1 shows no label and so gets no completion callback.
        if (currCabinet == 0)
        {
            iTween.MoveBy(leftCabFieldScoreGO, iTween.Hash("y", tempVelY, "z", tempVelZ, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "CabFieldScoreComplete", "oncompletetarget", gameObject));
        }
        else if (currCabinet == 1)
        {
        }
        else
        {
            iTween.MoveBy(rightCabFieldScoreGO, iTween.Hash("y", tempVelY, "z", tempVelZ, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "CabFieldScoreComplete", "oncompletetarget", gameObject));
        }
    }

    public void FieldScoreComplete()
    {
        // The label goes back to its fixed text and start position at near-zero width, then grows
        // to full x scale over 0.3 s.
        fieldScore.Text = "20";
        fieldScore.alignment = SpriteText.Alignment_Type.Left;
        fieldScoreGO.transform.localPosition = new Vector3(0.60f, 1.94f, 0.18f);
        fieldScoreGO.transform.localScale = new Vector3(0.0001f, 1.0f, 1.0f);

        iTween.ScaleTo(fieldScoreGO, iTween.Hash("x", 1, "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
    }

    public void CabFieldScoreComplete()
    {
        if (currCabinet == 0)
        {

            leftCabFieldScoreGO.transform.localPosition = new Vector3(0.17f, 2.2f, 0.34f);
            leftCabFieldScore.Text = "HOLIDAY";
            leftCabFieldScore.alignment = SpriteText.Alignment_Type.Left;

            iTween.ScaleTo(leftCabFieldScoreGO, iTween.Hash("x", 1, "y", 1, "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
        }
        else
        {

            rightCabFieldScoreGO.transform.localPosition = new Vector3(0.60f, 2.2f, 0.34f);
            rightCabFieldScore.Text = "FIGGLECORN";
            rightCabFieldScore.alignment = SpriteText.Alignment_Type.Left;

            iTween.ScaleTo(rightCabFieldScoreGO, iTween.Hash("x", 1, "y", 1, "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
        }
    }
}
