/*
 * Builds the Zen kitchen through ZenKitchen and runs one frame so its components start. It then
 * drives fruit, cabinets, microwave, lime, mistletoe and orange through their public methods and
 * the stepped clock. The constructor resets static game flags, badge counts and the rumble record
 * because they outlive each test instance. Results are read from states, layers, scores, badges,
 * heard sounds and static events, and LimeHitProbe records the hits a lime reports.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Receives what a lime tells the object it hit.</summary>
public class LimeHitProbe : MonoBehaviour
{
    /// <summary>
    /// Directions in the order the lime's messages arrive.
    /// </summary>
    public List<int> hits = new List<int>();

    /// <summary>
    /// Reached by message name from the lime, which passes the direction it reports.
    /// </summary>
    void LimeHit(int direction) { hits.Add(direction); }
}

/// <summary>The Zen kitchen as the example's scene builds it, after its first frame.</summary>
public class ZenTests : SceneTest
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own kitchen.
    /// </summary>
    readonly ZenKitchen z;

    public ZenTests()
    {
        Game.Pause = false;
        Game.zenConfig = 0;
        Game.liveConfig = 0;
        GameplayManager.isTutorial = false;
        Mode_Zen_Mistletoe.EndGamePlay = null;
        Badge_Manager.myZenBadges.counts.Clear();
        GamepadManager.lastRumble = null;
        z = new ZenKitchen();
        // One frame lets the kitchen components run Start before a test touches them.
        Engine.Frame(0.02f);
    }

    Mode_Zen_Fruit Apple { get { return z.fruit[0]; } }

    /// <summary>
    /// Returns 0 for a badge never awarded, since TryGetValue leaves n at its default.
    /// </summary>
    int Badge(Badge_Zen badge)
    {
        int n;
        Badge_Manager.myZenBadges.counts.TryGetValue(badge, out n);
        return n;
    }

    [Fact]
    public void FruitFliesIsKilledScoredAndReset()
    {
        Vector3 spawn = Apple.transform.parent.position;
        // The toss puts the apple at its parent's position, shows it and registers it on the
        // board; two seconds later it has fallen.
        z.zen.TossWholeFruit();
        Assert.True(Apple.transform.position == spawn);
        Assert.True(Apple.renderer.enabled);
        Assert.Equal(new List<GameObject> { Apple.gameObject }, z.board.GetAllFruitOnBoard());
        Engine.Run(2f);
        Assert.True(Apple.transform.position.y < spawn.y);

        Apple.MoveOnServingBoard();
        float y = Apple.transform.position.y;
        Engine.Run(0.2f);
        Assert.True(Apple.transform.position.y > y);

        Transform stockingSpot = new GameObject("StockingSpot").transform;
        z.stocking.gameObject.SetActive(true);
        // A stocking kill sets state 3, then state 2 after 2 s; the blender kill below does the
        // same and adds 10 points.
        Apple.StockingKill(z.stocking.gameObject, stockingSpot);
        Assert.Equal(3, Apple.myState);
        Engine.Run(2f);
        Assert.Equal(2, Apple.myState);

        Apple.BlenderKill(z.blender.gameObject, stockingSpot);
        Assert.Equal(10, z.zen.score);
        Assert.Equal("Apple", z.blender.myIngredient1.spriteName);
        Engine.Run(2f);
        Assert.Equal(2, Apple.myState);

        // Squashing shows the board's squash object, counts one Squash badge and scales the fruit
        // to 1.5 by 0.6 s.
        Apple.BoardKillSquash(z.board.transform);
        Assert.True(z.board.squash.active);
        Assert.Equal(1, Badge(Badge_Zen.Squash));
        Engine.Run(0.6f);
        Assert.Equal(1.5f, Apple.transform.localScale.x, 3);

        // A ground hit takes the fruit off the board and hides it. The missing collider is checked
        // after a frame, and the next toss adds one again.
        Apple.GroundHit();
        Engine.Frame(0.02f);
        Assert.Empty(z.board.GetAllFruitOnBoard());
        Assert.False(Apple.renderer.enabled);
        Assert.Null(Apple.GetComponent<BoxCollider>());
        Assert.Same(Apple.transform.parent, z.fruit[0].transform.parent);
        z.zen.TossWholeFruit();
        Assert.NotNull(Apple.GetComponent<BoxCollider>());
        Apple.MicroKill(z.microwave.fruitPos);
        Assert.Equal(0, Apple.myState);

        // After Cup1 twice and Cup2 the layer is still ZenFruit00; Cup3 moves it to layer 24.
        Apple.CupHit("Cup1");
        Apple.CupHit("Cup1");
        Apple.CupHit("Cup2");
        Assert.Equal(LayerMask.NameToLayer("ZenFruit00"), Apple.gameObject.layer);
        Apple.CupHit("Cup3");
        Assert.Equal(24, Apple.gameObject.layer);

        Apple.MoveOnServingBoard();
        // ShelfRight sends the fruit left and ShelfLeft sends it right.
        Apple.ShelfHit("ShelfRight");
        float x = Apple.transform.position.x;
        Engine.Run(0.2f);
        Assert.True(Apple.transform.position.x < x);
        Apple.ShelfHit("ShelfLeft");
        x = Apple.transform.position.x;
        Engine.Run(0.2f);
        Assert.True(Apple.transform.position.x > x);

        // BalloonScore hangs balloon 0 under the apple, sets state 5, counts a Balloon badge and
        // rumbles. By 0.3 s both balloons are unhooked, and by 1.3 s both are inactive.
        Apple.BalloonScore(5);
        Assert.Equal(5, Apple.myState);
        GameObject balloon = z.balloons.balloons[0];
        Assert.Same(Apple.transform, balloon.transform.parent);
        Assert.Equal(1, Badge(Badge_Zen.Balloon));
        Assert.Equal("BalloonHit-Suck", GamepadManager.lastRumble);
        z.fruit[1].BalloonScore(5);
        Engine.Run(0.3f);
        Assert.NotSame(Apple.transform, balloon.transform.parent);
        Assert.NotSame(z.fruit[1].transform, z.balloons.balloons[1].transform.parent);
        Engine.Run(1f);
        Assert.False(balloon.active || z.balloons.balloons[1].active);

        z.zen.score = 0;
        z.zen.balloonBonus = true;
        // With balloonBonus set, the first drop scores 7 and clears the flag; the next drop takes
        // the score from 7 to 24.
        Apple.BalloonDrop(7);
        Assert.Equal(7, z.zen.score);
        Assert.False(z.zen.balloonBonus);
        Apple.BalloonDrop(7);
        Assert.Equal(24, z.zen.score);

        // The apple sets liveConfig to 3 and a repeat leaves it there; starting from zero, fruit 1
        // sets it to 1.
        Apple.BonusBuddyHit();
        Assert.Equal(3, Game.liveConfig);
        Apple.BonusBuddyHit();
        Assert.Equal(3, Game.liveConfig);
        Game.liveConfig = 0;
        z.fruit[1].BonusBuddyHit();
        Assert.Equal(1, Game.liveConfig);
    }

    [Fact]
    public void KitchenKnocksOpensLetsTheBuddyOutAndVentsInTurn()
    {
        z.kitchen.Init();
        var states = new List<int> { 0 };
        // Up to 1800 frames of 1/30 s, 60 s in all, recording each state change until seven are
        // seen. The kitchen must stay in state 0 for the first 20 s and show the buddy while in
        // state 3.
        for (int i = 0; i < 1800 && states.Count < 7; i++)
        {
            Engine.Frame(1f / 30f);
            if (z.kitchen.myState != states[states.Count - 1]) states.Add(z.kitchen.myState);
            if (Time.time < 20f) Assert.Equal(0, z.kitchen.myState);
            if (z.kitchen.myState == 3) Assert.True(z.kitchen.myBuddy.active && z.zen.isBuddyOut);
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 5, 6, 0 }, states.GetRange(0, 7));
        // The cycle ends by closing the vent of the chosen cabinet, numbered 0 to 2.
        Assert.InRange(z.kitchen.currCabinet, 0, 2);
        Assert.True(z.kitchen.myAnim.IsPlaying("VentClose_C" + z.kitchen.currCabinet));
    }

    [Fact]
    public void KitchenVentMissesConfigAndFieldScores()
    {
        z.zen.TossWholeFruit();
        Apple.StartTimer();
        // Opening the vent puts its trigger on the fruit-kill layer and clears the tossed apple
        // from the board. After 3.6 s the kitchen is in state 6 with the trigger back on layer 0.
        z.kitchen.OpenVentStart();
        Assert.Equal(LayerMask.NameToLayer("ZenFruitKill"), z.kitchen.ventTrigger.layer);
        Assert.Empty(z.board.GetAllFruitOnBoard());
        Engine.Run(3.6f);
        Assert.Equal(6, z.kitchen.myState);
        Assert.Equal(0, z.kitchen.ventTrigger.layer);

        z.kitchen.VentHit();
        z.kitchen.DoorHit();
        z.kitchen.DishHit();
        // Each miss logs its gameplay event in call order; the game-over voice follows between 1.2
        // s and 1.5 s later.
        Assert.Equal(new[] { "VentFruitCatchMiss", "CabinetDoorCatchMiss", "DishCatchMiss" }, z.zen.utGamePlay.events.ConvertAll(e => e.name));
        heard.Clear();
        Engine.Run(1.2f);
        Assert.Empty(heard);
        Engine.Run(0.3f);
        Assert.StartsWith("GameOver_", heard[0]);

        // Cabinet idle speed follows zenConfig: 0.75 for config 0 and 0.5 for config 3.
        z.kitchen.NewConfig();
        Assert.Equal(0.75f, z.kitchen.myAnim["CabinetIdle_C0"].speed);
        Game.zenConfig = 3;
        z.kitchen.NewConfig();
        Assert.Equal(0.5f, z.kitchen.myAnim["CabinetIdle_C3"].speed);

        // A field score of 100 rises to about y = -4 in 0.5 s and shows 20 at a fixed spot by 1.1
        // s. It reaches scale 1 by 1.5 s.
        z.kitchen.DisplayFieldScore(100);
        Engine.Run(0.5f);
        Assert.Equal(-4f, z.kitchen.fieldScoreGO.transform.localPosition.y, 1);
        Engine.Run(0.6f);
        Assert.Equal("20", z.kitchen.fieldScore.Text);
        Assert.True(z.kitchen.fieldScoreGO.transform.localPosition == new Vector3(0.60f, 1.94f, 0.18f));
        Engine.Run(0.4f);
        Assert.Equal(1f, z.kitchen.fieldScoreGO.transform.localScale.x, 3);
        z.kitchen.DisplayCabinetFieldScore(100);
        Engine.Run(1.1f);
        Assert.Equal("HOLIDAY", z.kitchen.leftCabFieldScore.Text);
    }

    [Fact]
    public void MicrowaveTogglesHoldsLaunchesAndCooks()
    {
        z.microwave.Init();
        // Two AddPower calls leave the microwave off with the inactive nuke button sprite.
        z.microwave.AddPower();
        Assert.False(z.zen.microON);
        Assert.Equal("NukeButtonAll-Inactive", z.microwave.nukeButtonAnim.spriteName);
        z.microwave.AddPower();
        Assert.False(z.zen.microON);

        z.zen.TossWholeFruit();
        // Catching a fruit that was never tossed gives state 4. Catching the tossed apple gives
        // state 3, which returns to 0 within 1.1 s with the trigger on the Trigger layer.
        z.microwave.FruitCatch(z.fruit[3].gameObject);
        Assert.Equal(4, z.microwave.myState);
        z.microwave.FruitCatch(Apple.gameObject);
        Assert.Equal(3, z.microwave.myState);
        Engine.Run(1.1f);
        Assert.Equal(0, z.microwave.myState);
        Assert.Equal(LayerMask.NameToLayer("Trigger"), z.microwave.myTrigger.layer);

        // The door opens in state 2 and the apple reaches state 2 between 0.3 s and 0.4 s. The
        // door then closes back to state 0, with MicroDoorClose heard twice.
        z.microwave.OpenDoor();
        Assert.Equal(2, z.microwave.myState);
        Engine.Run(0.3f);
        Assert.NotEqual(2, Apple.myState);
        Engine.Run(0.1f);
        Assert.Equal(2, Apple.myState);
        heard.Clear();
        Engine.Run(0.8f);
        Assert.Equal(0, z.microwave.myState);
        Assert.Equal(new[] { "MicroDoorClose", "MicroDoorClose" }, heard);

        z.microwave.OpenDoor();
        z.microwave.FruitCatch(Apple.gameObject);
        Engine.Run(1.2f);
        Assert.Equal(0, z.microwave.myState);

        // Starting the timer takes the apple off the board at state 0 and counts 10 Microwave
        // badges. Cooking is heard within 1.1 s, and opening the door then leaves the apple at
        // state 0.
        z.microwave.SetMicroTimer();
        Engine.Run(0.1f);
        Assert.Equal(0, Apple.myState);
        Assert.Empty(z.board.GetAllFruitOnBoard());
        Assert.Equal(10, Badge(Badge_Zen.Microwave));
        Engine.Run(1f);
        Assert.Contains("MicroCooking", heard);
        z.microwave.OpenDoor();
        Engine.Run(0.4f);
        Assert.Equal(0, Apple.myState);

        z.zen.score = 0;
        Game.zenConfig = 1;
        // Under zenConfig 1, ScoreNuke(3) adds 30 to a zeroed score.
        z.microwave.ScoreNuke(3);
        Assert.Equal(30, z.zen.score);
    }

    [Fact]
    public void LimeQueuesSlidesStopsResetsAndReportsHits()
    {
        Transform lime = z.lime.transform;
        Vector3 waiting = lime.localScale;
        // Waits up to 3700 frames of 1/30 s for the lime's scale to change; that must happen
        // between 90 s and 120.7 s.
        for (int i = 0; i < 3700 && lime.localScale == waiting; i++) Engine.Frame(1f / 30f);
        Assert.InRange(Time.time, 90f, 120.7f);
        // After a dequeue, two queued limes hold the row at y = 2 partway along x; a third moves
        // it to y = 1, with x between 35 and 60.
        z.lime.DequeueLime(1);
        z.lime.EnqueueLime(1);
        z.lime.EnqueueLime(1);
        Engine.Run(0.7f);
        Assert.True(lime.localPosition.x > -179.2f && lime.localPosition.x < -150f);
        Assert.Equal(2f, lime.localPosition.y);
        z.lime.EnqueueLime(1);
        Engine.Run(0.7f);
        Assert.Equal(1f, lime.localPosition.y);

        Assert.InRange(lime.localPosition.x, 35f, 60f);
        // Within 60 s the lime slows with a LimeSlow rumble and then stops moving.
        Engine.Run(60f);
        Assert.Equal("LimeSlow", GamepadManager.lastRumble);
        float stopped = lime.localPosition.x;
        Engine.Run(1f);
        Assert.Equal(stopped, lime.localPosition.x);

        z.lime.EnqueueLime(1);
        Engine.Run(0.7f);
        // Moving the parent far away returns the lime to its local start (-135, 0, 300) after one
        // frame.
        z.lime.myParentTrans.position = new Vector3(1000, 0, 0);
        Engine.Frame(0.02f);
        Assert.True(lime.localPosition == new Vector3(-135, 0, 300));

        var wall = new GameObject("Wall") { tag = "Wall0" };
        LimeHitProbe probe = wall.AddComponent<LimeHitProbe>();
        var tootsie = new GameObject("Tootsie") { tag = "Tootsie" };
        tootsie.transform.position = new Vector3(1, 2, 3);
        LimeHitProbe tootsieProbe = tootsie.AddComponent<LimeHitProbe>();
        // The Wall0-tagged object receives LimeHit(1). The Tootsie-tagged one receives LimeHit(0),
        // and a splatter clone appears at its position.
        z.lime.gameObject.SendMessage("OnTriggerEnter", wall.AddComponent<BoxCollider>());
        z.lime.gameObject.SendMessage("OnTriggerEnter", tootsie.AddComponent<BoxCollider>());
        Assert.Equal(new[] { 1 }, probe.hits);
        Assert.Equal(new[] { 0 }, tootsieProbe.hits);
        Assert.True(GameObject.Find("TootsieSplatter(Clone)").transform.position == new Vector3(1, 2, 3));
    }

    [Fact]
    public void MistletoeComesTalksWithTheOrangeBringsTheStockingAndDies()
    {
        // Up to 2200 frames, about 73 s, waiting for the mistletoe's mesh; it must appear between
        // 10 s and 70.1 s, at full sprite alpha and with a Poof.
        for (int i = 0; i < 2200 && !z.mistletoe.meshRenderer.enabled; i++) Engine.Frame(1f / 30f);
        Assert.InRange(Time.time, 10f, 70.1f);
        Assert.Equal(1f, z.mistletoe.mySprite.color.a);
        Assert.Contains("Poof", heard);
        Assert.False(z.stocking.gameObject.active);
        // Within 3 s the convo and Behold_After lines play, the stocking appears and the kitchen
        // prop's volume is ducked to about 0.32.
        Engine.Run(3f);
        Assert.Contains(heard, n => n.StartsWith("MistletoeConvo_"));
        Assert.Contains("Behold_After", heard);
        Assert.True(z.stocking.gameObject.active);
        Assert.True(z.mistletoe.meshRenderer.enabled);
        Assert.InRange(z.kitchenProp.GetComponent<AudioSource>().volume, 0.3f, 0.34f);

        // 6 s later the stocking and mistletoe are gone and the orange is silent; the kitchen
        // volume is back to 1 within about a second.
        Engine.Run(6f);
        Assert.False(z.stocking.gameObject.active);
        Assert.False(z.mistletoe.meshRenderer.enabled);
        Assert.Equal(0f, z.mistletoe.mySprite.color.a);
        Assert.False(z.orange.GetComponent<AudioSource>().isPlaying);
        Engine.Run(1.05f);
        Assert.Equal(1f, z.kitchenProp.GetComponent<AudioSource>().volume);

        // StartMistletoeGamePlay takes an int array; given 1, the stocking sits at (3, 2, 0).
        z.mistletoe.gameObject.SendMessage("StartMistletoeGamePlay", new[] { 1 });
        Assert.True(z.stocking.transform.localPosition == new Vector3(3, 2, 0));
    }

    [Fact]
    public void OrangeMapsItsLinesAndAnswersWhileItMay()
    {
        // Fruit indices run from apple 0 to figglecorn 7, and the pineapple line uses index 4.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, new[] { z.fruitManager.apple, z.fruitManager.banana, z.fruitManager.tomato, z.fruitManager.cantaloupe, z.fruitManager.pineapple, z.fruitManager.strawberry, z.fruitManager.holiday, z.fruitManager.figglecorn });
        Assert.Equal(4, z.fruitManager.talkPineapple);

        new GameObject("Buddy").AddComponent<Mode_Zen_BonusBuddy>();
        Game.zenConfig = 3;
        // With a bonus buddy present and zenConfig 3, RSG(1) sets the tomato and cantaloupe
        // explode flags and lists Buddy in stage 1. It also fills theRand with 9 entries, without
        // a combo badge.
        z.orange.RSG(1);
        Assert.True(z.zen.doXplodeTomatoPart && z.zen.doXplodeCantaloupePart);
        Assert.Equal("Tomato,Cantaloupe,Buddy", z.fruitManager.fruitStageList[1]);
        Assert.Equal(9, z.board.theRand.Count);
        Assert.Equal(0, Badge(Badge_Zen.Combo));
        // Clearing blenderCombos first lets RSG(0) under config 0 mark the combos complete and
        // award one Combo badge.
        z.fruitManager.blenderCombos.Clear();
        Game.zenConfig = 0;
        z.orange.RSG(0);
        Assert.Equal(1, Badge(Badge_Zen.Combo));
        Assert.True(z.zen.doBlenderCombosComplete);

        // In state 1 the orange voices MicroOpen but not LevelUp; in state 0 it plays LevelUp.
        z.orange.myState = 1;
        z.orange.LevelUp();
        z.orange.MicroOpen();
        Engine.Run(0.4f);
        Assert.Equal(new[] { "MicroOpen" }, heard);
        Engine.Run(1f);
        z.orange.myState = 0;
        heard.Clear();
        z.orange.LevelUp();
        Engine.Run(0.4f);
        Assert.Equal(new[] { "LevelUp" }, heard);
        Engine.Run(1f);

        int completed = 0;
        // MistletoeAudioComplete fires once the convo clip ends, after 0.2 s and by 1.2 s.
        Mode_Zen_Orange.OrangeAudioComplete onComplete = d => completed++;
        Mode_Zen_Orange.MistletoeAudioComplete += onComplete;
        heard.Clear();
        Mode_Zen.PlayMistletoeConvoAudio(1, true);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "MistletoeConvo_1" }, heard);
        Assert.Equal(0, completed);
        Engine.Run(1f);
        Mode_Zen_Orange.MistletoeAudioComplete -= onComplete;
        Assert.Equal(1, completed);

        heard.Clear();
        Mode_Zen.PlayOrangumAudio();
        Engine.Run(1.2f);
        Assert.StartsWith("Welcome_", heard[0]);

        heard.Clear();
        int layer = Apple.gameObject.layer;
        z.zen.activeFruitLayers.Add(layer);
        // Serving adds the apple's layer a second time while Welcome_Tomato plays; one copy is
        // removed after the FruitReply line.
        z.orange.FruitServed(2, Apple.gameObject);
        Engine.Run(0.2f);
        Assert.Equal("Welcome_Tomato", heard[0]);
        Assert.Equal(new[] { layer, layer }, z.zen.activeFruitLayers);
        Engine.Run(5f);
        Assert.StartsWith("FruitReply_", heard[heard.Count - 1]);
        Assert.Equal(new[] { layer }, z.zen.activeFruitLayers);

        // Standard error is captured to check that serving again and three cup hits write nothing
        // to it over 2 s.
        var errors = new System.IO.StringWriter();
        System.IO.TextWriter console = Console.Error;
        Console.SetError(errors);
        z.orange.FruitServed(2, Apple.gameObject);
        Apple.CupHit("Cup1");
        Apple.CupHit("Cup2");
        Apple.CupHit("Cup3");
        Engine.Run(2f);
        Console.SetError(console);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void FruitIntervalFlingsAFruitThatAnswersOnceTheOrangeHasSpoken()
    {
        z.zen.currFruitLayer = -1;
        // 1 s intervals fling a fruit within 60 frames; restarting with 100 s intervals leaves
        // that fruit in play while the orange speaks.
        z.zen.fruitInterval = new float[] { 1, 1 };
        z.zen.BeginFruitIntervals();
        for (int i = 0; i < 60 && z.board.GetAllFruitOnBoard().Count == 0; i++) Engine.Frame(1f / 30f);
        GameObject flung = z.board.GetAllFruitOnBoard()[0];
        z.zen.fruitInterval = new float[] { 100, 100 };
        z.zen.BeginFruitIntervals();
        Assert.True(z.orange.GetComponent<AudioSource>().isPlaying);
        // currFruitLayer stays -1 during the Welcome line and takes the flung fruit's layer by 1.2
        // s, before its FruitReply plays.
        Engine.Run(0.5f);
        Assert.Equal(-1, z.zen.currFruitLayer);
        Assert.StartsWith("Welcome_", heard[0]);
        Engine.Run(0.7f);
        Assert.Equal(flung.layer, z.zen.currFruitLayer);
        Engine.Run(4.2f);
        Assert.StartsWith("FruitReply_", heard[heard.Count - 1]);
    }
}
