/*
 * Runs Zen mode from one instance that Awake sets. It keeps the score, advances a gameplay clock
 * only while the game is not paused, and drives a repeating timer that flings the board's free
 * fruit. Its public methods take in scoring, tossing and mistletoe events, and it answers through
 * static actions that start the orange's voice lines. Awake must run before BeginFruitIntervals,
 * because the interval timer is added to the container that Awake builds. Mistletoe death handlers
 * gather in one delegate, which is cleared on each notification.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zen mode's controller: its timers and gameplay clock, the score, the fruit intervals that fling
/// the board's fruit, the mistletoe's coming and going, and the props' audio levels.
/// </summary>
public class Mode_Zen : MonoBehaviour
{
    public static Mode_Zen s_Instance;

    public static Action PlayOrangumAudio;
    public static Action PlayOrangumAudioWithoutResponse;
    public static Action<GameObject> PlayOrangumAudioWithResponse;
    public static Action<int, bool> PlayMistletoeConvoAudio;

    public utComponentContainer utContainer;
    public utUltimateTimer utUltimateTimer;
    public utGamePlay utGamePlay = new utGamePlay();

    public int score;
    public bool balloonBonus;
    public float[] fruitInterval = new float[] { 2, 4 };
    public GameObject[] props = new GameObject[0];
    public GameObject tootsieSplatter;

    public bool doBlenderCombosComplete;
    public bool doXplodeApplePart;
    public bool doXplodeBananaPart;
    public bool doXplodeTomatoPart;
    public bool doXplodeCantaloupePart;
    public bool doXplodePineapplePart;
    public bool doXplodeStrawberryPart;
    public bool isBuddyOut;
    public bool microON;
    public bool musicHalfway;
    public int currFruitLayer;
    public List<int> activeFruitLayers = new List<int>();

    Action mistletoeDeath;
    utIntervalTimer fruitTimer;

    void Awake()
    {
        s_Instance = this;
        // Adds an ultimate timer to this object if none exists and keeps its container, so the
        // GetComponent call on the next line finds that timer.
        utContainer = Game.ComponentUltimateTimer(gameObject);
        utUltimateTimer = GetComponent<utUltimateTimer>();
    }

    void Update()
    {
        // currTime stands still while the game is paused, so it counts play time only.
        if (!Game.Pause)
            utGamePlay.currTime += Time.deltaTime;
    }

    public void AddFruitScore(int points, string fruitName)
    {
        score += points;
        if (PlayOrangumAudioWithoutResponse != null)
            PlayOrangumAudioWithoutResponse();
    }

    public void AddMicroScore(int points, string label)
    {
        score += points;
    }

    public void BalloonBonusComplete(int bonus)
    {
        score += bonus;
        balloonBonus = false;
    }

    /// <summary>
    /// (Re)starts the fruit intervals: each flings the board's next free fruit, which answers the
    /// orange; with no fruit free the orange talks alone.
    /// </summary>
    public void BeginFruitIntervals()
    {
        // Stopping the previous timer first keeps a restart from leaving two fruit timers running
        // at once.
        if (fruitTimer != null)
            fruitTimer.Stop();
        fruitTimer = utContainer.AddIntervalTimer("Zen.FruitInterval", fruitInterval, true, (sender, e) =>
        {
            GameObject fruit = TossWholeFruit();
            if (fruit != null)
            {
                if (PlayOrangumAudioWithResponse != null)
                    PlayOrangumAudioWithResponse(fruit);
            }
            else if (PlayOrangumAudio != null)
                PlayOrangumAudio();
        });
    }

    /// <summary>
    /// Flings the board's next free fruit, shown and solid again; null when none is free.
    /// </summary>
    public GameObject TossWholeFruit()
    {
        foreach (Mode_Zen_Fruit fruit in Mode_Zen_Board.s_Instance.fruit)
        {
            // A true slot means the fruit is waiting to be flung. The first waiting fruit in array
            // order is taken, and its slot is set to false so it is not tossed twice.
            if (!Mode_Zen_Board.s_Instance.fruitQueue[fruit.mySprite.rand])
                continue;
            Mode_Zen_Board.s_Instance.fruitQueue[fruit.mySprite.rand] = false;
            fruit.renderer.enabled = true;
            if (fruit.collider == null)
                fruit.gameObject.AddComponent<BoxCollider>();
            fruit.Fling();
            return fruit.gameObject;
        }
        return null;
    }

    public void SubscribeMistletoeDeath(Action onDeath)
    {
        mistletoeDeath += onDeath;
    }

    /// <summary>
    /// Each handler hears of one death, once.
    /// </summary>
    public void NotifyMistletoeDeath()
    {
        // The delegate is copied and cleared before it runs, so a handler that subscribes again
        // during the call waits for the next death instead of firing now.
        Action onDeath = mistletoeDeath;
        mistletoeDeath = null;
        if (onDeath != null)
            onDeath();
    }

    public void MistletoeSpawned()
    {
        // Picks a random index from 0 to Length - 1 of the orange's mistletoe lines, because the
        // int overload of Range excludes its upper bound.
        if (PlayMistletoeConvoAudio != null)
            PlayMistletoeConvoAudio(UnityEngine.Random.Range(0, Mode_Zen_Orange.s_Instance.voMistletoeInteraction.Length), true);
    }

    public void MistletoeDespawned()
    {
        ChangePropAudioLevel(0, 1.0f);
    }

    public void ChangePropAudioLevel(int prop, float level)
    {
        iTween.AudioTo(props[prop], level, 1.0f, 1.0f);
    }

    public void ChangePropAudioLevel(string propName, int level, int time)
    {
        // Every prop with that name is changed, not only the first one found.
        foreach (GameObject prop in props)
            if (prop.name == propName)
                iTween.AudioTo(prop, level, 1.0f, time);
    }

    public void TootsieSplatter(Vector3 position)
    {
        GameObject splatter = (GameObject)Instantiate(tootsieSplatter);
        splatter.transform.position = position;
    }
}
