// Stand-ins for the sign-in and device wrappers: Sharing (Twitter and Facebook: nobody is signed in, so
// each login and post fails through its own event), UI (the device alert: keeps the alert shown; a button
// press sends that button's callback to the target) and Network (Game Center: not logged in).
using System;
using UnityEngine;

public class Sharing
{
    public event Action<string, string> twitterDidLoginEvent;
    public event Action<string> twitterLoginFailedEvent;
    public event Action twitterDidPost;
    public event Action<string> twitterPostFailedEvent;
    public event Action<string> facebookLoginFailedEvent;
    public event Action facebookDidPost;
    public event Action<string> facebookPostFailedEvent;

    public bool isSignedInOnTwitter { get { return false; } }

    public void loginWithTwitter()
    {
        if (twitterLoginFailedEvent != null) twitterLoginFailedEvent("Not signed in to Twitter");
    }

    public void postOnTwitter(string status)
    {
        if (twitterPostFailedEvent != null) twitterPostFailedEvent("Not signed in to Twitter");
    }

    public void postOnFacebookDialog(string name, string picture, string caption, string description, string link, string message, string title)
    {
        if (facebookLoginFailedEvent != null) facebookLoginFailedEvent("Not signed in to Facebook");
    }
}

public class UI
{
    string[] callbacks = new string[0];
    MonoBehaviour target;

    /// <summary>The alert on screen: its title, message and buttons.</summary>
    public string title, message;
    public string[] buttons = new string[0];

    public void showAlert(string title, string message)
    {
        showAlert(title, message, new[] { "OK" }, null, null, null, null, null, false);
    }

    public void showAlert(string title, string message, string[] buttons, MonoBehaviour target, string alertName, string firstCallback, string secondCallback, string thirdCallback, bool hasTextField)
    {
        this.title = title;
        this.message = message;
        this.buttons = buttons;
        this.target = target;
        callbacks = new[] { firstCallback, secondCallback, thirdCallback };
    }

    /// <summary>The player presses the button at index: its callback goes to the target.</summary>
    public void PressButton(int index)
    {
        string callback = index < callbacks.Length ? callbacks[index] : null;
        title = message = null;
        buttons = new string[0];
        if (target && !string.IsNullOrEmpty(callback)) target.gameObject.SendMessage(callback);
    }
}

public class Network
{
    public static Action<bool> progressCallback = success => Debug.Log("Game Center achievement reported: " + success);

    public Action<bool> scoreReportCallback = success => Debug.Log("Game Center score reported: " + success);

    public bool isLoggedInToGameCenter { get { return false; } }
}
