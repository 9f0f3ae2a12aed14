/*
 * Counts a game clock down and draws it as minutes and seconds on a HUD text each frame.
 * StartTimer sets the time and starts the count, and PauseTimer and BonusTime change it until game
 * over. When the clock reaches zero, or StopTimer runs, FinalTime either advances the stage
 * through StateManager or, in challenge mode, raises BoardManager.ShutdownSystem with -1.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour
{
    public SpriteText gameTimeHUD;
    public Material timerMat;
    private bool timerActive;
    private float timeLeft;
    private float bonusTime;
    private bool finalTime;
    private bool timerExpired;
    private AudioClip sfx_CountdownTick;
    private AudioClip sfx_TimerAlarm;
    
    private bool gameOver = false;
    
    private string formattedText;
    private int tSecs;
    private int oldTSecs;
    private int tMins;
    private int oldTMins;
    
    void Awake()
    {
        gameTimeHUD.autoSize = true;
        gameTimeHUD.FormatString = "";
    }
    
    void Update()
    {
        gameTimeHUD.Text = "";
        
        if( timerActive && !gameOver) 
        {
            timeLeft -= Time.deltaTime;
        }
        // Turns the material red only in a frame that lands in the 0.4 s band between 10.6 and 11
        // seconds left.
        if( timeLeft < 11.0f && timeLeft > 10.6f )
        {
            timerMat.SetColor("_Color", Color.red);
        }
        
        // Casting truncates: 125.7 s gives 2 minutes and 5 seconds.
        tSecs = ( (int)timeLeft ) % 60;
        tMins = ( (int)timeLeft ) / 60;
        
        // The tick plays whenever the seconds value changes to 10 or below, which also happens in
        // later minutes, such as from 1:10 down.
        if(tSecs != oldTSecs )
        {
            oldTSecs = tSecs;
            if( tSecs <= 10 )
            {
                AudioManager.Play2DAudio( AudioManager.EffectsAudio, "TimerTick", sfx_CountdownTick, false );
                if( tSecs == 0)
                {
                    tSecs += 60;
                    tMins--;
                }
            }
        }
        
        // Update reaches FinalTime only when minutes and seconds are both 0 in the frame the
        // minute value changes.
        if( tMins != oldTMins )
        {
            oldTMins = tMins;
            if( tMins == 0 )
            {
                if( tSecs == 0 )
                {
                    gameOver = true;
                    FinalTime();
                }
            }
        }
        
        gameTimeHUD.Text = string.Format("{0}:{1:00}", tMins, tSecs);
    }

    public void Init()
    {
    }
    
    public void StartTimer( float theTime )
    {
        timeLeft = theTime;
        timerActive = true;
    }
    
    public void SetText( string theText )
    {
        gameTimeHUD.Text = theText;
    }
    
    public void PauseTimer( bool theState )
    {
        // Once gameOver is set, timerActive no longer changes here.
        if( gameOver == false )
            timerActive = theState;
    }
    
    public void StopTimer()
    {
        TimerComplete();
    }
    
    public void TimerComplete()
    {
        timerActive = false;
        // timerExpired lets this path reach FinalTime at most once; the Update path guards with
        // gameOver instead.
        if ( timerExpired == false )
        {
            timerExpired = true;
            FinalTime();
            
            gameTimeHUD.Text = "0:00";
        }
    }

    public void BonusTime( float theTime )
    {
        bonusTime = theTime;
        // The string form matters because StopCoroutine by name only stops coroutines started by
        // name.
        StopCoroutine( "IncrementBonus" );
        // Each new bonus stops the previous run.
        StartCoroutine( "IncrementBonus", bonusTime );
    }

    private IEnumerator IncrementBonus(float theValue)
    {
        // A bonus applies only at 60 s or less and caps at 60: 55 s plus 10 s gives 60, not 65;
        // above 60 s it is dropped.
        if( timeLeft <= 60.0f && timerActive && !gameOver)
        {
            timeLeft += theValue;
            timeLeft = Mathf.Min( timeLeft, 60.0f );
        }
        
        IncrementComplete();
        yield break;
    }
    
    private void IncrementComplete()
    {
        bonusTime = 0.0f;
    }
    
    private void FinalTime()
    {
        // Does nothing when StateManager reports the game already over.
        if( !StateManager.s_Instance.GameOver() )
        {
            // Unity's object test: with no ModeChallenge instance, the stage advances as a normal
            // game.
            if ( !ModeChallenge.s_Instance )
            {
        		if( BoardManager.DEBUG_SPEW )
        			Debug.Log( "Not Mode Challenge");
                StateManager.s_Instance.StageManager(null);
            }
            else
            {
        		if( BoardManager.DEBUG_SPEW )
        			Debug.Log( "Mode Challenge");
                if( BoardManager.ShutdownSystem != null )
                    BoardManager.ShutdownSystem(-1);
            }
        }
	}
    
    private void CountDown()
    {
        this.gameObject.active = false;
    }
}
