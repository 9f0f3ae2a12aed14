/*
 * Drives the kitchen scene through public methods, static events and SendMessage, and advances
 * simulated time with Engine.Frame and Engine.Run. The tests check the names collected in heard,
 * the messages recorded by dbManager, animations, positions and scores. Each test gets a fresh
 * kitchen from the constructor, but ApplicationModel fields, the static event delegates and
 * TouchableObject.inputEnabled are shared, so tests reset them or unsubscribe their handlers. Many
 * timing checks bracket a moment: one Run short of it shows nothing yet, and the next Run shows it
 * happened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The classic kitchen as the example's scene builds it, after its first frame.</summary>
public class ClassicKitchenTests : SceneTest
{
    readonly ClassicKitchen k;

    public ClassicKitchenTests()
    {
        // Level stage and the high-score flag are static, so they are reset here. Clearing
        // dbManager's messages leaves only those the test causes, and one 0.02 s frame runs before
        // any test acts.
        ApplicationModel.levelStage = 0;
        ApplicationModel.isHighScore = false;
        k = new ClassicKitchen();
        dbManager.instance.messages.Clear();
        Engine.Frame(0.02f);
    }

    GameObject Apple { get { return k.fruit[Fruit.Type.Apple].gameObject; } }

    /// <summary>
    /// The camera counts as shaking only while an iTween component is on it, so this turns false
    /// again once that tween is gone.
    /// </summary>
    bool Shaking { get { return k.camera.GetComponent<iTween>() != null; } }

    [Fact]
    public void KitchenBuddyVentShakesAndFieldScore()
    {
        gameManager.currFruit = Apple;
        k.kitchen.Init();
        k.kitchen.BuddyHit();
        k.kitchen.BuddyStart();
        // Only BuddyTalk is expected, and 1.1 s later the buddy is expected hidden and the normal
        // cabinet closing.
        Assert.Equal(new[] { "BuddyTalk" }, heard);
        Assert.True(k.kitchen.myBuddy.active);
        Assert.True(k.kitchen.myBuddyAnim.isPlaying);
        Engine.Run(1.1f);
        Assert.False(k.kitchen.myBuddy.active);
        Assert.True(k.kitchen.GetComponent<Animation>().IsPlaying("Close_NormalCabinet"));

        // The first call is expected to do nothing while the apple's holder is away from the vent
        // target; moving the holder there makes the same call open the vent.
        k.kitchen.OpenVentStart();
        Assert.False(k.kitchen.GetComponent<Animation>().IsPlaying("Open_VentCabinet"));
        Apple.transform.parent.position = k.kitchen.ventFruitTarget.parent.position;
        k.kitchen.OpenVentStart();
        Assert.True(k.kitchen.GetComponent<Animation>().IsPlaying("Open_VentCabinet"));
        Assert.Equal("Vent_Open", heard[heard.Count - 1]);

        // With the apple at x = 4 the catch is expected to switch off the vent trigger and emit
        // from the right splatter only, with the left splatter tinted (0.9, 0.2, 0.1).
        Apple.transform.position = new Vector3(4, 2, 0);
        k.kitchen.VentFruitCatch(Apple);
        Assert.False(k.kitchen.ventTrigger.GetComponent<BoxCollider>().enabled);
        Assert.True(k.kitchen.ventSplatterRight.emit);
        Assert.False(k.kitchen.ventSplatterLeft.emit);
        Assert.Equal(new Color(0.9f, 0.2f, 0.1f), k.kitchen.ventSplatterLeft.GetComponent<ParticleRenderer>().sharedMaterial.GetColor("_TintColor"));
        Assert.Equal("Explosion_Vent_Right", heard[heard.Count - 1]);

        // The shown score follows levelPoints at the current stage, not the argument. At stage 0
        // the entry is 0 and no UpdateScore is sent; at stage 1 it is 20, so the text, SCORE and
        // the message read 20 although 5 was passed.
        k.data.levelPoints = new[] { 0, 20 };
        ApplicationModel.SCORE = 0;
        k.kitchen.DisplayFieldScore(5);
        Assert.Empty(dbManager.instance.messages);
        ApplicationModel.levelStage = 1;
        k.kitchen.DisplayFieldScore(5);
        Assert.Equal(new[] { "UpdateScore 20" }, dbManager.instance.messages);
        Assert.Equal("20", k.kitchen.fieldScore.Text);
        Assert.Equal(20, ApplicationModel.SCORE);
        // GameObject.Find returns only active objects, so this also shows the field score clone is
        // active.
        Assert.NotNull(GameObject.Find("FieldScore(Clone)"));
    }

    [Fact]
    public void CuttingBoardPlacesServesChopsAndSquashes()
    {
        // Init is expected to hide the left sprite and send just the Pieces message.
        k.board.Init();
        Assert.False(k.board.mySpriteLeft.gameObject.active);
        Assert.Equal(new[] { "Pieces" }, dbManager.instance.messages);
        // Position 2 uses the left sprite and its collider and sets the kitchen state to 2;
        // position 3 moves the enabled collider to the right sprite.
        k.board.PositionBoard(2);
        Assert.True(k.board.mySpriteLeft.gameObject.active && k.board.mySpriteLeft.collider.enabled);
        Assert.False(k.board.mySpriteRight.collider.enabled);
        Assert.Equal(2, k.kitchen.myState);
        k.board.PositionBoard(3);
        Assert.True(k.board.mySpriteRight.collider.enabled);
        Assert.False(k.board.mySpriteLeft.collider.enabled);

        gameManager.currFruit = k.fruit[Fruit.Type.Cantaloupe].gameObject;
        var served = new List<int>();
        int entered = 0;
        Action<int, GameObject> onServed = (id, fruit) => served.Add(id);
        Action onEnter = () => entered++;
        // FruitServed and BoardEnter are static, so both handlers are removed right after the run
        // and before the asserts. A failing assert then cannot leave them attached for later
        // tests.
        CuttingBoard.FruitServed += onServed;
        StateManager.BoardEnter += onEnter;
        k.board.ShowBoard();
        // Nothing is served while at rest. Within 1.1 s the cantaloupe is expected to be served
        // once with id 3, and BoardEnter to fire once.
        k.board.gameObject.SendMessage("BoardAtRest");
        Assert.Empty(served);
        Engine.Run(1.1f);
        CuttingBoard.FruitServed -= onServed;
        StateManager.BoardEnter -= onEnter;
        Assert.Equal(new[] { 3 }, served);
        Assert.Equal(1, entered);

        k.board.KillFruit();
        // The chop clone is expected at killPosition. After ExplodeFruit its front half moves up
        // and its back half down, and 1.6 s later it is destroyed, which Assert.False sees because
        // a destroyed object is false.
        GameObject chop = GameObject.Find("FruitChopPrefab(Clone)");
        Assert.True(chop.transform.position == k.board.killPosition.position);
        Assert.Contains("KnifeChop", heard);
        Assert.True(chop.GetComponent<Animation>().IsPlaying("Chop"));
        chop.SendMessage("ExplodeFruit");
        FruitChop halves = chop.GetComponent<FruitChop>();
        Assert.True(halves.fruitFront.velocity.y > 0 && halves.fruitBack.velocity.y < 0);
        Engine.Run(1.6f);
        Assert.False(chop);

        // Any other rigidbody that enters the board trigger is expected to become kinematic.
        Rigidbody body = new GameObject("Falling").AddComponent<Rigidbody>();
        Collider solid = body.gameObject.AddComponent<BoxCollider>();
        k.board.OnTriggerEnter(solid);
        Assert.True(body.isKinematic);

        int squashed = 0;
        CuttingBoard.SquashEvent onSquash = () => squashed++;
        CuttingBoard.SquashServed += onSquash;
        // The squash system and all its children are switched on first. With the left particle
        // system and a downward direction, the squash should show that system, play SquashEnd4
        // within 2.5 s and raise SquashServed once.
        k.board.SantaSquashSystem.SetActiveRecursively(true);
        k.squash.StartSquash(k.board.gameObject, k.board.squashParticleSystemLeft, new Vector3(0, -1, 0));
        Assert.True(k.board.squashParticleSystemLeft.gameObject.active);
        Engine.Run(2.5f);
        CuttingBoard.SquashServed -= onSquash;
        Assert.Contains("SquashEnd4", heard);
        Assert.Equal(1, squashed);
        // A zero squash time limit stays zero when fruit id 9 is served, where the orange test
        // shows the same id setting 34.6 otherwise.
        k.board.GetComponent<CuttingBoard>().squashTimer.timeLimit = 0;
        CuttingBoard.FruitServed(9, Apple);
        Assert.Equal(0f, k.board.squashTimer.timeLimit);
    }

    [Fact]
    public void SquashTalksWhileItsEndLinePlays()
    {
        // After 0.3 s the smash end line is expected to be the only sound, with the sprite shown.
        // After 1 s more the sprite is still shown, on frame 0.
        k.squash.PlaySmashEndClip(false);
        Engine.Run(0.3f);
        Assert.Equal(new[] { "SquashEnd5" }, heard);
        Assert.True(k.squash.mySprite.renderer.enabled);
        Engine.Run(1f);
        Assert.True(k.squash.mySprite.renderer.enabled);
        Assert.Equal(0, k.squash.mySprite.CurrentAnimationFrame);
    }

    [Fact]
    public void MicrowaveArmsCooksNukesAndClosesItsDoor()
    {
        Animation anim = k.microwave.myAnim;
        // Cooking before any power only shakes the microwave and plays MicroButtonInactive.
        k.microwave.Init();
        k.microwave.CookFruit();
        Assert.True(anim.IsPlaying("Shake_Microwave"));
        Assert.Equal(new[] { "MicroButtonInactive" }, heard);

        // Two AddPower calls add just one sound between them. They also arm the trigger, animate
        // the nuke button and put the lime collider under MicrowaveLime.
        k.microwave.AddPower();
        k.microwave.AddPower();
        Assert.True(k.microwave.myTrigger.active && k.microwave.nukeButtonAnim.isPlaying);
        Assert.Equal(2, heard.Count);
        Assert.Equal("MicrowaveLime", GameObject.Find("LimeCollider").transform.parent.name);

        // The special fruit cooks with the older animation and beeps. MicroCooking is expected
        // between 5.3 and 5.5 s, with the blast shown, pointsToNuke at 3 and the safe-house check
        // sent.
        gameManager.currFruit = k.fruit[Fruit.Type.Special].gameObject;
        k.microwave.CookFruit();
        Assert.True(anim.IsPlaying("MicroWaveCookFruitOld"));
        Assert.Equal("MicroBeep", heard[heard.Count - 1]);
        Engine.Run(5.3f);
        Assert.DoesNotContain("MicroCooking", heard);
        Engine.Run(0.2f);
        Assert.Contains("MicroCooking", heard);
        Assert.True(k.microwave.blast.active);
        Assert.Equal(3, k.data.pointsToNuke);
        Assert.Contains("CheckIfSafeHouseExists", dbManager.instance.messages);

        // After OpenDoor and SetMicroTimer the state is 1 by 1.9 s and 2 by 2.1 s. At that point
        // the door closes, the blast hides, the lime collider returns under LimeStageLoop and
        // ShowMasterPlate is sent.
        k.microwave.OpenDoor();
        k.microwave.SetMicroTimer();
        Assert.True(anim.IsPlaying("Open_Microwave"));
        Engine.Run(1.9f);
        Assert.Equal(1, k.microwave.myState);
        Engine.Run(0.2f);
        Assert.Equal(2, k.microwave.myState);
        Assert.True(anim.IsPlaying("Close_Microwave"));
        Assert.False(k.microwave.blast.active);
        Assert.Equal("LimeStageLoop", GameObject.Find("LimeCollider").transform.parent.name);
        Assert.Contains("ShowMasterPlate", dbManager.instance.messages);

        // With the plate object inactive, cooking is expected to choose MicroWaveCookFruit over
        // the older animation.
        GameObject.Find("Microwave_Plate").SetActive(false);
        k.microwave.CookFruit();
        Assert.True(anim.IsPlaying("MicroWaveCookFruit"));
    }

    [Fact]
    public void FruitScoresResetsNukesAndDropsItsBalloon()
    {
        Fruit apple = k.fruit[Fruit.Type.Apple];
        Scorable score = apple.GetComponent<Scorable>();
        // From the reset value of 10, two left-cup hits and one right-cup hit give 16.
        apple.ResetFruit();
        Assert.Equal(10, score.myPoints);
        apple.CupHit("CupLeft");
        apple.CupHit("CupLeft");
        apple.CupHit("CupRight");
        Assert.Equal(16, score.myPoints);
        // A 2 s flight adds nothing, while a 3.1 s flight adds 3, giving 19.
        apple.Fling();
        Engine.Run(2f);
        apple.StopTimer();
        Assert.Equal(16, score.myPoints);
        apple.Fling();
        Engine.Run(3.1f);
        apple.StopTimer();
        Assert.Equal(19, score.myPoints);

        // With its holder moved away, BoardDone is expected to set pointsToNuke to 1, put the
        // points back to 10 and bring the apple and its holder to the drop position. The special
        // fruit's BoardDone then gives 3.
        apple.transform.parent.position = new Vector3(5, 5, 5);
        apple.BoardDone();
        Assert.Equal(1, k.data.pointsToNuke);
        Assert.Equal(10, score.myPoints);
        Assert.True(apple.transform.position == k.dropFruitPosition.transform.position);
        Assert.True(apple.transform.parent.position == k.dropFruitPosition.transform.position);
        Assert.Equal("Idle", dbManager.instance.messages[dbManager.instance.messages.Count - 1]);
        k.fruit[Fruit.Type.Special].BoardDone();
        Assert.Equal(3, k.data.pointsToNuke);

        // Each welcome response toggles the state, 1 then 0, and plays FruitWelcome.
        apple.PlayFruitWelcomeResponse();
        Assert.Equal(1, apple.myState);
        apple.PlayFruitWelcomeResponse();
        Assert.Equal(0, apple.myState);
        Assert.Equal(new[] { "FruitWelcome", "FruitWelcome" }, heard.FindAll(n => n == "FruitWelcome"));

        apple.BalloonScore(25);
        Assert.Equal("25", score.scoreTextSprite.Text);
        // The marker carries the default name of a parameterless GameObject. After 1.1 s it is
        // expected 5 units above the drop position.
        GameObject marker = GameObject.Find("New Game Object");
        Engine.Run(1.1f);
        Assert.True(marker.transform.position == k.dropFruitPosition.transform.position + new Vector3(0, 5, 0));

        // The dropped score of 30 replaces 25 between 0.9 and 1.1 s.
        apple.BalloonDrop(30);
        Engine.Run(0.9f);
        Assert.Equal("25", score.scoreTextSprite.Text);
        Engine.Run(0.2f);
        Assert.Equal("30", score.scoreTextSprite.Text);
    }

    [Fact]
    public void MistletoeSpawnsWithItsStockingAndBothShutDown()
    {
        var starts = new List<int>();
        int ended = 0, completed = 0;
        Mistletoe.MistletoeStartGameplay onStart = i => starts.Add(i);
        Mistletoe.MistletoeGameplay onEnd = () => ended++;
        Orange.OrangeAudioComplete onComplete = d => completed++;
        Mistletoe.StartGameplay += onStart;
        Mistletoe.EndGamePlay += onEnd;
        Orange.MistletoeAudioComplete += onComplete;
        // With {2, 1}, StartGameplay is expected to get 1, and OrangeMistletoe2 to play by 4.1 s.
        // Its completion event follows between 4.1 and 5.1 s.
        k.mistletoe.gameObject.SendMessage("StartMistletoeGamePlay", new[] { 2, 1 });
        k.mistletoe.gameObject.SendMessage("SpawnMistletoe");
        Assert.True(k.mistletoe.GetComponent<Animation>().IsPlaying("MistletoeAnimation"));
        Assert.Equal(new[] { "Mistletoe" }, heard);
        Assert.Equal(new[] { 1 }, starts);
        Engine.Run(4.1f);
        Assert.Contains("OrangeMistletoe2", heard);
        Assert.Equal(0, completed);
        Engine.Run(1f);
        Assert.Equal(1, completed);

        // Shutting down system 1 sends the stocking out and ends gameplay once.
        BoardManager.ShutdownSystem(1);
        Assert.True(k.stocking.GetComponent<Animation>().IsPlaying("StockingOutAnimation"));
        Assert.Equal(1, ended);

        // One frame applies the first cup texture, and three catches reach texture 004. The fourth
        // catch ends nothing, and the fifth ends gameplay again.
        Engine.Frame(0.02f);
        Assert.Equal("tex_mistletoeCup_001", k.stocking.meshRenderer.material.mainTexture.name);
        // A caught fruit is moved to a fixed offset from the stocking, scaled to about 0.536 and
        // parented to the fruit target. FruitReset puts back the holder, the drop position and a
        // scale of 1.
        k.stocking.FruitCatch(Apple);
        Assert.True(Apple.transform.position == k.stocking.transform.position + new Vector3(0.0635f, -0.5585f, -0.119f));
        Assert.Equal(0.53598f, Apple.transform.localScale.x, 4);
        Assert.Same(k.stocking.myFruitTarget, Apple.transform.parent);
        for (int i = 0; i < 3; i++) k.stocking.StartStockingFruitCatch();
        Engine.Frame(0.02f);
        Assert.Equal("tex_mistletoeCup_004", k.stocking.meshRenderer.material.mainTexture.name);
        k.stocking.StartStockingFruitCatch();
        Assert.Equal(1, ended);
        k.stocking.StartStockingFruitCatch();
        Assert.Equal(2, ended);

        k.stocking.FruitReset();
        Assert.Equal("AppleHolder", Apple.transform.parent.name);
        Assert.True(Apple.transform.position == k.dropFruitPosition.transform.position);
        Assert.Equal(1f, Apple.transform.localScale.x);

        // Four hits are expected to leave the 3D audio minimum distance at 1.32, with
        // StockingCatch last.
        for (int i = 0; i < 4; i++) k.stocking.StockingHit();
        Assert.Equal(1.32f, k.audio.audio3DConfig.minDistance, 4);
        Assert.Equal("StockingCatch", heard[heard.Count - 1]);
        // Unlike the kitchen's field score, the stocking's shows the argument itself with a plus
        // sign.
        k.stocking.DisplayFieldScore(5);
        Assert.Equal("+5", k.stocking.fieldScore.Text);
        Assert.True(k.stocking.fieldScoreGO.animation.IsPlaying("FieldScoreTextMove"));
        k.stocking.FieldScoreComplete();
        Assert.Equal("", k.stocking.fieldScore.Text);
        // inputEnabled is static, so it is set before GameOver and restored at the end, where the
        // static handlers are also removed.
        TouchableObject.inputEnabled = true;
        k.stocking.GameOver();
        Assert.False(TouchableObject.inputEnabled);
        Assert.Equal(3, ended);
        Mistletoe.StartGameplay -= onStart;
        Mistletoe.EndGamePlay -= onEnd;
        Orange.MistletoeAudioComplete -= onComplete;
        TouchableObject.inputEnabled = true;
    }

    /// <summary>
    /// Gives null rather than throwing when nothing was heard, so StartsWith then fails as an
    /// assertion.
    /// </summary>
    string Last { get { return heard.Count > 0 ? heard[heard.Count - 1] : null; } }

    [Fact]
    public void OrangeAnswersEveryEventItHears()
    {
        // State 2 is expected to put the orange sprite on frame 3 after one frame, and the state
        // is then put back to 0.
        k.orange.myState = 2;
        Engine.Frame(0.02f);
        Assert.Equal(3, k.orange.mySprite.CurrentAnimationFrame);
        k.orange.myState = 0;

        k.state.StageManager(null);
        Engine.Run(2.6f);
        Assert.StartsWith("OrangeRSG", Last);

        // The first serve is not checked. After clearing, id 0 gives OrangeWelcome0, id 3 sets the
        // framerate to 20, and id 9 sets the squash limit to 34.6 unless it was 0.
        CuttingBoard.FruitServed(0, Apple);
        heard.Clear();
        CuttingBoard.FruitServed(0, Apple);
        Assert.Equal("OrangeWelcome0", Last);
        CuttingBoard.FruitServed(3, k.fruit[Fruit.Type.Cantaloupe].gameObject);
        Assert.Equal(20f, k.orange.mySprite.CurrentAnimation.framerate);
        CuttingBoard.FruitServed(9, Apple);
        Assert.Equal(34.6f, k.board.squashTimer.timeLimit, 3);
        k.board.squashTimer.timeLimit = 0;
        CuttingBoard.FruitServed(9, Apple);
        Assert.Equal(0f, k.board.squashTimer.timeLimit);

        Collider appleCollider = Apple.GetComponent<BoxCollider>();
        // The trigger arrives as a message with the apple's collider. The left cup answers
        // OrangeBlender0 within 0.3 s, and the right cup answers OrangeBankShot at once.
        k.cupLeft.gameObject.SendMessage("OnTriggerEnter", appleCollider);
        Engine.Run(0.3f);
        Assert.Equal("OrangeBlender0", Last);
        k.cupRight.gameObject.SendMessage("OnTriggerEnter", appleCollider);
        Assert.Equal("OrangeBankShot", Last);
        Engine.Run(0.3f);

        heard.Clear();
        // Invoking BoardEnter directly is expected to bring no sound within 0.3 s.
        StateManager.BoardEnter();
        Engine.Run(0.3f);
        Assert.Empty(heard);

        // Opening the cabinet, a buddy hit, a holiday kill and switching on the balloon each bring
        // their own orange line.
        k.kitchen.OpenCabinetStart();
        Engine.Run(0.8f);
        Assert.Equal("OrangeMicroOpen", Last);
        k.buddy.gameObject.SendMessage("OnTriggerEnter", appleCollider);
        Engine.Run(0.3f);
        Assert.StartsWith("OrangeStocking", Last);
        k.fruit[Fruit.Type.Holiday].RecordKill();
        Engine.Run(0.5f);
        Assert.Equal("OrangeHolidayBonus", Last);
        k.balloon.SetActive(true);
        Engine.Run(0.3f);
        Assert.Equal("OrangeBalloonEnter", Last);

        k.orange.VentEnter();
        // Entering the vent pauses both board timers.
        Assert.True(k.board.squashTimer.isPaused && k.board.rsgTimer.isPaused);

        int completed = 0;
        Orange.OrangeAudioComplete onComplete = d => completed++;
        Orange.MistletoeAudioComplete += onComplete;
        heard.Clear();
        // Dialog 5 plays OrangeMistletoe5 and raises MistletoeAudioComplete once within 5.1 s.
        StateManager.PlayDialogAudio(5, true);
        Engine.Run(5.1f);
        Orange.MistletoeAudioComplete -= onComplete;
        Assert.Contains("OrangeMistletoe5", heard);
        Assert.Equal(1, completed);

        // On the last stage with a high score, the stage manager reports game over.
        // OrangeGameOver0 comes first, and OrangeMistletoe8 follows within 4.3 s in all.
        ApplicationModel.levelStage = StateManager.LAST_STAGE;
        ApplicationModel.isHighScore = true;
        heard.Clear();
        k.state.StageManager(null);
        Assert.True(k.state.GameOver());
        Engine.Run(0.3f);
        Assert.Equal("OrangeGameOver0", heard[0]);
        Engine.Run(4f);
        Assert.Contains("OrangeMistletoe8", heard);
    }

    [Fact]
    public void DishAndDoorCollisionsShakeTheCamera()
    {
        // Two door collisions right after setup close the cabinet within 1.1 s without shaking the
        // camera.
        k.door.gameObject.SendMessage("OnCollisionEnter", new Collision());
        k.door.gameObject.SendMessage("OnCollisionEnter", new Collision());
        Engine.Run(1.1f);
        Assert.False(Shaking);
        Assert.True(k.kitchen.GetComponent<Animation>().IsPlaying("Close_NormalCabinet"));

        k.kitchen.OpenCabinetStart();
        Engine.Run(1f);
        // In state 4, a door collision starts the shake between 0.4 and 1.05 s later and closes
        // the cabinet. The shake is gone within a further 1.1 s.
        k.kitchen.myState = 4;
        k.door.gameObject.SendMessage("OnCollisionEnter", new Collision());
        Engine.Run(0.4f);
        Assert.False(Shaking);
        Engine.Run(0.65f);
        Assert.True(Shaking);
        Assert.True(k.kitchen.GetComponent<Animation>().IsPlaying("Close_NormalCabinet"));
        Engine.Run(1.1f);
        Assert.False(Shaking);

        // A dish collision shakes the camera at once.
        k.dishes.gameObject.SendMessage("OnCollisionEnter", new Collision());
        Assert.True(Shaking);
    }
}
