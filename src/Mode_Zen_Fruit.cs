/*
 * Moves one fruit through an integer state machine and reports what happens to it. Fling launches
 * it from its cached parent with random velocity and spin (state 1). The kill handlers stop it at
 * a blender, stocking, board or vent (state 3, where a started timer can expire). Drifting exits
 * use state 2, a raised balloon uses state 5, and ResetFruit hides it back under its parent in
 * state 0. Update moves the fruit only in states 1 and 2 and counts lifetime only in state 3. Many
 * handlers are reached by name through SendMessage or iTween completion, and they report to the
 * shared board, blender, orange and Mode_Zen singletons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Mode_Zen_Fruit : MonoBehaviour
{
    public enum Type
    {
        Apple,
        Banana,
        Cantaloupe,
        Pineapple,
        Strawberry,
        Tomato,
        Special,
        Holiday,
        Figglecorn
    }

    public Type myType;
    public int myState;
    Transform myParent;
    public PackedSprite mySprite;
    Quaternion myStartRot;
    GameObject myScorableObject;
    public float maxXForce;
    public float maxYForce;
    public float maxZForce;
    public float maxZRot;
    float xMult = 0.35f;
    float yMult = 0.35f;
    float xVel;
    float yVel;
    float zVel;
    float zRot;
    public AudioClip vo_myScream;
    public string[] voBalloonEnter;
    public string[] voWelcomeResponse;
    public int[] myScoreBasedOnConfig;
    public string lastHit;
    public int uniqueHits;
    bool timerOn;
    float startTime;
    float livingTime;
    public float killTime;
    int blenderHits;
    AudioClip currAudioClip;
    bool mouthMove;

	// Update is called once per frame
	public void Update () 
    {
        if (myState == 1)
        {
            transform.position += Vector3.up * yVel * Time.deltaTime;
            transform.position += Vector3.right * xVel * Time.deltaTime;

            // The downward pull is scaled by killTime. With killTime 2 the divisor is 0.3, so yVel
            // drops by about 51.3 per second; a larger killTime gives a flatter, longer arc.
            yVel = yVel - 15.4f * Time.deltaTime / (killTime * .15f);

            zRot += zVel * Time.deltaTime;

            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, zRot);
        }
        else if (myState == 2)
        {
            transform.position += Vector3.up * yVel * Time.deltaTime;
            transform.position += Vector3.right * xVel * Time.deltaTime;

            // Same killTime scaling as state 1 but a pull 15.4 times weaker. With killTime 2 the
            // pull is about 3.3 per second, so an upward yVel of 55 takes roughly 16.5 s to stop.
            yVel -= 1.0f * Time.deltaTime / (killTime * .15f);
        }
        else if (myState == 3)
        {
            livingTime += Time.deltaTime;
            // Only state-3 time counts. If StartTimer ran at livingTime 4 and killTime is 3, the
            // fruit resets once livingTime reaches 7; with timerOn false it stays put.
            if (timerOn && livingTime >= startTime + killTime)
            {
                ResetFruit();
            }
        }
	}

    public void Awake()
    {
        // The starting parent is cached because kill handlers reparent the fruit, and both Fling
        // and ResetFruit return it to this transform.
        myParent = transform.parent;
        mySprite.SetAnimation(0);
    }

    public void MoveOnServingBoard()
    {
        myState = 2;
        xVel = 0.0f;
        // The extra force is 0 to 300 scaled by 0.1, so the fruit leaves with yVel from 55 to 85
        // and no sideways motion.
        float myRandForce = UnityEngine.Random.Range(0.0f, 300.0f);
        yVel = 55.0f + myRandForce * 0.1f;
    }

    public void Fling()
    {
        transform.position = myParent.position;
        myState = 1;

        // Each fling draws fresh values: sideways velocity within ±maxXForce·0.35, upward velocity
        // from 0.35 to maxYForce·0.35 (never downward), and spin within ±maxZForce degrees per
        // second.
        float xForce = UnityEngine.Random.Range(-maxXForce, maxXForce);
        float yForce = UnityEngine.Random.Range(1.0f, maxYForce);
        float zForce = UnityEngine.Random.Range(-maxZForce, maxZForce);

        xVel = xForce * xMult;
        yVel = yForce * yMult;
        zVel = zForce;

        zRot = 0;
    }

    public void StockingKill(GameObject theStocking, Transform theTrans)
    {
        transform.position = theTrans.position;
        transform.rotation = theTrans.rotation;
        myState = 3;
        xVel = 0.0f;
        yVel = 0.0f;

        transform.parent = theStocking.transform;

        iTween.MoveTo(gameObject, iTween.Hash("y", -0.5f, "x", -4.0f, "speed", -5.0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveToStockingScoredZoneDone", "onCompleteParams", theTrans));
    }

    private void MoveToStockingScoredZoneDone()
    {
        myState = 2;
        xVel = 0.0f;
        yVel = 55.0f;

    }

    public void BlenderKill(GameObject theBlender, Transform theTrans)
    {
        transform.position = theTrans.position;
        transform.rotation = theTrans.rotation;
        myState = 3;
        xVel = 0.0f;
        yVel = 0.0f;

        Mode_Zen_Blender.s_Instance.ScoreBlend(gameObject);

        // Objects whose name contains "Pear" fill the blender's second ingredient slot; every
        // other fruit overwrites the first slot's sprite.
        if (gameObject.name.Contains("Pear"))
        {
            Mode_Zen_Blender.s_Instance.myIngredient2.spriteName = mySprite.spriteName;
        }
        else
        {
            Mode_Zen_Blender.s_Instance.myIngredient1.spriteName = mySprite.spriteName;
        }

        transform.parent = theBlender.transform;

        iTween.MoveTo(gameObject, iTween.Hash("y", -0.5f, "x", -4.0f, "speed", -5.0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveToScoredZoneDone", "onCompleteParams", theTrans));
    }

    private void MoveToScoredZoneDone()
    {
        // Unlike the stocking path, velocities stay zero here, so state 2 only applies its small
        // downward pull.
        myState = 2;
    }

    public void BoardKill(Transform boardPos)
    {
        myState = 3;
        xVel = 0;
        yVel = 0;

        // A fruit still under a blender is first placed at that blender's second ingredient
        // position. Assigning transform.parent keeps world position, so the fruit stays at that
        // spot once it moves under the board.
        if (transform.parent != null && transform.parent.GetComponent<Mode_Zen_Blender>())
        {
            transform.localPosition = transform.parent.GetComponent<Mode_Zen_Blender>().myIngredient2pos.localPosition;

            if (Mode_Zen_Orange.s_Instance.myState < 5)
            {
                Mode_Zen_Orange.s_Instance.FruitServed(2, gameObject);
            }
        }

        transform.parent = boardPos;
    }

    public void BoardKillSquash(Transform boardPos)
    {
        // Reuses BoardKill's setup, then flags the board for squash, counts the badge, reports
        // code 0 to the orange and switches to sprite animation 16.
        BoardKill(boardPos);

        Mode_Zen_Board.s_Instance.SquashNeeded();

        Badge_Manager.myZenBadges.UpdateCount(Badge_Zen.Squash, 1);

        Mode_Zen_Orange.s_Instance.FruitServed(0, gameObject);
        mySprite.SetAnimation(16);

        // StopTimer is reached through SendMessage, so Update's state-3 timer can no longer reset
        // the squashed fruit. The fruit then stretches to 1.5 in x over 0.5 s.
        gameObject.SendMessage("StopTimer");
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }

    public void BoardKillMarshmellow(Transform boardPos)
    {
        BoardKill(boardPos);

        Badge_Manager.myZenBadges.UpdateCount(Badge_Zen.Marshmallow, 1);

        Mode_Zen_Board.s_Instance.SpawnMarshmallow(mySprite.spriteName);

        ResetFruit();
    }

    public void MicroKill(Transform boardPos)
    {
        myState = 2;
        xVel = 0;
        yVel = 0;

        ResetFruit();
    }

    public void NukeFruit()
    {
        mySprite.SetAnimation(15);
    }

    public void BoardDone()
    {
        ResetFruit();
    }

    public void VentKill(Transform theTrans)
    {
        myState = 3;
        xVel = 0;
        yVel = 0;

        transform.position = theTrans.position;

        Badge_Manager.myZenBadges.UpdateCount(Badge_Zen.Figgleporter, 1);

        RecordKill();
    }

    public void RecordKill()
    {
    }

    public void VentDone()
    {
        Mode_Zen.s_Instance.TossWholeFruit();
        ResetFruit();
    }

    public void WallHit()
    {
    }

    public void BalloonScore(int theScore)
    {
        StartCoroutine(BalloonScore00(theScore));
        BalloonEnterSilent();
    }

    public IEnumerator<object> BalloonScore00(int theScore)
    {
        Badge_Manager.myZenBadges.UpdateCount(Badge_Zen.Balloon, 1);

        Mode_Zen_Orange.s_Instance.BalloonScore();

        // Waits frame by frame while the orange's state is 1 or 11 before raising the balloon.
        while (Mode_Zen_Orange.s_Instance.myState == 1 || Mode_Zen_Orange.s_Instance.myState == 11)
            yield return null;

        myState = 5; // setting "my AI" off so he holds up his ballon for a few periods
        GameObject theBalloon = Mode_Zen_BalloonManager.s_Instance.GetBalloon();
        // The balloon becomes a child at local z -10, scaled 0.2 by 0.35, so it follows the fruit.
        theBalloon.transform.parent = gameObject.transform;
        theBalloon.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
        theBalloon.transform.localScale = new Vector3(0.2f, 0.35f, 1.0f);

        Mode_Zen.s_Instance.utContainer.AddTimer("Fruit.BalloonScore", 0.2f, false, Mode_Zen_BalloonManager.s_Instance.BalloonFall);

        yield return null;
    }

    public void BalloonEnterSilent()
    {
        GamepadManager.VibrateRumble("BalloonHit-Suck");
        mySprite.SetAnimation(3);
        BalloonEnterSpeak();
    }

    public void BalloonEnterSpeak()
    {
        // Integer Random.Range excludes the upper bound, so any entry can be picked, but the array
        // must not be empty. The as-cast leaves currAudioClip null when no AudioClip loads from
        // that path.
        currAudioClip = Resources.Load(voBalloonEnter[UnityEngine.Random.Range(0, voBalloonEnter.Length)], typeof(AudioClip)) as AudioClip;
        FruitRandomizer.FruitSpeak(SoundVenue.Zen, currAudioClip, gameObject, true, 0.1f, mySprite); 
    }

    public void PlayFruitAudio()
    {
        int rndFruitSpeak = UnityEngine.Random.Range(0, voBalloonEnter.Length);
        currAudioClip = Resources.Load(voBalloonEnter[rndFruitSpeak], typeof(AudioClip)) as AudioClip;
        FruitRandomizer.FruitSpeak(SoundVenue.Zen, currAudioClip, Mode_Zen.s_Instance.gameObject, false, 0.0f, mySprite); 
    }

    public void PlayFruitWelcomeResponse()
    {
        if (!mouthMove)
        {
            int rndFruitSpeak = UnityEngine.Random.Range(0, voWelcomeResponse.Length);
            currAudioClip = Resources.Load(voWelcomeResponse[rndFruitSpeak], typeof(AudioClip)) as AudioClip;
            FruitRandomizer.FruitSpeak(SoundVenue.Zen, currAudioClip, Mode_Zen.s_Instance.gameObject, false, 0.1f, mySprite);
        }
    }

    public void BalloonDrop(int theScore)
    {
        // The fruit's own score for the current zenConfig is added only when no balloon bonus is
        // running; myScoreBasedOnConfig needs an entry for each config index.
        if (!Mode_Zen.s_Instance.balloonBonus)
        {
            Mode_Zen.s_Instance.AddFruitScore(myScoreBasedOnConfig[Game.zenConfig], name);
            Mode_Zen.s_Instance.BeginFruitIntervals();
        }

        Mode_Zen.s_Instance.BalloonBonusComplete(theScore);

        ResetFruit();
    }

    public void ResetFruit()
    {
        // Tweens stop first so none keeps moving the fruit after reparenting. The orange re-rolls
        // its random clip indexes, and the board's fruitQueue slot at the sprite's rand is set
        // back to true.
        iTween.Stop(gameObject);
        Mode_Zen_Orange.s_Instance.Init();

        Mode_Zen_Board.s_Instance.fruitQueue[mySprite.rand] = true;

        myState = 0;
        // The fruit is hidden rather than destroyed. Only its collider is destroyed, so the idle
        // fruit stops registering collisions.
        gameObject.renderer.enabled = false;

        transform.parent = myParent;
        mySprite.SetAnimation(0);

        Destroy(gameObject.collider);
    }

    public void BonusBuddyHit()
    {
        // This applies only while liveConfig is 2 or less: an object tagged Apple adds 3 (2
        // becomes 5), anything else adds 1 (2 becomes 3).
        if (Game.liveConfig <= 2)
        {
            if (tag == "Apple")
                Game.liveConfig += 3;
            else
                Game.liveConfig++;
        }

        // Afterwards the fruit leaves the hit layers and sinks slowly in state 2. The two-argument
        // Vector3 sets z scale to 0.
        gameObject.layer = LayerMask.NameToLayer("Default");
        myState = 2;
        xVel = 0;
        yVel = -1f;
        maxZRot = 90;
        transform.localScale = new Vector3(0.6f, 0.6f);
    }

    public void CupHit(string blenderName)
    {
        // Only a name that differs from the previous hit counts, so hits A, A, B, A give
        // uniqueHits 3.
        if (blenderName != lastHit)
        {
            uniqueHits++;
            lastHit = blenderName;

            // From the third unique hit on, every further unique hit sets the kill layer again and
            // speaks again.
            if (uniqueHits > 2)
            {
                gameObject.layer = LayerMask.NameToLayer("ZenFruitKill");
                PlayFruitAudio();
            }

            // A cantaloupe's timer stops on its first unique cup hit, so Update won't time it out
            // afterwards.
            if (myType == Type.Cantaloupe)            
            {
                StopTimer();
            }
        }
    }

    public void ShelfHit(string shelfName)
    {
        // Names ending in "Right" push the fruit left at 10 units per second; any other shelf
        // pushes it right.
        if (shelfName.EndsWith("Right"))
        {
            xVel = -10.0f;
        }
        else
        {
            xVel = 10.0f;
        }
    }

    public void ObjectHit(string objectName)
    {
        // Mode_Zen_Kitchen sends "VentDoor_L" to every board fruit when the vent opens or closes;
        // only fruit with a running timer reset.
        if (timerOn && objectName == "VentDoor_L")
            ResetFruit();
    }

    public void GroundHit()
    {
        ResetFruit();
    }

    public void StartTimer()
    {
        // The full killTime is measured from this call, because the start mark is the current
        // livingTime.
        startTime = livingTime;
        timerOn = true;
    }

    public void StopTimer()
    {
        timerOn = false;
    }

    public void ChangeAudioLevel(float level)
    {
        FruitRandomizer.FruitAudioManager(currAudioClip, gameObject, level, 1.5f);
    }

    public void ChangeAudioLevelInstantly(float level)
    {
        FruitRandomizer.FruitAudioManagerInstantly(currAudioClip, gameObject, level);
    }

} // class
