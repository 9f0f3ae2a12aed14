/*
 * Builds the Zen scene in one constructor call. Objects start inactive through Inactive and are
 * switched on in three places: the controller as soon as its own setup is done, each fruit at the
 * end of Fruit, and the board, blender, orange, mistletoe, kitchen, microwave and lime row in the
 * final loop. Every clip made through Line is also added to bank, which is handed to the
 * utSimpleAudioManager only after all Build methods have run, so the manager gets all of them. The
 * ZenStocking object is not in the final loop and stays inactive here.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Zen kitchen scene, as Unity would load it: the Zen controller and managers, the orange, the
/// board's fruit, the kitchen, the microwave, the mistletoe with its stocking, and a lime, with
/// their inspector fields set before they wake.
/// </summary>
public class ZenKitchen
{
    /// <summary>
    /// The eight names give the order of the orange's welcome and buddy-talk banks, e.g.
    /// Welcome_Apple first and Welcome_Figglecorn last.
    /// </summary>
    public static readonly string[] FruitNames = { "Apple", "Banana", "Tomato", "Cantaloupe", "Pineapple", "Strawberry", "Holiday", "Figglecorn" };

    public Mode_Zen zen;
    public Mode_Zen_FruitManager fruitManager;
    public Mode_Zen_BalloonManager balloons;
    public Mode_Zen_Board board;
    public Mode_Zen_Blender blender;
    public Mode_Zen_Orange orange;
    public Mode_Zen_Kitchen kitchen;
    public Mode_Zen_Microwave microwave;
    public Mode_Zen_Mistletoe mistletoe;
    public Mode_Zen_Stocking stocking;
    public Mode_Zen_Lime lime;
    public GameObject kitchenProp;
    /// <summary>
    /// Filled in the order Apple, Banana, Cantaloupe, Strawberry; board.fruit is an array copy of
    /// it.
    /// </summary>
    public readonly List<Mode_Zen_Fruit> fruit = new List<Mode_Zen_Fruit>();

    /// <summary>
    /// Every clip made by Line, in creation order.
    /// </summary>
    readonly List<AudioClip> bank = new List<AudioClip>();

    public ZenKitchen()
    {
        // The controller is set up and activated before the board and the other objects exist, so
        // its components wake first.
        GameObject controller = Inactive("ModeZen", null);
        controller.AddComponent<AudioSource>();
        zen = controller.AddComponent<Mode_Zen>();
        utSimpleAudioManager audio = controller.AddComponent<utSimpleAudioManager>();
        fruitManager = controller.AddComponent<Mode_Zen_FruitManager>();
        fruitManager.talkBuddy = 5;
        fruitManager.talkHoliday = 6;
        controller.AddComponent<Mode_Zen_LimeRandomizer>().limeInterval = new float[] { 90, 120 };
        balloons = controller.AddComponent<Mode_Zen_BalloonManager>();
        // Both balloons are children of the controller and are switched off on their own, so the
        // controller's activation leaves them inactive.
        balloons.balloons = new[] { ClassicKitchen.Child("Balloon0", controller), ClassicKitchen.Child("Balloon1", controller) };
        foreach (GameObject b in balloons.balloons) b.SetActive(false);
        kitchenProp = ClassicKitchen.Child("Kitchen", controller);
        kitchenProp.AddComponent<AudioSource>();
        zen.props = new[] { kitchenProp };
        zen.tootsieSplatter = ClassicKitchen.Child("TootsieSplatter", controller);
        controller.SetActive(true);

        GameObject boardGO = Inactive("ZenBoard", null);
        board = boardGO.AddComponent<Mode_Zen_Board>();
        board.squash = ClassicKitchen.Child("ZenSquash", boardGO);
        board.squash.SetActive(false);
        board.marshmallow = ClassicKitchen.Child("Marshmallow", boardGO);
        board.marshmallow.AddComponent<PackedSprite>();
        foreach (string name in new[] { "Apple", "Banana", "Cantaloupe", "Strawberry" }) fruit.Add(Fruit(name));
        board.fruit = fruit.ToArray();
        GameObject blenderGO = Inactive("Blender", null);
        blender = blenderGO.AddComponent<Mode_Zen_Blender>();
        blender.myIngredient1 = Sprite("Ingredient1", blenderGO, 1);
        blender.myIngredient2 = Sprite("Ingredient2", blenderGO, 1);
        // Program passes this transform, at local (0.5, 0.2, 0) under the blender, to BlenderKill.
        blender.myIngredient2pos = ClassicKitchen.Child("Ingredient2Pos", blenderGO).transform;
        blender.myIngredient2pos.localPosition = new Vector3(0.5f, 0.2f, 0);

        BuildOrange();
        BuildMistletoe();
        BuildKitchen();
        BuildMicrowave();
        // The lime's row is a root at x -10 scaled to 0.02; the lime is its child and
        // myParentTrans points back to the row.
        GameObject row = Inactive("LimeRow", null);
        row.transform.position = new Vector3(-10, 0, 0);
        row.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
        lime = ClassicKitchen.Child("Lime", row).AddComponent<Mode_Zen_Lime>();
        lime.myParentTrans = row.transform;
        lime.middleRowZPos = 1;
        lime.backRowZPos = 2;
        // A plain camera is created active after everything else is built.
        new GameObject("Camera").AddComponent<Camera>();

        audio.clips = bank.ToArray();
        // Activation follows this order, board first and lime row last.
        foreach (GameObject go in new[] { boardGO, blenderGO, orange.gameObject, mistletoe.gameObject, kitchen.gameObject, microwave.gameObject, row })
            go.SetActive(true);
    }

    /// <summary>
    /// A null parent makes a root; otherwise the object is a child whose own flag is off, so it
    /// stays inactive even when its parent is on.
    /// </summary>
    static GameObject Inactive(string name, GameObject parent)
    {
        GameObject go = parent == null ? new GameObject(name) : ClassicKitchen.Child(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Same clip shape as ClassicKitchen's Line, 1000 samples per second, but each clip is also
    /// recorded in bank.
    /// </summary>
    AudioClip Line(string name, float seconds)
    {
        AudioClip clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false, false);
        bank.Add(clip);
        return clip;
    }

    /// <summary>
    /// Each name is appended to the prefix: Lines("Welcome_", FruitNames, 1) gives eight one-second
    /// clips, Welcome_Apple to Welcome_Figglecorn.
    /// </summary>
    AudioClip[] Lines(string prefix, string[] names, float seconds)
    {
        return System.Array.ConvertAll(names, n => Line(prefix + n, seconds));
    }

    /// <summary>
    /// Animations are numbered rather than named: a count of 3 gives Anim0, Anim1 and Anim2, each 8
    /// frames at 15 per second, looping.
    /// </summary>
    static PackedSprite Sprite(string name, GameObject parent, int animations)
    {
        GameObject go = ClassicKitchen.Child(name, parent);
        go.AddComponent<Renderer>();
        PackedSprite sprite = go.AddComponent<PackedSprite>();
        sprite.animations = new UVAnimation[animations];
        for (int i = 0; i < animations; i++) sprite.animations[i] = new UVAnimation { name = "Anim" + i, frameCount = 8, framerate = 15, loop = true };
        return sprite;
    }

    /// <summary>
    /// Each fruit has its own active spawn root at (0, -3, 0) and waits inactive under it until its
    /// fields are set. The name becomes the object name, the tag and, through Enum.Parse, the type,
    /// so it must be a member name of Mode_Zen_Fruit.Type or Parse throws.
    /// </summary>
    Mode_Zen_Fruit Fruit(string name)
    {
        GameObject spawn = new GameObject(name + "Spawn");
        spawn.transform.position = new Vector3(0, -3, 0);
        GameObject go = Inactive(name, spawn);
        go.tag = name;
        go.layer = LayerMask.NameToLayer("ZenFruit00");
        // The fruit's own renderer starts disabled; its sprite with 17 animations is a separate
        // child.
        go.AddComponent<Renderer>().enabled = false;
        go.AddComponent<AudioSource>();
        Mode_Zen_Fruit f = go.AddComponent<Mode_Zen_Fruit>();
        f.myType = (Mode_Zen_Fruit.Type)System.Enum.Parse(typeof(Mode_Zen_Fruit.Type), name);
        f.mySprite = Sprite(name + "Sprite", go, 17);
        f.mySprite.spriteName = name;
        f.maxXForce = 10;
        f.maxYForce = 40;
        f.maxZForce = 90;
        f.killTime = 2;
        f.myScoreBasedOnConfig = new[] { 10, 20, 30, 40 };
        f.voBalloonEnter = new[] { "Voice/BuddyTalk" };
        f.voWelcomeResponse = new[] { "Voice/BuddyTalk" };
        // Activated here while the board object is still inactive, so the fruit wakes before the
        // board does.
        go.SetActive(true);
        return f;
    }

    void BuildOrange()
    {
        GameObject go = Inactive("Orange", null);
        go.AddComponent<AudioSource>();
        orange = go.AddComponent<Mode_Zen_Orange>();
        orange.mySprite = Sprite("OrangeFace", go, 8);
        // Bank sizes differ: two RSG lines, eight welcome and eight buddy-talk lines, two blender
        // lines, one stocking line, two game-over lines and three mistletoe lines.
        orange.voRSG = Lines("RSG_", new[] { "1", "2" }, 1);
        orange.voFruitWelcome = Lines("Welcome_", FruitNames, 1);
        orange.voBuddyTalk = Lines("BuddyTalk_", FruitNames, 1);
        orange.voBlenderEnter = Lines("BlenderEnter_", new[] { "1", "2" }, 1);
        orange.voStockingEnter = Lines("StockingEnter_", new[] { "1" }, 1);
        orange.voGameOver = Lines("GameOver_", new[] { "1", "2" }, 1);
        orange.voMistletoeInteraction = Lines("MistletoeConvo_", new[] { "0", "1", "2" }, 1);
        orange.voBuddyHit = Line("BuddyHit", 1);
        orange.voBankShot = Line("BankShot", 1);
        orange.voBoardEnter = Line("BoardEnter", 1);
        orange.voLevelUp = Line("LevelUp", 1);
        orange.voNewHS = Line("NewHighScore", 1);
        orange.voBalloonEnter = Line("BalloonEnter", 1);
        orange.voBalloonBonus = Line("BalloonBonus", 1);
        orange.voHolidayBonus = Line("HolidayBonus", 1);
        orange.voMicroOpen = Line("MicroOpen", 1);
        // The fruit replies go into a static field of GamepadManager rather than onto the orange.
        GamepadManager.myZenFruitResponses = Lines("FruitReply_", new[] { "1", "2" }, 1);
    }

    void BuildMistletoe()
    {
        GameObject go = Inactive("Mistletoe", null);
        go.AddComponent<AudioSource>();
        go.AddComponent<AnimatePosition>().points = new[] { new Vector3(-2, 4, 0), new Vector3(2, 4, 0) };
        mistletoe = go.AddComponent<Mode_Zen_Mistletoe>();
        GameObject poof = ClassicKitchen.Child("MistletoePoof", go);
        poof.AddComponent<AudioSource>().clip = Line("Poof", 0.5f);
        mistletoe.poof = poof.AddComponent<ParticleSystem>();
        mistletoe.meshRenderer = ClassicKitchen.Child("MistletoeMesh", go).AddComponent<Renderer>();
        // The mesh starts disabled and the sprite fully transparent; Program prints that the
        // mistletoe is up when meshRenderer.enabled turns true.
        mistletoe.meshRenderer.enabled = false;
        mistletoe.mySprite = Sprite("MistletoeSprite", go, 1);
        mistletoe.mySprite.color = new Color(1, 1, 1, 0);
        mistletoe.voOrangeInteraction = Lines("MistletoeOrange_", new[] { "0", "1", "2" }, 1);
        mistletoe.voBehold = Lines("Behold_", new[] { "Before", "After" }, 1);
        // The stocking is a separate root, linked to the mistletoe only through
        // mistletoe.stocking.
        GameObject stockingGO = Inactive("ZenStocking", null);
        stocking = stockingGO.AddComponent<Mode_Zen_Stocking>();
        stocking.spawnPoints = new[] { new Vector3(-3, 2, 0), new Vector3(3, 2, 0) };
        mistletoe.stocking = stocking;
    }

    void BuildKitchen()
    {
        GameObject go = Inactive("ZenKitchen", null);
        kitchen = go.AddComponent<Mode_Zen_Kitchen>();
        kitchen.myAnim = go.AddComponent<Animation>();
        kitchen.myBuddy = ClassicKitchen.Child("Buddy", go);
        // Unlike the classic build, the buddy starts inactive and its sprite hangs off the kitchen
        // object, not the buddy.
        kitchen.myBuddy.SetActive(false);
        kitchen.myBuddyAnim = Sprite("BuddySprite", go, 1);
        kitchen.ventTrigger = ClassicKitchen.Child("VentTrigger", go);
        kitchen.ventFruitTarget = ClassicKitchen.Child("VentFruitTarget", go).transform;
        kitchen.ventSplatterLeft = ClassicKitchen.Child("VentSplatterLeft", go).AddComponent<ParticleEmitter>();
        kitchen.ventSplatterLeft.gameObject.AddComponent<ParticleRenderer>();
        kitchen.ventSplatterRight = ClassicKitchen.Child("VentSplatterRight", go).AddComponent<ParticleEmitter>();
        kitchen.ventSplatterRight.gameObject.AddComponent<ParticleRenderer>();
        // FieldScore, LeftCabFieldScore and RightCabFieldScore each carry their SpriteText
        // directly on the object rather than on a child.
        kitchen.fieldScoreGO = ClassicKitchen.Child("FieldScore", go);
        kitchen.fieldScore = kitchen.fieldScoreGO.AddComponent<SpriteText>();
        kitchen.leftCabFieldScoreGO = ClassicKitchen.Child("LeftCabFieldScore", go);
        kitchen.leftCabFieldScore = kitchen.leftCabFieldScoreGO.AddComponent<SpriteText>();
        kitchen.rightCabFieldScoreGO = ClassicKitchen.Child("RightCabFieldScore", go);
        kitchen.rightCabFieldScore = kitchen.rightCabFieldScoreGO.AddComponent<SpriteText>();
    }

    void BuildMicrowave()
    {
        GameObject go = Inactive("ZenMicrowave", null);
        microwave = go.AddComponent<Mode_Zen_Microwave>();
        microwave.myAnim = go.AddComponent<Animation>();
        microwave.myTrigger = ClassicKitchen.Child("MicroTrigger", go);
        microwave.nukeButtonAnim = Sprite("NukeButton", go, 1);
        microwave.blast = ClassicKitchen.Child("Blast", go);
        microwave.fruitPos = ClassicKitchen.Child("MicroFruitPos", go).transform;
        // The fruit position is set in world space at (5, 0, 0).
        microwave.fruitPos.position = new Vector3(5, 0, 0);
        microwave.sfx_DoorOpen = Line("MicroDoorOpen", 0.3f);
        microwave.sfx_DoorClose = Line("MicroDoorClose", 0.4f);
        microwave.sfx_MicroCooking = Line("MicroCooking", 1);
        microwave.myScoreBasedOnConfig = new[] { 5, 10, 15, 20 };
    }
}
