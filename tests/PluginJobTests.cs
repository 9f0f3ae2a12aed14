/*
 * Covers components built on plugins or platform services: iTween camera shake, the FPS label, the
 * results screen with its social sharing, the audio managers' volume ramps and the network
 * plugins' listeners. Tests set static models and plugin bindings directly and read them back.
 * Check runs one shared script over three audio manager types.
 */
using System;
using UnityEngine;
using Xunit;

public class PluginJobTests : SceneTest
{
    /// <summary>
    /// Creates a SpriteText on a new object, parented only when a parent is given.
    /// </summary>
    static SpriteText Text(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        return go.AddComponent<SpriteText>();
    }

    [Fact]
    public void CameraShakeMovesTheCameraUntilCancelled()
    {
        GameObject cam = Inactive("Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<iTweenEvent>().values = iTween.Hash("x", 0.3f, "y", 0.3f, "time", 2.0f);
        Cameras cameras = cam.AddComponent<Cameras>();
        cam.SetActive(true);

        // Shake moves the camera off the origin within 0.2 s; CancelShake returns it there within
        // another 0.2 s.
        cameras.Shake(1);
        Engine.Run(0.2f);
        Assert.False(cam.transform.position == new Vector3(0, 0, 0));
        cameras.CancelShake();
        Engine.Run(0.2f);
        Assert.True(cam.transform.position == new Vector3(0, 0, 0));
    }

    [Fact]
    public void FpsMeterShowsTheIntervalsAverageEveryHalfSecond()
    {
        SpriteText text = Text("FPS");
        text.gameObject.AddComponent<FPSMeter_script>();
        // 23 frames of 20 ms cover 0.46 s and leave the text unset. A 40 ms frame completes the
        // half-second interval, and 24 frames in 0.5 s reads 48.
        Engine.Run(0.46f, 0.02f);
        Assert.Null(text.Text);
        Engine.Frame(0.04f);
        Assert.Equal("FPS :: 48", text.Text);
    }

    [Fact]
    public void ResultsScreenShowsTheGameAndSharesThroughTheServices()
    {
        new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject screen = Inactive("Results");
        Results results = screen.AddComponent<Results>();
        results.gameScore = Text("Score");
        var highPanel = new GameObject("HighPanel");
        results.highScore = Text("High", highPanel.transform);
        results.appleKills = Text("Apple"); results.bananaKills = Text("Banana"); results.tomatoKills = Text("Tomato");
        results.cantaloupeKills = Text("Cantaloupe"); results.pineappleKills = Text("Pineapple");
        results.strawberryKills = Text("Strawberry"); results.figglecornKills = Text("Figglecorn");
        results.accuracy = Text("Accuracy"); results.overallKills = Text("Overall"); results.level = Text("Level"); results.prompt = Text("Prompt");
        results.gcButton = new GameObject("GC");
        screen.SetActive(true);
        Engine.Frame(0.02f);

        // The model values are set after the screen's first frame, and DisplayResults reads them
        // when called.
        ApplicationModel.SCORE = 1200;
        ApplicationModel.isHighScore = false;
        ApplicationModel.MONKEYDRAMA_HIT_ORANGE_AVATAR_COUNTER = 3;
        ApplicationModel.MONKEYDRAMA_MISS_ORANGE_AVATAR_COUNTER = 1;
        ApplicationModel.MONKEYDRAMA_APPLE_KILLS = 2;
        ApplicationModel.MONKEYDRAMA_FIGGLECORN_KILLS = 1;
        ApplicationModel.levelStage = 2;
        ApplicationModel.MONKEYDRAMA_ACCURACY = 75;
        ApplicationModel.MONKEYDRAMA_PRIMARYPROMPT = "Well chopped";
        // Reports are cleared so the list holds only this call's: 1200 passes both the 100 and
        // 1000 marks, and levelStage 2 reports stage3.
        Social.reports.Clear();
        results.DisplayResults();

        Assert.Equal("1200", results.gameScore.Text);
        // 3 hits and 1 miss give 75%. The second call, with both counters at zero, shows 0% even
        // though MONKEYDRAMA_ACCURACY still holds 75.
        Assert.Equal("Accuracy 75%", results.accuracy.Text);
        Assert.Equal("Overall Kills 3", results.overallKills.Text);
        Assert.Equal("Well chopped", results.prompt.Text);
        // Without a high score, the high-score panel and Game Center button are hidden; with
        // isHighScore true the panel shows and holds the score.
        Assert.False(highPanel.active);
        Assert.False(results.gcButton.active);
        Assert.Equal(new[] { "points.100=100", "points.1000=100", "progress.stage3=100", "accuracy.decent=100" }, Social.reports);

        ApplicationModel.isHighScore = true;
        ApplicationModel.MONKEYDRAMA_MISS_ORANGE_AVATAR_COUNTER = 0;
        ApplicationModel.MONKEYDRAMA_HIT_ORANGE_AVATAR_COUNTER = 0;
        results.DisplayResults();
        Assert.True(highPanel.active);
        Assert.Equal("1200", results.highScore.Text);
        Assert.Equal("Accuracy 0%", results.accuracy.Text);

        // Each share button turns input back on. Twitter login fails here and raises a dialog that
        // PressButton(0) dismisses.
        TouchableObject.inputEnabled = false;
        results.TwitterButton();
        Assert.True(TouchableObject.inputEnabled);
        Assert.Equal("Log in failed", Singleton<UI>.Instance().title);
        Singleton<UI>.Instance().PressButton(0);
        TouchableObject.inputEnabled = false;
        results.FBButton();
        Assert.True(TouchableObject.inputEnabled);
        results.GCButton();
        Assert.True(Social.leaderboardShown);

        // Restart asks first; pressing the dialog button loads the menu scene and clears
        // platformProfile.
        results.RestartGame();
        Assert.Equal("Under Construction", Singleton<UI>.Instance().title);
        ApplicationModel.platformProfile = new object();
        Singleton<UI>.Instance().PressButton(0);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Null(ApplicationModel.platformProfile);

        // Resuming from a pause deactivates the results screen.
        screen.SendMessage("OnApplicationPause", false);
        Assert.False(screen.active);
    }

    [Fact]
    public void AudioManagersDuckFadeAndRampTheirParents()
    {
        Check<mgr_Audio>((m, f, b) => { m.fruitParent = f; m.blenderParent = b; }, m => m.DuckVol(0.2f), m => m.FadeOutTheme(), m => m.LowerAudioLevels(), m => m.RaiseAudioLevels());
        Check<mgr_Audio_Zen>((m, f, b) => { m.fruitParent = f; m.blenderParent = b; }, m => m.DuckVol(0.2f), m => m.FadeOutTheme(), m => m.LowerAudioLevels(), m => m.RaiseAudioLevels());
        Check<mgr_Audio_BalloonPop>((m, f, b) => m.fruitParent = f, m => m.DuckVol(0.2f), m => m.FadeOutTheme(), m => m.LowerAudioLevels(), m => m.RaiseAudioLevels());
    }

    /// <summary>
    /// Wires the fruit and blender objects into an audio manager of type T through parents, then
    /// calls each volume method through its action. Engine.Reset starts each call clean, since one
    /// test runs Check three times.
    /// </summary>
    static void Check<T>(Action<T, GameObject, GameObject> parents, Action<T> duck, Action<T> fade, Action<T> lower, Action<T> raise) where T : MonoBehaviour, new()
    {
        Engine.Reset();
        GameObject go = Inactive("Audio");
        AudioSource theme = go.AddComponent<AudioSource>();
        T manager = go.AddComponent<T>();
        var fruit = new GameObject("Fruit");
        AudioSource fruitVoice = new GameObject("Voice") { }.AddComponent<AudioSource>();
        fruitVoice.transform.parent = fruit.transform;
        fruit.AddComponent<FXPlayFX.FXPlayFXController>();
        var blender = new GameObject("Blender");
        AudioSource blenderVoice = blender.AddComponent<AudioSource>();
        parents(manager, fruit, blender);
        go.SetActive(true);

        // A 0.2 duck ramps the theme down rather than jumping. FadeOutTheme then holds the volume
        // for 0.5 s, and a second duck settles at 0.2 within 0.6 s.
        duck(manager);
        Engine.Run(0.2f);
        Assert.InRange(theme.volume, 0.3f, 0.99f);
        fade(manager);
        float held = theme.volume;
        Engine.Run(0.5f);
        Assert.Equal(held, theme.volume);
        duck(manager);
        Engine.Run(0.6f);
        Assert.Equal(0.2f, theme.volume, 3);

        // Lowering fades the voice under fruitParent to 0 over about a second while the blender
        // source stays at 1; raising restores 1 within a second.
        lower(manager);
        Engine.Run(0.5f);
        Assert.InRange(fruitVoice.volume, 0.01f, 0.99f);
        Engine.Run(0.5f);
        Assert.Equal(0f, fruitVoice.volume);
        Assert.Equal(1f, blenderVoice.volume);
        raise(manager);
        Engine.Run(1f);
        Assert.Equal(1f, fruitVoice.volume);
    }

    [Fact]
    public void NetworkPluginsMailAndDetachTheirListeners()
    {
        GameObject go = new GameObject("Network");
        NetworkPlugins plugins = go.AddComponent<NetworkPlugins>();
        plugins.LaunchEmail();
        Assert.Equal("Dafuk??!", EmailComposerBinding.subject);
        Assert.Equal("Verification email failed", EmailComposerBinding.body);

        // EnableListeners attaches the callbacks. Resuming keeps them and pausing detaches them;
        // quitting detaches a freshly attached set.
        go.SendMessage("EnableListeners");
        Assert.NotNull(UrbanAirshipBinding.registerDeviceTokenSuccess);
        plugins.OnApplicationPause(false);
        Assert.NotNull(UrbanAirshipBinding.registerDeviceTokenSuccess);
        plugins.OnApplicationPause(true);
        Assert.Null(UrbanAirshipBinding.registerNotificationsSuccess);
        Assert.Null(UrbanAirshipBinding.registerDeviceTokenFailure);
        go.SendMessage("EnableListeners");
        plugins.OnApplicationQuit();
        Assert.Null(UrbanAirshipBinding.registerDeviceTokenSuccess);
    }
}
