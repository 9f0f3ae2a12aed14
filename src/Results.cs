/*
 * Fills the end-of-game results screen from ApplicationModel counters and reports score and
 * achievements through Unity's Social API. DisplayResults writes score, accuracy, high score and
 * kill counts, reports the leaderboard score for an authenticated user and unlocks threshold
 * achievements. The sharing buttons go through the Sharing singleton, whose events, wired in
 * OnEnable and OnDisable, re-enable touch input and clear twitterActive and facebookActive.
 * RestartGame shows an alert through the UI singleton, and MainMenu clears the platform profile
 * and loads the menu scene.
 */
using UnityEngine;
using System.Collections;

public class Results : MonoBehaviour
{
	public SpriteText gameScore;
	public SpriteText highScore;
   	public SpriteText appleKills;
   	public SpriteText bananaKills;
   	public SpriteText tomatoKills;
   	public SpriteText cantaloupeKills;
   	public SpriteText pineappleKills;
   	public SpriteText strawberryKills;
   	public SpriteText figglecornKills;
   	public SpriteText accuracy;
    public SpriteText overallKills;
    public SpriteText level;
    public SpriteText prompt;
    public GameObject postButtons;
    public GameObject fbButton;
    public GameObject twitterButton;
    public GameObject fbButtonLite;
    public GameObject twitterButtonLite;
	public GameObject gcButton;

	public GameObject IAPOrangeResults;
   	
   	private bool twitterActive = false;
    private bool facebookActive = false;
    private bool resultsDisplayed = false;
    
    /// <summary>
    /// Labels for the RestartGame alert; set in Start, so before Start it is null.
    /// </summary>
    private string[] buttons;
    
	void Start()
	{
        buttons = new string[] { "OK" };
        // The result is discarded; only the call to Instance matters.
        Singleton<Sharing>.Instance();
	}
	
    void OnEnable()
    {
        // Each handler added here is removed in OnDisable, so an inactive results screen receives
        // no sharing callbacks.
        Singleton<Sharing>.Instance().twitterDidLoginEvent += TwitterLogin;
        Singleton<Sharing>.Instance().twitterLoginFailedEvent += TwitterLoginFailed;
        Singleton<Sharing>.Instance().twitterDidPost += TwitterPost;
        Singleton<Sharing>.Instance().twitterPostFailedEvent += TwitterPostFailed;
        Singleton<Sharing>.Instance().facebookLoginFailedEvent += FBLoginFailed;
        Singleton<Sharing>.Instance().facebookDidPost += FBPost;
        Singleton<Sharing>.Instance().facebookPostFailedEvent += FBPostFailed;
    }

    void OnDisable()
    {
        Singleton<Sharing>.Instance().twitterDidLoginEvent -= TwitterLogin;
        Singleton<Sharing>.Instance().twitterLoginFailedEvent -= TwitterLoginFailed;
        Singleton<Sharing>.Instance().twitterDidPost -= TwitterPost;
        Singleton<Sharing>.Instance().twitterPostFailedEvent -= TwitterPostFailed;
        Singleton<Sharing>.Instance().facebookLoginFailedEvent -= FBLoginFailed;
        Singleton<Sharing>.Instance().facebookDidPost -= FBPost;
        Singleton<Sharing>.Instance().facebookPostFailedEvent -= FBPostFailed;
    }
	
#region SHARING
    
    //POSTING TO TWITTER
    public void TwitterButton()
    {
        // When already signed in, TwitterLogin runs directly; otherwise it runs when
        // twitterDidLoginEvent fires after loginWithTwitter.
        if( Singleton<Sharing>.Instance().isSignedInOnTwitter == true )
            TwitterLogin( "TWITTER: Logged in", "@SandBox" );
        else
        {
            Singleton<Sharing>.Instance().loginWithTwitter();
        }
    }
    
    /// <summary>
    /// Both arguments are ignored; the tweet is built from the displayed score text.
    /// </summary>
    public void TwitterLogin( string textOne, string textTwo )
    {
        string tweetText = string.Format( "I scored {0} points in Monkey Drama. #MonkeyDrama", gameScore.Text);
        // twitterActive stays true until TwitterPost's coroutine or a failure resets it.
        if( !twitterActive )
            twitterActive = true;
        Singleton<Sharing>.Instance().postOnTwitter( tweetText );
    }
    
    public void TwitterLoginFailed( string theError )
    {
        // Re-enables touch input and shows an alert explaining that login is needed to post.
        TouchableObject.inputEnabled = true;
        Singleton<UI>.Instance().showAlert( "Log in failed", "You need to log into twitter to post your score to twitter" );
    }
    
    public void TwitterPost()
    {
        // Acts only on posts started from this screen, since twitterActive is set in TwitterLogin.
        if( twitterActive )
        {
            twitterActive = true;
            StartCoroutine( _twitterPost() );
        }
    }

    private IEnumerator _twitterPost()
    {
        // Holds twitterActive true for 4 s after a post before clearing it and re-enabling input.
        yield return new WaitForSeconds(4);
        twitterActive = false;
        TouchableObject.inputEnabled = true;

    }

