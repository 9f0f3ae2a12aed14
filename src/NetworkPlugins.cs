/*
 * Holds review-prompt and email settings and connects to the UrbanAirshipBinding and
 * EmailComposerBinding plugins. EnableListeners and DisableListeners add and remove the same four
 * registration handlers, and a pause or quit removes them. LaunchEmail opens the plugin's mail
 * composer with fixed subject and body text.
 */
using UnityEngine;

public class NetworkPlugins : MonoBehaviour
{
	public static NetworkPlugins s_Instance = null;
	public string iTunesLink;
	public int reviewLaunchCount;
	public int reviewHoursBetweenPrompts;
	public string emailMsg;
	public string emailLink;
	
	private string[] buttons = new string[] {"Rate It Now", "Remind Me in 1 Hour", "Continue Storming"};	
		
	void Start()
	{
	}
	
	public void OnApplicationPause( bool theState )
	{
		// Only a pause (true) removes listeners; resuming (false) does nothing here.
		if( theState )
			DisableListeners();
	}
	
	public void OnApplicationQuit() 
	{
		DisableListeners();
	}
	
	private void EnableListeners()
	{
		UrbanAirshipBinding.registerNotificationsSuccess += UrbanAirshipRegistrationSucceeded;
		UrbanAirshipBinding.registerNotificationsFailure += UrbanAirshipRegistrationFailed;
		UrbanAirshipBinding.registerDeviceTokenSuccess += RemoteRegistrationSucceeded;
		UrbanAirshipBinding.registerDeviceTokenFailure += RemoteRegistrationFailed;
	}
	
	/// <summary>
	/// Removing a delegate that was never added is a no-op in C#, so this can run even if
	/// EnableListeners never did.
	/// </summary>
	private void DisableListeners()
	{
		UrbanAirshipBinding.registerNotificationsSuccess -= UrbanAirshipRegistrationSucceeded;
		UrbanAirshipBinding.registerNotificationsFailure -= UrbanAirshipRegistrationFailed;
		UrbanAirshipBinding.registerDeviceTokenSuccess -= RemoteRegistrationSucceeded;
		UrbanAirshipBinding.registerDeviceTokenFailure -= RemoteRegistrationFailed;
	}
	
	//--------UAirship
	private void UrbanAirshipRegisterNotifications()
	{
	}
	
	private void UrbanAirshipRegistrationSucceeded()
	{
	}
	
	private void UrbanAirshipRegistrationFailed(string error)
	{
	}
	
	private void RemoteRegistrationSucceeded(string deviceToken)
	{
	}
	
	private void RemoteRegistrationFailed(string error)
	{
	}
	//--------End UAirship
	
	//---------EmailComposer
	
	private void EmailComposerFinished(string actionMsg)
	{
	}
	
	//---------Actions
	public void LaunchEmail()
	{
		EmailComposerBinding.presentMailComposer( "Dafuk??!", "Verification email failed" );
	}
}
