/*
 * Drives the classic-mode components (round timer, sliding lime, talking oranges, parade fruit and
 * trigger props) with the stepped engine clock, then checks their text, transforms, sounds and
 * static hooks. Most tests first call ClassicServices so the managers these components look up
 * already exist. They build objects inactive so inspector fields are set before Awake runs. Static
 * events are unsubscribed before the assertions, so a failing assertion cannot leave a handler
 * attached for later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ClassicServiceTests : SceneTest
{
    /// <summary>
    /// Sets the timer's HUD text and material while its object is inactive; activating it last runs
    /// Awake with both fields present and the classic services already in place.
    /// </summary>
    Timer NewTimer()
    {
        ClassicServices();
        GameObject go = Inactive("Timer");
        Timer timer = go.AddComponent<Timer>();
        timer.gameTimeHUD = new GameObject("TimerText").AddComponent<SpriteText>();
        timer.timerMat = new Material();
        go.SetActive(true);
        return timer;
    }

    [Fact]
    public void RoundTimerCountsDownTicksTurnsRedAndEndsTheStage()
    {
        ApplicationModel.levelStage = 0;
        Timer timer = NewTimer();
        // 75 seconds reads 1:15. The clock holds through the second after PauseTimer(false) and
        // counts down after PauseTimer(true).
        timer.StartTimer(75);
        timer.PauseTimer(false);
        Engine.Run(1f, 0.1f);
        Assert.Equal("1:15", timer.gameTimeHUD.Text);
        timer.PauseTimer(true);
        Engine.Run(4f, 0.1f);
        Assert.Equal("1:11", timer.gameTimeHUD.Text);
        // No tick is heard down to 1:11; each of the next five seconds then produces one
        // TimerTick.
        Assert.Empty(heard);
        Engine.Run(5f, 0.1f);
        Assert.Equal("1:06", timer.gameTimeHUD.Text);
        Assert.Equal(new[] { "TimerTick", "TimerTick", "TimerTick", "TimerTick", "TimerTick" }, heard);
        Assert.Equal(default(Color), timer.timerMat.GetColor("_Color"));
        // Counted time is now 4 + 5 + 55.2 = 64.2 s, about 10.8 s left: the material is red but
        // the stage has not advanced.
        Engine.Run(55.2f, 0.1f);
        Assert.Equal(Color.red, timer.timerMat.GetColor("_Color"));
        Assert.Equal(0, ApplicationModel.levelStage);
        // Running 11.5 s more passes zero; the display stops at 0:00 and levelStage moves from 0
        // to 1.
        Engine.Run(11.5f, 0.1f);
        Assert.Equal("0:00", timer.gameTimeHUD.Text);
        Assert.Equal(1, ApplicationModel.levelStage);
    }

    [Fact]
    public void TimerInChallengeShutsTheBoardDownAndStopsOnce()
    {
        Timer timer = NewTimer();
        // With a ModeChallenge in the scene, StopTimer shows 0:00 and raises
        // BoardManager.ShutdownSystem with -1.
        new GameObject("Challenge").AddComponent<ModeChallenge>();
        var zones = new List<int>();
        Action<int> shutdown = zones.Add;
        BoardManager.ShutdownSystem += shutdown;
        timer.StartTimer(30);
        Engine.Run(1f);
        timer.StopTimer();
        Assert.Equal("0:00", timer.gameTimeHUD.Text);
        // The second StopTimer raises nothing more, so the list ends with a single -1.
        timer.StopTimer();
        BoardManager.ShutdownSystem -= shutdown;
        Assert.Equal(new[] { -1 }, zones);
    }

    [Fact]
    public void BonusTimeAddsItsSecondsUpToAMinute()
    {
        Timer timer = NewTimer();
        timer.StartTimer(30);
        Engine.Run(1f);
        // After 1 s the clock holds 29; adding 5 gives 34, which reads 0:33 after another 0.2 s.
        timer.BonusTime(5);
        Engine.Run(0.2f);
        Assert.Equal("0:33", timer.gameTimeHUD.Text);
        // 33.8 + 40 would be 73.8, but the display tops out at 0:59, so bonus time is capped below
        // a minute.
        timer.BonusTime(40);
        Engine.Run(0.2f);
        Assert.Equal("0:59", timer.gameTimeHUD.Text);
    }

    [Fact]
    public void LimeSlidesSlowsAndBouncesBack()
    {
        ClassicServices();
        var row = new GameObject("LimeRow");
        GameObject go = Inactive("Lime", row.transform);
        Lime lime = go.AddComponent<Lime>();
        lime.myParentTrans = row.transform;
        lime.middleRowZPos = 1;
        lime.backRowZPos = 2;
        go.SetActive(true);

        // Over 0.6 s in 20 ms steps the row snaps its z to one of the two depths and slides to a
        // stop near x = -0.25; another half second leaves x unchanged.
        Engine.Run(0.6f, 0.02f);
        Assert.Contains(row.transform.localPosition.z, new[] { 1f, 2f });
        float stop = row.transform.localPosition.x;
        Assert.InRange(stop, -0.27f, -0.23f);
        Engine.Run(0.5f);
        Assert.Equal(stop, row.transform.localPosition.x);

        // The Hedge collider plays the bounce clip, and the row then moves back by about +0.25
        // from where it stopped.
        go.SendMessage("OnTriggerEnter", new GameObject("Hedge").AddComponent<BoxCollider>());
        Assert.Contains("Lime_Bounce_IvyHedge", heard);
        Engine.Run(0.6f, 0.02f);
        Assert.InRange(row.transform.localPosition.x - stop, 0.23f, 0.27f);
    }

    [Fact]
    public void OrangeTalkPlaysItsLineWithTheMouthMoving()
    {
        ClassicServices();
        // The index is 1 before the first frame and reads 0 after it, while the clip that plays
        // below is the second voMyTalk entry.
        ExternalPackageProgressStore.s_AdSpecificVOIndex = 1;
        GameObject go = Inactive("OrangeTalk");
        OrangeTalk talk = go.AddComponent<OrangeTalk>();
        talk.mySprite = Sprite("Mouth");
        talk.voMyTalk = new[] { "Audio/Mistletoe", "Voice/BuddyTalk" };
        go.SetActive(true);
        Engine.Frame(0.02f);
        Assert.Equal(0, ExternalPackageProgressStore.s_AdSpecificVOIndex);

        // The voice starts late: no clip is set 0.1 s after PlayVoice, but BuddyTalk plays by 0.3
        // s with the mouth renderer on.
        talk.PlayVoice();
        Engine.Run(0.1f);
        Assert.Null(AudioManager.VoiceAudio.clip);
        Engine.Run(0.2f);
        Assert.Equal("BuddyTalk", AudioManager.VoiceAudio.clip.name);
        Assert.True(AudioManager.VoiceAudio.isPlaying);
        Assert.True(talk.mySprite.renderer.enabled);
        // Once the line is over the renderer stays on and the mouth rests on frame 1.
        Engine.Run(1.1f);
        Assert.True(talk.mySprite.renderer.enabled);
        Assert.Equal(1, talk.mySprite.CurrentAnimationFrame);
    }

    [Fact]
    public void MenuOrangeTalksWhileTheSharedSourcePlaysAndRollsTheFrog()
    {
        ClassicServices();
        MenuOrange menu = new GameObject("MenuOrange").AddComponent<MenuOrange>();
        menu.mySprite = Sprite("Mouth");
        menu.voMyTalk = new[] { "Voice/BuddyTalk" };
        // The mouth animates while the shared voice source plays and stops on frame 1 after it
        // ends, between 0.5 s and 1.1 s.
        menu.PlayVoice();
        Engine.Run(0.5f);
        Assert.True(menu.mySprite.isPlaying);
        Assert.NotEqual(0, menu.mySprite.CurrentAnimationFrame);
        Engine.Run(0.6f);
        Assert.False(menu.mySprite.isPlaying);
        Assert.Equal(1, menu.mySprite.CurrentAnimationFrame);
        // Roll leaves one Frog message; ClassicServices cleared dbManager's list, so earlier tests
        // add nothing to it.
        menu.Roll();
        Assert.Equal(new[] { "Frog" }, dbManager.instance.messages);
    }

    [Fact]
    public void ParadeFruitScrollsHidesWrapsAndSpeaks()
    {
        ClassicServices();
        GameObject go = new GameObject("Parade");
        go.AddComponent<Renderer>();
        ParadeFruit parade = go.AddComponent<ParadeFruit>();
        parade.mySprite = Sprite("Mouth");
        parade.voMyTalk = new[] { "Voice/BuddyTalk" };
        go.transform.localPosition = new Vector3(-6, 1, 2);
        Engine.Frame(0.02f);
        // Starting at x = -6, the fruit is hidden after 1 s and shown again by 3 s. After 15.5 s
        // it is back within 0.7 of its start with z unchanged, so its path wraps round.
        parade.StartMovement(go.transform.localPosition);
        Engine.Run(1f, 0.1f);
        Assert.False(go.renderer.enabled);
        Engine.Run(2f, 0.1f);
        Assert.True(go.renderer.enabled);
        Engine.Run(12.5f, 0.1f);
        Assert.InRange(go.transform.localPosition.x, -6.7f, -6f);
        Assert.Equal(2f, go.transform.localPosition.z);

        parade.PlayVoice();
        Engine.Run(0.1f);
        Assert.Equal("BuddyTalk", AudioManager.VoiceAudio.clip.name);
        Assert.True(AudioManager.VoiceAudio.isPlaying);
    }

    [Fact]
    public void TriggerPropsWhistleShrinkNukeAndLog()
    {
        ClassicServices();
        var cam = new GameObject("Camera");
        Animation camAnim = cam.AddComponent<Animation>();
        camAnim.AddClip("cameraShake", 0.5f);
        VentCollider vent = new GameObject("Vent").AddComponent<VentCollider>();
        vent.myCam = cam;
        // The collision plays VentWhistle on the effects source and starts cameraShake within 0.6
        // s; voice volume dips by 1.6 s and is back to 1 by 5.1 s.
        vent.gameObject.SendMessage("OnCollisionEnter", new Collision());
        Engine.Run(0.6f);
        Assert.Equal("VentWhistle", AudioManager.EffectsAudio.clip.name);
        Assert.True(camAnim.IsPlaying("cameraShake"));
        Engine.Run(1f);
        Assert.True(AudioManager.VoiceAudio.volume < 1f);
        Engine.Run(3.5f);
        Assert.Equal(1f, AudioManager.VoiceAudio.volume);
        camAnim.Stop();
        // With the shake stopped, a second collision does not start it again.
        vent.gameObject.SendMessage("OnCollisionEnter", new Collision());
        Engine.Run(1f);
        Assert.False(camAnim.isPlaying);

        var balloon = new GameObject("Balloon");
        AnimatePosition path = balloon.AddComponent<AnimatePosition>();
        path.points = new[] { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 5, 0) };
        var balloonCollider = new GameObject("BalloonColliderPrefab").AddComponent<BoxCollider>();
        balloonCollider.transform.parent = balloon.transform;
        var other = new GameObject("Other");
        var otherCollider = new GameObject("Anything").AddComponent<BoxCollider>();
        otherCollider.transform.parent = other.transform;
        var killzone = new GameObject("Killzone");
        killzone.AddComponent<KillzoneBalloonTrigger>();
        // The collider named BalloonColliderPrefab moves its parent along the path to the last
        // point, (0, 5, 0). The other parent only shrinks to 0.15.
        killzone.SendMessage("OnTriggerEnter", balloonCollider);
        killzone.SendMessage("OnTriggerEnter", otherCollider);
        Engine.Run(1.1f);
        Assert.True(balloon.transform.localPosition == new Vector3(0, 5, 0));
        Assert.True(balloon.transform.localScale == new Vector3(0.15f, 0.15f, 0.15f));
        Assert.True(other.transform.localScale == new Vector3(0.15f, 0.15f, 0.15f));
        Assert.True(other.transform.localPosition == new Vector3(0, 0, 0));

        var micro = new GameObject("Micro");
        Animation microAnim = micro.AddComponent<Animation>();
        NukePowerTrigger power = new GameObject("Power").AddComponent<NukePowerTrigger>();
        power.micro = micro;
        int used = 0;
        Action nuke = () => used++;
        NukeBomb.nukeBombUsed += nuke;
        // The first trigger plays NukeMicroOut. The repeat does not raise nukeBombUsed again, and
        // the one call lands between 5.9 s and 6.1 s.
        power.gameObject.SendMessage("OnTriggerEnter", otherCollider);
        Assert.True(microAnim.IsPlaying("NukeMicroOut"));
        power.gameObject.SendMessage("OnTriggerEnter", otherCollider);
        Engine.Run(5.9f);
        Assert.Equal(0, used);
        Engine.Run(0.2f);
        NukeBomb.nukeBombUsed -= nuke;
        Assert.Equal(1, used);

        var log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured and restored before the assertion, so later tests write to
        // the real console.
        Console.SetOut(log);
        new GameObject("MicroTrigger").AddComponent<MicroTrigger>().gameObject.SendMessage("OnTriggerEnter", otherCollider);
        Console.SetOut(console);
        Assert.Contains("trigger is entered", log.ToString());
    }
}