    public void TwitterPostFailed( string theError )
    {
        twitterActive = false;
        TouchableObject.inputEnabled = true;
    }
    
    //POSTING TO FACEBOOK
    public void FBButton()
    {
        string postText = string.Format( "I scored {0} points in Monkey Drama!", gameScore.Text);
            // facebookActive is cleared by any of the three Facebook events below.
            if( !facebookActive )
                facebookActive = true;

            Singleton<Sharing>.Instance().postOnFacebookDialog(  "Monkey Drama",
                                        "http://www.studio.example/images/game_icon.png",
                                        "SandBox External Image Back Link",
                                        postText,
                                        "http://www.publisher.example/games/monkey-drama/",
                                        "This is a facebook post message",
                                        "Check out Monkey Drama" );
    }
    
    public void FBLoginFailed( string theError )
    {
        //called when facebook dialog cancelled
        facebookActive = false;
        TouchableObject.inputEnabled = true;
    }
    
    public void FBPost()
    {
        facebookActive = false;
        TouchableObject.inputEnabled = true;
    }
    
    public void FBPostFailed( string theError )
    {
        //called when facebook dialog cancelled
        Debug.Log( "FB POST FAILED"  );
        facebookActive = false;
        TouchableObject.inputEnabled = true;
    }
       
    
    //GAME CENTER BUTTON
    public void GCButton()
    {
		// Opens the platform leaderboard UI through Unity's Social API.
		UnityEngine.Social.ShowLeaderboardUI();
    }
    
    
#endregion
    
    
    
    public void RestartGame()
    {
        TouchableObject.inputEnabled = true;
        // Input is re-enabled before the alert appears; buttons supplies its single label.
        Singleton<UI>.Instance().showAlert( "Under Construction", "", buttons, this, "RestartGame", "MainMenu", null, "", false );
    }
	
	public void MainMenu()
	{
		ApplicationModel.platformProfile = null;
       	// Components are divided by 255 to reach the 0 to 1 range Color expects: 131.5 / 255 ≈
       	// 0.516.
       	Camera.main.backgroundColor = new Color( 131.5f/255.0f, 20.5f/255.0f, 10.5f/255.0f );
        Application.LoadLevel( "menu" );
	}
    
    public void OnApplicationPause( bool theState )
    {
        // OnApplicationPause(false) is sent on resume, so resuming deactivates this object while
        // pausing leaves it alone.
        if ( theState == false )
        {
            gameObject.SetActive(false);
        }
    }
    
    public void CheckConnectivity()
    {
    }
    
