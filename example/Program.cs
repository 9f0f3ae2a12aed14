/*
 * Plays a scripted round and prints it. Main seeds the random generator so every run plays the
 * same way, hooks the engine's sound event to print each clip played, and picks the Zen or classic
 * script from the first argument. Each script builds its scene, calls the start-up methods, then
 * alternates direct calls and SendMessage deliveries with Run, which advances the engine thirty
 * frames a second. The watched, shown and posted state persists across Run calls, so each text
 * change and app message is printed once, when it happens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part, as Unity and the player would do it: builds the scene, runs its frames, delivers
/// the physics contacts and the animation events, and prints what the player sees and hears.
/// `dotnet run --project example` plays a short classic round; add `-- zen` for a Zen round.
/// </summary>
public static class Program
{
    /// <summary>
    /// Filled only by the classic script; the Zen script compares its values itself once a second.
    /// </summary>
    static readonly List<SpriteText> watched = new List<SpriteText>();
    /// <summary>
    /// Last text seen for each watched SpriteText; a missing entry reads as null, so the first
    /// non-empty text is always printed.
    /// </summary>
    static readonly Dictionary<SpriteText, string> shown = new Dictionary<SpriteText, string>();
    /// <summary>
    /// Index of the next dbManager message to print; it only grows, so no message is printed twice.
    /// </summary>
    static int posted;

    public static void Main(string[] args)
    {
        // A fixed seed makes every run draw the same random values.
        UnityEngine.Random.seed = 7;
        // Every sound the engine plays is printed with its clip name and the name of the object
        // that played it.
        Engine.SoundPlayed += source => Say("hear " + source.clip.name + " (" + source.name + ")");
        if (args.Length > 0 && args[0] == "zen") Zen();
        else Classic();
    }

    static void Say(string what)
    {
        // Time is right-aligned in six characters with two decimals, so 1.5 prints as "  1.50s".
        Console.WriteLine(string.Format("{0,6:0.00}s  {1}", Time.time, what));
    }

    /// <summary>Runs frames for the given seconds, showing every watched text that changes and every
    /// message posted to the embedding app.</summary>
    static void Run(float seconds)
    {
        // Frames are a thirtieth of a second and their count is rounded: Run(0.1f) runs 3 frames,
        // Run(1.2f) runs 36.
        for (int i = 0; i < (int)Math.Round(seconds * 30); i++)
        {
            Engine.Frame(1.0f / 30.0f);
            foreach (SpriteText text in watched)
            {
                string before;
                shown.TryGetValue(text, out before);
                // Null or empty text is stored but not printed, so a text that blanks and then
                // shows its old value again is printed again.
                if (text.Text != before && !string.IsNullOrEmpty(text.Text)) Say("see " + text.name + " \"" + text.Text + "\"");
                shown[text] = text.Text;
            }
            // Prints every message appended since the last frame, oldest first.
            for (; posted < dbManager.instance.messages.Count; posted++) Say("app <- " + dbManager.instance.messages[posted]);
        }
    }

    static void Classic()
    {
        var k = new ClassicKitchen();
        // The timer and the four field-score texts are the ones whose changes get printed.
        watched.AddRange(new[] { k.timer.gameTimeHUD, k.kitchen.fieldScore, k.board.fieldScore, k.microwave.fieldScore, k.stocking.fieldScore });
        // ClassicKitchen leaves Results inactive; this handler turns it on when the orange's outro
        // fires, fills it and prints every SpriteText under it, nested ones included.
        StateManager.OrangeOutro += () =>
        {
            k.results.gameObject.SetActive(true);
            k.results.DisplayResults();
            foreach (SpriteText text in k.results.GetComponentsInChildren<SpriteText>())
                Say("results " + text.name + ": " + text.Text);
        };
        Console.WriteLine("Classic round: the final stage, 20 seconds on the clock.");
        // The stage is set before the start-up frames and Init calls, and the same value goes to
        // the transition call below.
        ApplicationModel.levelStage = StateManager.LAST_STAGE;
        Run(0.1f);
        k.kitchen.Init();
        k.board.Init();
        k.microwave.Init();
        k.serving.Init();
        k.orange.Init();
        k.timer.StartTimer(20);
        DynamicTransitionManager.DynamicTranitionComplete(ApplicationModel.levelStage);
        Run(1);

        Fruit apple = k.fruit[Fruit.Type.Apple];
        Say("the serving board brings the apple, and the player flicks it");
        // currFruit is set before the apple is reset and served.
        gameManager.currFruit = apple.gameObject;
        apple.ResetFruit();
        k.serving.ServeFruit();
        apple.Fling();
        Run(0.5f);
        Say("the apple bounces off the left cup, then the right one");
        // Contacts are delivered by sending OnTriggerEnter with the apple's collider to the cup's
        // object.
        k.cupLeft.gameObject.SendMessage("OnTriggerEnter", apple.GetComponent<Collider>());
        Run(0.5f);
        k.cupRight.gameObject.SendMessage("OnTriggerEnter", apple.GetComponent<Collider>());
        Run(1);
        Say("the cutting board slides in and comes to rest");
        k.board.RandomPlace();
        k.board.ShowBoard();
        k.board.gameObject.SendMessage("BoardAtRest");
        Run(1.2f);
        Say("the knife comes down on the apple");
        k.board.RevealKnife();
        apple.StopTimer();
        k.board.KillFruit();
        // The chop copy is found by its clone name and sent ExplodeFruit, the call an animation
        // event would make.
        GameObject.Find("FruitChopPrefab(Clone)").SendMessage("ExplodeFruit");
        apple.RecordKill();
        Run(1.5f);

        Say("a cabinet knocks and opens; its buddy comes out, talks and catches the fruit");
        k.kitchen.NewLevel(ApplicationModel.levelStage);
        k.kitchen.OpenCabinetStart();
        k.kitchen.BuddyHit();
        k.kitchen.BuddyStart();
        k.buddy.gameObject.SendMessage("OnTriggerEnter", apple.GetComponent<Collider>());
        Run(2);

        Fruit banana = k.fruit[Fruit.Type.Banana];
        Say("the banana reaches the vent");
        gameManager.currFruit = banana.gameObject;
        // Moves the banana's holder to VentSpot, the parent of ventFruitTarget, at (3, 2, 0).
        banana.transform.parent.position = k.kitchen.ventFruitTarget.parent.position;
        k.kitchen.OpenVentStart();
        k.kitchen.VentFruitCatch(banana.gameObject);
        Run(1);
        k.kitchen.CloseVentStart();
        banana.VentDone();
        Run(0.5f);

        Say("the microwave is powered and cooks the star fruit");
        gameManager.currFruit = k.fruit[Fruit.Type.Special].gameObject;
        k.microwave.AddPower();
        k.microwave.CookFruit();
        Run(1);

        Say("the mistletoe appears with its stocking");
        // StartMistletoeGamePlay receives the int array { 0, 1 } as its single argument.
        k.mistletoe.gameObject.SendMessage("StartMistletoeGamePlay", new[] { 0, 1 });
        k.mistletoe.gameObject.SendMessage("SpawnMistletoe");
        Fruit cantaloupe = k.fruit[Fruit.Type.Cantaloupe];
        cantaloupe.ResetFruit();
        Run(1);
        Say("the cantaloupe lands in the stocking");
        k.stocking.StockingHit();
        k.stocking.FruitCatch(cantaloupe.gameObject);
        k.stocking.StartStockingFruitCatch();
        k.stocking.DisplayFieldScore(cantaloupe.GetComponent<Scorable>().points);
        Run(1);
        k.stocking.FruitReset();
        // With this last run, the frames after StartTimer(20) add up to 24.2 seconds, past the 20
        // on the clock.
        Run(12);
        Console.WriteLine("Score " + ApplicationModel.SCORE + ", stage " + ApplicationModel.levelStage + ", game over: " + k.state.GameOver());
    }

    static void Zen()
    {
        var z = new ZenKitchen();
        Console.WriteLine("Zen round: 75 seconds.");
        Run(0.1f);
        z.kitchen.Init();
        z.microwave.Init();
        z.orange.Init();
        z.orange.RSG(0);
        z.zen.BeginFruitIntervals();
        // These locals hold the last printed value of each tracked property, so a line is printed
        // only when one changes.
        int state = 0, score = 0;
        string rumble = null;
        bool mistletoe = false, stocking = false;
        // Seventy-five one-second steps; each scripted event fires after the frames of its second
        // have run.
        for (int second = 1; second <= 75; second++)
        {
            Run(1);
            if (second == 5)
            {
                // Takes the first fruit GetAllFruitOnBoard returns and sends it into the blender
                // at the Ingredient2Pos transform.
                Mode_Zen_Fruit flying = z.board.GetAllFruitOnBoard()[0].GetComponent<Mode_Zen_Fruit>();
                Say(flying.name + " lands in the blender");
                flying.BlenderKill(z.blender.gameObject, z.blender.myIngredient2pos);
            }
            if (second == 12)
            {
                Mode_Zen_Fruit caught = z.board.GetAllFruitOnBoard()[0].GetComponent<Mode_Zen_Fruit>();
                Say(caught.name + " flies into the microwave, which cooks it");
                z.microwave.FruitCatch(caught.gameObject);
                z.microwave.SetMicroTimer();
                z.microwave.ScoreNuke(2);
            }
            if (second == 15)
            {
                Say("a lime is asked for");
                z.lime.EnqueueLime(1);
            }
            // Two seconds after the request, the lime's local position is printed.
            if (second == 17)
                Say("the lime slides along row " + z.lime.transform.localPosition.y + ", now at x " + z.lime.transform.localPosition.x);
            if (second == 40)
            {
                Say("a fruit smashes into the dishes");
                z.kitchen.DishHit();
            }
            // The assignment inside the condition flips the local flag and picks the message in
            // one step.
            if (z.mistletoe.meshRenderer.enabled != mistletoe) Say((mistletoe = !mistletoe) ? "the mistletoe is up" : "the mistletoe is gone");
            if (z.stocking.gameObject.active != stocking) Say((stocking = !stocking) ? "the stocking comes out" : "the stocking is gone");
            if (z.kitchen.myState != state) Say("kitchen state " + (state = z.kitchen.myState));
            if (GamepadManager.lastRumble != rumble) Say("rumble " + (rumble = GamepadManager.lastRumble));
            if (z.zen.score != score) Say("score " + (score = z.zen.score));
        }
        Say("lime at " + z.lime.transform.localPosition + ", gameplay events: " + z.zen.utGamePlay.events.Count);
    }
}
