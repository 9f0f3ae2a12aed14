/*
 * Controls the orange host's voice and talk animation in Zen mode. OnEnable and OnDisable hook its
 * players into Mode_Zen's static audio delegates. Awake records which welcome and buddy-talk clip
 * belongs to each fruit on Mode_Zen_FruitManager, so later calls can index clips by fruit. Most
 * event handlers speak only while myState is 0. RSG prepares a stage's fruit list and blender
 * combos, and Update plays a pending fruit reply once the orange's own AudioSource goes quiet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Mode_Zen_Orange : MonoBehaviour 
{
    public delegate void OrangeAudioComplete(bool dispatchCompleteEvent);
    /// <summary>
    /// Raised by PlayConvoDialog when a mistletoe convo line ends, carrying the dispatch flag;
    /// Mode_Zen_Mistletoe subscribes to it in its Awake.
    /// </summary>
    public static OrangeAudioComplete MistletoeAudioComplete;
    public int myState;
    public static Mode_Zen_Orange s_Instance;

    public PackedSprite mySprite;
    public GameObject cuttingBoard;
    bool mouthMove;
    
    /// <summary>
    /// Init re-rolls the first four indexes, and Mode_Zen_Fruit.ResetFruit calls Init on every
    /// fruit reset.
    /// </summary>
    public int rndFruitServed;
    public int rndFlickDelay;
    public int rndBlenderEnter;
    public int rndBlenderDone;
    public int rndGenericKill;

    //Audio
    public AudioClip[] voRSG;
    public AudioClip[] voFruitWelcome;
    public AudioClip[] voBlenderEnter;
    public AudioClip[] voStockingEnter;
    public AudioClip[] voBuddyTalk;
    public AudioClip[] voGameOver;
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

    AudioClip currAudioClip;

    bool appleServed;
    bool bananaServed;
    bool tomatoServed;
    bool cantaloupeServed;
    bool pineappleServed;
    bool strawberryServed;
    bool holidayServed;
    bool figglecornServed;
    bool specialServed;
    bool squashServed;

    /// <summary>
    /// These hold a pending reply: while fruitResponse is true, Update waits and then plays a
    /// response on fruitToRespond's object.
    /// </summary>
    Mode_Zen_Fruit fruitToRespond;
    bool fruitResponse;

    /// <summary>
    /// Every handler added here is removed in OnDisable, so a disable and enable cycle leaves no
    /// duplicate subscriptions.
    /// </summary>
    void OnEnable()
    {
        Mode_Zen.PlayOrangumAudio += PlayOrangeAudio;
        Mode_Zen.PlayOrangumAudioWithResponse += PlayOrangeAudioFruitServed;
        Mode_Zen.PlayOrangumAudioWithoutResponse += PlayOrangeAudioFruitServedNoResponse;
        Mode_Zen.PlayMistletoeConvoAudio += PlayMistletoeAudio;
    }

    void OnDisable()
    {
        Mode_Zen.PlayOrangumAudio -= PlayOrangeAudio;
        Mode_Zen.PlayOrangumAudioWithResponse -= PlayOrangeAudioFruitServed;
        Mode_Zen.PlayOrangumAudioWithoutResponse -= PlayOrangeAudioFruitServedNoResponse;
        Mode_Zen.PlayMistletoeConvoAudio -= PlayMistletoeAudio;
    }

    public void Awake()
    {
        // The clip scan writes into Mode_Zen_FruitManager.s_Instance, which must already exist
        // when this Awake runs.
        s_Instance = this;
        int clipIndex = 0;

        //welcome fruit
        while (clipIndex < voFruitWelcome.Length)
        {
            // FindLocalizedOrange turns a clip name into a code 0–7 (apple, banana, tomato,
            // cantaloupe, pineapple, strawberry, holiday, figglecorn), and the clip's array index
            // is stored under that fruit. If welcome clip 2 maps to code 2, tomato becomes 2.
            // Other codes are ignored, and a later clip with the same code overwrites an earlier
            // one.
            switch (FindLocalizedOrange(voFruitWelcome[clipIndex].name)) {
                case 0:
                    Mode_Zen_FruitManager.s_Instance.apple = clipIndex;
                    break;
                case 1:
                    Mode_Zen_FruitManager.s_Instance.banana = clipIndex;
                    break;
                case 2:
                    Mode_Zen_FruitManager.s_Instance.tomato = clipIndex;
                    break;
                case 3:
                    Mode_Zen_FruitManager.s_Instance.cantaloupe = clipIndex;
                    break;
                case 4:
                    Mode_Zen_FruitManager.s_Instance.pineapple = clipIndex;
                    break;
                case 5:
                    Mode_Zen_FruitManager.s_Instance.strawberry = clipIndex;
                    break;
                case 6:
                    Mode_Zen_FruitManager.s_Instance.holiday = clipIndex;
                    break;
                case 7:
                    Mode_Zen_FruitManager.s_Instance.figglecorn = clipIndex;
                    break;
            }
            clipIndex++;
        }

        clipIndex = 0;

        //buddy talk
        while (clipIndex < voBuddyTalk.Length)
        {
            // The same mapping fills the talk* slots from the buddy-talk clips. The two arrays are
            // mapped independently, so a fruit's welcome and talk indexes can differ.
            switch (FindLocalizedOrange(voBuddyTalk[clipIndex].name))
            {
                case 0:
                    Mode_Zen_FruitManager.s_Instance.talkApple = clipIndex;
                    break;
                case 1:
                    Mode_Zen_FruitManager.s_Instance.talkBanana = clipIndex;
                    break;
                case 2:
                    Mode_Zen_FruitManager.s_Instance.talkTomato = clipIndex;
                    break;
                case 3:
                    Mode_Zen_FruitManager.s_Instance.talkCantaloupe = clipIndex;
                    break;
                case 4:
                    Mode_Zen_FruitManager.s_Instance.talkPineapple = clipIndex;
                    break;
                case 5:
                    Mode_Zen_FruitManager.s_Instance.talkStrawberry = clipIndex;
                    break;
                case 6:
                    Mode_Zen_FruitManager.s_Instance.talkHoliday = clipIndex;
                    break;
                case 7:
                    Mode_Zen_FruitManager.s_Instance.talkFigglecorn = clipIndex;
                    break;
            }
            clipIndex++;
        }
    }

    public void Update()
    {
        if (fruitResponse)
        {
            // The reply waits, checked once per frame, until the orange's own AudioSource has
            // stopped.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                Mode_Zen.s_Instance.currFruitLayer = GamepadManager.PlayRandomAudio(GamepadManager.myZenFruitResponses, fruitToRespond.gameObject, 0.6f, 4.0f, new int[] { 65, 66, 67 }, 1);
                if (fruitToRespond != null)
                {
                    // When the returned layer is listed in switchLayersOnStacking, the fruit
                    // reference is dropped, which skips the layer-list removal below.
                    if (GamepadManager.switchLayersOnStacking.Contains(Mode_Zen.s_Instance.currFruitLayer))                
                    {
                        fruitToRespond = null;
                    }
                }
                // Clearing the flag makes the reply play once; the removal below runs only in this
                // same frame.
                fruitResponse = false;
            }

            // The replying fruit's layer leaves the list once, when its reply starts.
            if (fruitToRespond != null && !fruitResponse)
            {
                if (Mode_Zen.s_Instance.activeFruitLayers.Contains(fruitToRespond.gameObject.layer))
                {
                    // LastIndexOf removes only the newest occurrence: with activeFruitLayers [8,
                    // 9, 8] and layer 8, the list becomes [8, 9].
                    Mode_Zen.s_Instance.activeFruitLayers.RemoveAt(Mode_Zen.s_Instance.activeFruitLayers.LastIndexOf(fruitToRespond.gameObject.layer));
                }
                else if (fruitToRespond.gameObject.layer == LayerMask.NameToLayer("ZenFruitKill"))
                {
                    for (int i = 0; i < Mode_Zen.s_Instance.activeFruitLayers.Count; i++)
                    {
                        if (Mode_Zen.s_Instance.activeFruitLayers[i] == fruitToRespond.gameObject.layer)
                        {
                            Mode_Zen.s_Instance.activeFruitLayers.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }
    }

    public void Init()
    {
        // Integer Random.Range excludes the upper bound, so each index is valid for a non-empty
        // array. rndBlenderDone is drawn from voBlenderEnter's length too.
        rndFruitServed = UnityEngine.Random.Range(0, voRSG.Length);
        rndFlickDelay = UnityEngine.Random.Range(0, voFruitWelcome.Length);
        rndBlenderEnter = UnityEngine.Random.Range(0, voBlenderEnter.Length);
        rndBlenderDone = UnityEngine.Random.Range(0, voBlenderEnter.Length);
    }

    public void RSG(int theStage)
    {
        // The stage fruit list is rebuilt before anything below reads fruitStageList.
        Mode_Zen_FruitManager.s_Instance.GenerateStageFruitList();
        
        // Stages 0, 1 and 2 each raise two fruit explode-part flags on Mode_Zen, and every
        // non-negative stage resets the blender combos.
        if (theStage == 0)
        {
            Mode_Zen.s_Instance.doXplodeBananaPart = true;
            Mode_Zen.s_Instance.doXplodeApplePart = true;
            Mode_Zen_FruitManager.s_Instance.ResetBlenderCombos();
        }
        else if (theStage == 1)
        {
            Mode_Zen.s_Instance.doXplodeTomatoPart = true;
            Mode_Zen.s_Instance.doXplodeCantaloupePart = true;
            Mode_Zen_FruitManager.s_Instance.ResetBlenderCombos();
        }
        else if (theStage == 2)
        {
            Mode_Zen.s_Instance.doXplodePineapplePart = true;
            Mode_Zen.s_Instance.doXplodeStrawberryPart = true;
            Mode_Zen_FruitManager.s_Instance.ResetBlenderCombos();
        }
        else if (theStage > 2)
        {
            Mode_Zen_FruitManager.s_Instance.ResetBlenderCombos();
        }

        // Only in zenConfig 3 is BuddyList() added onto this stage's entry, which happens before
        // GenerateRSGFruit reads it.
        if (Game.zenConfig == 3)
        {
            Mode_Zen_FruitManager.s_Instance.fruitStageList[theStage] = Mode_Zen_FruitManager.s_Instance.fruitStageList[theStage] + Mode_Zen_BonusBuddy.BuddyList();
        }

        Mode_Zen_FruitManager.s_Instance.GenerateRSGFruit("Zen");

        // This runs once; it drops the first random fruit when it equals one of the last two after
        // a differing entry.
        while (true)
        {
            for (int i = 0; i < Mode_Zen_Board.s_Instance.theRand.Count; i++)
            {
                if (Mode_Zen_Board.s_Instance.theRand[i] != Mode_Zen_Board.s_Instance.theRand[0])
                {
                    // Example: theRand [3, 3, 5, 3] first differs at index 2, and 3 equals the
                    // last entry, so index 0 of theRand and theFruitName is removed, giving [3, 5,
                    // 3]. [4, 4, 4] has no differing entry and is left alone. A differing entry
                    // implies at least two items, so Count - 2 is in range.
                    if (Mode_Zen_Board.s_Instance.theRand[0] == Mode_Zen_Board.s_Instance.theRand[Mode_Zen_Board.s_Instance.theRand.Count - 1] ||
                        Mode_Zen_Board.s_Instance.theRand[0] == Mode_Zen_Board.s_Instance.theRand[Mode_Zen_Board.s_Instance.theRand.Count - 2]) {

                        Mode_Zen_Board.s_Instance.theRand.RemoveAt(0);
                        Mode_Zen_Board.s_Instance.theFruitName.RemoveAt(0);
                        break;
                    }

                    break;
                }
            }
            break;
        }

        // When no blender combos remain after generation, the combo badge is counted and
        // Mode_Zen.doBlenderCombosComplete is set.
        if (Mode_Zen_FruitManager.s_Instance.isBlenderCombosEmpty())
        {
            Badge_Manager.myZenBadges.UpdateCount(Badge_Zen.Combo, 1);
            Mode_Zen.s_Instance.doBlenderCombosComplete = true;
        }
    }

    void SquashServed()
    {
        squashServed = true;
    }

    /// <summary>
    /// Most handlers from here down react only in state 0. HolidayScore and NewHS accept any state,
    /// and MicroOpen also accepts state 1.
    /// </summary>
    public void FruitServed(int theFruit, GameObject fruitServed)
    {
        if (myState == 0)
        {
            fruitRespond(theFruit, fruitServed);
        }
    }

    public void BlenderEnter(string theFruit, bool isBank)
    {
        if (myState == 0)
        {
            fruitRespond(theFruit);
        }
    }

    public void StockingEnter(string theFruit, bool isBank)
    {
        if (myState == 0)
        {
            fruitRespond(theFruit);
        }
    }

    public void BoardEnter()
    {
        if (myState == 0)
        {
            FruitRandomizer.FruitSpeak(SoundVenue.Zen, voBoardEnter, gameObject, false, 0.1f, mySprite);  
        }
    }

    public void CabinetOpened()
    {
        if (myState == 0)
        {

        }
    }

    public void BuddyHit()
    {
        if (myState == 0)
        {
            mySprite.SetAnimation(Mode_Zen_FruitManager.s_Instance.talkBuddy);
            currAudioClip = voBuddyHit;

            // Unity's implicit bool is false for an unassigned clip, so the talk animation still
            // plays but no sound does.
            if (voBuddyHit)
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voBuddyHit, gameObject, false, 0.1f, mySprite); 
        }
    }

    public void VentEnter()
    {
        if (myState == 0)
        {

        }
    }

    public void BalloonEnter()
    {
        if (myState == 0)
        {
            FruitRandomizer.FruitSpeak(SoundVenue.Zen, voBalloonEnter, gameObject, false, 0.1f, mySprite); 
            GamepadManager.VibrateRumble("BalloonReveal");
        }
    }

    public void BalloonScore()
    {
        if (myState == 0)
        {
            TalkPlayer(voBalloonBonus, 0.3f, 7);
        }
    }

    public void HolidayScore()
    {
        TalkPlayer(voHolidayBonus, 0.3f, 7);
    }

    /// <summary>
    /// Unlike the parameterless overload, this also switches to the holiday talk animation, and its
    /// voice line is optional.
    /// </summary>
    public void HolidayScore(bool playAudio)
    {
        mySprite.SetAnimation(Mode_Zen_FruitManager.s_Instance.talkHoliday);

        if (playAudio)
        {
            TalkPlayer(voHolidayBonus, 0.3f, 7);
        }
    }

    public void MicroOpen()
    {
        if (myState <= 1)
        {
            TalkPlayer(voMicroOpen, 0.3f, 7);
        }
    }

    public void LevelUp()
    {
        if (myState == 0)
        {
            TalkPlayer(voLevelUp, 0.3f, 7);
        }
    }

    public void GameOver()
    {
        if (myState == 0)
        {
            // Any voGameOver clip may be picked. Mode_Zen_Kitchen schedules this 1 s after a vent,
            // door or dish miss.
            TalkPlayer(voGameOver[UnityEngine.Random.Range(0,voGameOver.Length)], 0.3f, 7);
        }
    }

    public void NewHS()
    {
        TalkPlayer(voNewHS, 0.3f, 7);
    }

    private void PlayMistletoeAudio(int convoIndex, bool dispatchEvent)
    {
        StartCoroutine(PlayConvoDialog(convoIndex, 0.15f, dispatchEvent));
    }

    private IEnumerator<object> PlayConvoDialog(int theConvoNumber, float theDelay,bool dispatchEvent)
    {
        yield return new WaitForSeconds(theDelay);

        utSimpleAudioManager.instance.PlayOneShot(voMistletoeInteraction[theConvoNumber], gameObject, gameObject.tag, 1.0f, 0, 0.0f, 1.0f, 1.0f, mouthMove);

        // The wait for the AudioSource to stop happens only when MistletoeAudioComplete has a
        // subscriber; the dispatch flag passes through unchanged.
        if (MistletoeAudioComplete != null)
        {
            while (gameObject.GetComponent<AudioSource>().isPlaying)
                yield return null;

            MistletoeAudioComplete(dispatchEvent);
        }
    }

    public void PlayOrangeAudio()
    {
        // FindRnd picks a case from orangeFruitList. The cases run apple, tomato, cantaloupe,
        // pineapple, strawberry, holiday, figglecorn, so they are not Awake's codes, and no case
        // picks banana.
        switch (FindRnd(Mode_Zen_FruitManager.s_Instance.orangeFruitList))
        {
            case 0:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.apple], gameObject, false, 0.1f, mySprite); 
                break;
            case 1:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.tomato], gameObject, false, 0.1f, mySprite); 
                break;
            case 2:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.cantaloupe], gameObject, false, 0.1f, mySprite); 
                break;
            case 3:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.pineapple], gameObject, false, 0.1f, mySprite); 
                break;
            case 4:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.strawberry], gameObject, false, 0.1f, mySprite); 
                break;
            case 5:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.holiday], gameObject, false, 0.1f, mySprite); 
                break;
            case 6:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.figglecorn], gameObject, false, 0.1f, mySprite); 
                break;
        }
    }

    public void PlayOrangeAudioFruitServed(GameObject fruitServed)
    {
        switch (FindRnd(Mode_Zen_FruitManager.s_Instance.orangeFruitList))
        {
            case 0:
                // The chosen fruit's welcome-clip index and the served object go to fruitRespond
                // instead of being spoken here.
                fruitRespond(Mode_Zen_FruitManager.s_Instance.apple, fruitServed);
                break;
            case 1:
                fruitRespond(Mode_Zen_FruitManager.s_Instance.tomato, fruitServed);
                break;
            case 2:
                fruitRespond(Mode_Zen_FruitManager.s_Instance.cantaloupe, fruitServed);
                break;
            case 3:
                fruitRespond(Mode_Zen_FruitManager.s_Instance.pineapple, fruitServed);
                break;
            case 4:
                fruitRespond(Mode_Zen_FruitManager.s_Instance.strawberry, fruitServed);
                break;
            case 5:
                fruitRespond(Mode_Zen_FruitManager.s_Instance.holiday, fruitServed);
                break;
            case 6:
                fruitRespond(Mode_Zen_FruitManager.s_Instance.figglecorn, fruitServed);
                break;
        }
    }

    public void PlayOrangeAudioFruitServedNoResponse()
    {
        // Uses the same selection and clips as PlayOrangeAudio, and is the handler hooked to
        // PlayOrangumAudioWithoutResponse.
        switch (FindRnd(Mode_Zen_FruitManager.s_Instance.orangeFruitList))
        {
            case 0:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.apple], gameObject, false, 0.1f, mySprite); 
                break;
            case 1:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.tomato], gameObject, false, 0.1f, mySprite);  
                break;
            case 2:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.cantaloupe], gameObject, false, 0.1f, mySprite);  
                break;
            case 3:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.pineapple], gameObject, false,0.1f,mySprite);  
                break;
            case 4:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.strawberry],gameObject, false, 0.1f, mySprite);  
                break;
            case 5:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.holiday], gameObject, false, 0.1f, mySprite);  
                break;
            case 6:
                FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[Mode_Zen_FruitManager.s_Instance.figglecorn], gameObject, false, 0.1f, mySprite);  
                break;
        }
    }
} // end of class