    public void DisplayResults()
    {
        // The leaderboard button is shown only when Network reports a login.
        gcButton.SetActive(Singleton<Network>.Instance().isLoggedInToGameCenter);
        gameScore.Text = "" + ApplicationModel.SCORE;
        // shots is a float, so the ratio below is not integer division: 3 hits of 4 shots gives 3
        // / 4 × 100 = 75%.
        float shots = ApplicationModel.MONKEYDRAMA_HIT_ORANGE_AVATAR_COUNTER + ApplicationModel.MONKEYDRAMA_MISS_ORANGE_AVATAR_COUNTER;
        // With no shots, 0 is shown instead of dividing by zero.
        accuracy.Text = "Accuracy " + ( shots > 0.0f ? (ApplicationModel.MONKEYDRAMA_HIT_ORANGE_AVATAR_COUNTER / shots * 100.0f) : 0.0f ) + "%";

		// The score is reported only for an authenticated local user, with the Network singleton's
		// callback.
		if( UnityEngine.Social.localUser.authenticated )
        	UnityEngine.Social.ReportScore(ApplicationModel.SCORE, AGConstants.Achievement.Leaderboard.KEY_LEADERBOARD, Singleton<Network>.Instance().scoreReportCallback);
        
		// The high-score row's parent is shown only for a new high score and hidden otherwise.
		if( ApplicationModel.isHighScore )
		{
			highScore.Text = "" + ApplicationModel.SCORE;
			highScore.transform.parent.gameObject.SetActive(true);
		}
		else
		{
			highScore.transform.parent.gameObject.SetActive(false);	
		}
		
        appleKills.Text = "" + ApplicationModel.MONKEYDRAMA_APPLE_KILLS;
        bananaKills.Text = "" + ApplicationModel.MONKEYDRAMA_BANANA_KILLS;
        tomatoKills.Text = "" + ApplicationModel.MONKEYDRAMA_TOMATO_KILLS;
        cantaloupeKills.Text = "" + ApplicationModel.MONKEYDRAMA_CANTALOUPE_KILLS;
        pineappleKills.Text = "" + ApplicationModel.MONKEYDRAMA_PINEAPPLE_KILLS;
        strawberryKills.Text = "" + ApplicationModel.MONKEYDRAMA_STRAWBERRY_KILLS;
        figglecornKills.Text = "" + ApplicationModel.MONKEYDRAMA_FIGGLECORN_KILLS;
        // The total is the sum of the seven per-fruit counters: 3 + 4 + 0 + 1 + 2 + 0 + 5 shows
        // "Overall Kills 15".
        overallKills.Text = "Overall Kills " + (ApplicationModel.MONKEYDRAMA_APPLE_KILLS +
        ApplicationModel.MONKEYDRAMA_BANANA_KILLS +
        ApplicationModel.MONKEYDRAMA_TOMATO_KILLS +
        ApplicationModel.MONKEYDRAMA_CANTALOUPE_KILLS +
        ApplicationModel.MONKEYDRAMA_PINEAPPLE_KILLS +
        ApplicationModel.MONKEYDRAMA_STRAWBERRY_KILLS +
        ApplicationModel.MONKEYDRAMA_FIGGLECORN_KILLS);
        prompt.Text = ApplicationModel.MONKEYDRAMA_PRIMARYPROMPT;

        resultsDisplayed = true;

        // Thresholds are checked independently, so a score of 1200 reports both the 100 and 1000
        // point achievements.
        if ( ApplicationModel.SCORE >= 100 )
            UnityEngine.Social.ReportProgress( AGConstants.Achievement.Points.KEY_100PTS, 100.0f, Network.progressCallback );
            
        if ( ApplicationModel.SCORE >= 1000 )
            UnityEngine.Social.ReportProgress( AGConstants.Achievement.Points.KEY_1000PTS, 100.0f, Network.progressCallback );
            
        if ( ApplicationModel.SCORE >= 5000 )
            UnityEngine.Social.ReportProgress( AGConstants.Achievement.Points.KEY_5000PTS, 100.0f, Network.progressCallback );

        // Each stage value maps to one achievement: levelStage 1 reports stage 2, up to 5
        // reporting stage 6; other values report none.
        if ( ApplicationModel.levelStage == 1 )
            UnityEngine.Social.ReportProgress( AGConstants.Achievement.Progress.KEY_STAGE2, 100.0f, Network.progressCallback );
        
        if ( ApplicationModel.levelStage == 2 )
            UnityEngine.Social.ReportProgress( AGConstants.Achievement.Progress.KEY_STAGE3, 100.0f, Network.progressCallback );
        
        if ( ApplicationModel.levelStage == 3 )
            UnityEngine.Social.ReportProgress( AGConstants.Achievement.Progress.KEY_STAGE4, 100.0f, Network.progressCallback );
            
        if ( ApplicationModel.levelStage == 4 )
            UnityEngine.Social.ReportProgress( AGConstants.Achievement.Progress.KEY_STAGE5, 100.0f, Network.progressCallback );
            
        if ( ApplicationModel.levelStage == 5 )
            UnityEngine.Social.ReportProgress( AGConstants.Achievement.Progress.KEY_STAGE6, 100.0f, Network.progressCallback );
            
		// The bands read ApplicationModel.MONKEYDRAMA_ACCURACY, not the percentage shown above; at
		// most one band matches and 0 or below reports nothing. Example: 120 lies in (98, 144] and
		// reports only the above-average achievement.
		if (ApplicationModel.MONKEYDRAMA_ACCURACY > 0.0f && ApplicationModel.MONKEYDRAMA_ACCURACY <= 1.0f)
			UnityEngine.Social.ReportProgress( AGConstants.Achievement.Accuracy.KEY_BAD_EGG, 100.0f, Network.progressCallback );
		else if (ApplicationModel.MONKEYDRAMA_ACCURACY > 1.0f && ApplicationModel.MONKEYDRAMA_ACCURACY <= 47.0f)
			UnityEngine.Social.ReportProgress( AGConstants.Achievement.Accuracy.KEY_ASPIRING, 100.0f, Network.progressCallback );
		else if (ApplicationModel.MONKEYDRAMA_ACCURACY > 47.0f && ApplicationModel.MONKEYDRAMA_ACCURACY <= 98.0f)
			UnityEngine.Social.ReportProgress( AGConstants.Achievement.Accuracy.KEY_DECENT, 100.0f, Network.progressCallback );
		else if (ApplicationModel.MONKEYDRAMA_ACCURACY > 98.0f && ApplicationModel.MONKEYDRAMA_ACCURACY <= 144.0f)
			UnityEngine.Social.ReportProgress( AGConstants.Achievement.Accuracy.KEY_ABOVE_AVERAGE, 100.0f, Network.progressCallback );
		else if (ApplicationModel.MONKEYDRAMA_ACCURACY > 144.0f && ApplicationModel.MONKEYDRAMA_ACCURACY <= 237.0f)
			UnityEngine.Social.ReportProgress( AGConstants.Achievement.Accuracy.KEY_SO_CLOSE, 100.0f, Network.progressCallback );
		else if (ApplicationModel.MONKEYDRAMA_ACCURACY > 237.0f)
			UnityEngine.Social.ReportProgress( AGConstants.Achievement.Accuracy.KEY_ALMOST_PERFECT, 100.0f, Network.progressCallback );
			
		
	}
}
