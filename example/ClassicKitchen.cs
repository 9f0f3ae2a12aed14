/*
 * Builds the classic kitchen scene in one constructor call. Every top-level object is made
 * inactive by Root and recorded in roots, the Build methods then hang children on those roots and
 * fill component fields, and the constructor's last loop activates the roots, so each component
 * wakes with its references already in place. The build order carries dependencies: the camera
 * must exist before BuildKitchen stores it, the cutting board before BuildOrange reads it, and
 * dropFruitPosition before the fruit are placed. The public fields hand the built components to
 * Program, which calls them directly.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The classic kitchen scene, as Unity would load it: GameObjects with the game's real components
/// and their inspector fields set before they wake. Art and animation clips are names with lengths;
/// voice lines are clips of a length, or the placeholder files under Resources.
/// </summary>
public class ClassicKitchen
{
    /// <summary>
    /// Each of these fields is assigned exactly once, in the constructor or in one of the Build
    /// methods it calls.
    /// </summary>
    public AudioManager audio;
    public StateManager state;
    public DataManager data;
    public GameObject camera;
    public Cameras cameras;
    public Kitchen kitchen;
    public DishCollider dishes;
    public DoorCollider door;
    public CuttingBoard board;
    public Squash squash;
    public Microwave microwave;
    public ServingBoard serving;
    public Timer timer;
    public Orange orange;
    public Mistletoe mistletoe;
    public Stocking stocking;
    public BlenderBase cupLeft, cupRight;
    public BuddyCatch buddy;
    public GameObject balloon;
    public Results results;
    public GameObject dropFruitPosition;
    /// <summary>
    /// Holds only the five types the constructor loop builds, one Fruit per type; indexing with any
    /// other type throws KeyNotFoundException.
    /// </summary>
    public readonly Dictionary<Fruit.Type, Fruit> fruit = new Dictionary<Fruit.Type, Fruit>();

    /// <summary>
    /// Every object made by Root, in creation order. Objects made by Child are not listed here;
    /// they become active along with their root.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    public ClassicKitchen()
    {
        // Managers is the first root, so in the activation loop its components wake before those
        // of any other root.
        GameObject managers = Root("Managers");
        state = managers.AddComponent<StateManager>();
        data = managers.AddComponent<DataManager>();
        data.completedLevelFruitConfettiColor = new Color(1, 0.8f, 0.2f);
        audio = managers.AddComponent<AudioManager>();
        managers.AddComponent<VoiceOverVolumeController>();

        camera = Root("Camera");
        // The MainCamera tag is what Camera.main looks up.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // iTween.Hash takes alternating keys and values: x and y of 0.2 and a time of 1.0.
        camera.AddComponent<iTweenEvent>().values = iTween.Hash("x", 0.2f, "y", 0.2f, "time", 1.0f);
        Anim(camera, "cameraShake");
        cameras = camera.AddComponent<Cameras>();
        // BuildFruit copies this position, (0, 6, 0), to every fruit holder, so it has to be set
        // before the fruit loop below.
        dropFruitPosition = Root("DropFruitPosition");
        dropFruitPosition.transform.position = new Vector3(0, 6, 0);

        // BuildKitchen stores camera and BuildOrange reads board, so these calls must stay after
        // the camera setup and BuildOrange after BuildCuttingBoard.
        BuildKitchen();
        BuildCuttingBoard();
        BuildMicrowave();
        BuildOrange();
        BuildMistletoe();
        // Each type gets its own holder and fruit named after the enum value, e.g. AppleHolder
        // with a child Apple.
        foreach (Fruit.Type type in new[] { Fruit.Type.Apple, Fruit.Type.Banana, Fruit.Type.Cantaloupe, Fruit.Type.Special, Fruit.Type.Holiday })
            fruit[type] = BuildFruit(type);

        GameObject servingGO = Root("ServingBoard");
        servingGO.AddComponent<BoxCollider>();
        // The slide sound is a 0.5-second clip on the serving board's own AudioSource.
        servingGO.AddComponent<AudioSource>().clip = Line("ServingBoardSlide", 0.5f);
        Anim(servingGO, "monkeyDramaCuttingBoardSlideIn");
        serving = servingGO.AddComponent<ServingBoard>();

        GameObject timerGO = Root("Timer");
        timer = timerGO.AddComponent<Timer>();
        // The HUD text is a child named TimerText; Program watches it and prints each change.
        timer.gameTimeHUD = Text("TimerText", timerGO);
        timer.timerMat = new Material();

        // The two cups are bare roots carrying only BlenderBase; Program reaches them by sending
        // OnTriggerEnter to their objects.
        cupLeft = Root("CupLeft").AddComponent<BlenderBase>();
        cupRight = Root("CupRight").AddComponent<BlenderBase>();
        // The balloon stays inactive after construction, since the activation loop skips it.
        balloon = Root("Balloon");
        balloon.AddComponent<Balloon>();
        balloon.SetActive(false);
        BuildResults();

        // Roots are activated in creation order, except the balloon and the results, which stay
        // inactive; Program activates the results when the orange's outro fires.
        foreach (GameObject root in roots)
            if (root != balloon && root != results.gameObject) root.SetActive(true);
    }

    /// <summary>
    /// Because the object is inactive while components are added, their Awake waits until the
    /// activation loop turns the root on.
    /// </summary>
    GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// Also used by ZenKitchen. The child's own active flag stays set, so it becomes active in the
    /// hierarchy once its parent does.
    /// </summary>
    internal static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Every clip gets the same length of 1.0 whatever its name; the Animation is returned so
    /// callers can store it in a field.
    /// </summary>
    static Animation Anim(GameObject go, params string[] clips)
    {
        Animation anim = go.AddComponent<Animation>();
        foreach (string clip in clips) anim.AddClip(clip, 1.0f);
        return anim;
    }

    /// <summary>
    /// Makes a mono clip at 1000 samples per second, so the sample count is the length times 1000:
    /// 0.3 seconds gives 300 samples, and any fraction of a sample is dropped by the int cast.
    /// </summary>
    static AudioClip Line(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false, false);
    }

    /// <summary>
    /// Names are the given name plus an index from 0: Lines("SquashEnd", 6, 1.0f) gives SquashEnd0
    /// to SquashEnd5, each one second long.
    /// </summary>
    static AudioClip[] Lines(string name, int count, float seconds)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = Line(name + i, seconds);
        return clips;
    }

    /// <summary>
    /// The text sits on a new child of the parent, not on the parent itself.
    /// </summary>
    static SpriteText Text(string name, GameObject parent)
    {
        return Child(name, parent).AddComponent<SpriteText>();
    }

    /// <summary>
    /// Each named animation gets 10 frames at 15 per second and loops; the Renderer is added to the
    /// same child before the PackedSprite.
    /// </summary>
    static PackedSprite Sprite(string name, GameObject parent, params string[] animations)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<Renderer>();
        PackedSprite sprite = go.AddComponent<PackedSprite>();
        sprite.animations = System.Array.ConvertAll(animations, a => new UVAnimation { name = a, frameCount = 10, framerate = 15, loop = true });
        return sprite;
    }

    /// <summary>
    /// The x is a world position set on the new child, with y and z at 0.
    /// </summary>
    static ParticleEmitter Emitter(string name, GameObject parent, float x)
    {
        GameObject go = Child(name, parent);
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<ParticleRenderer>();
        go.AddComponent<ParticleAnimator>();
        return go.AddComponent<ParticleEmitter>();
    }

    // The score pop-up that field scores clone, and the text it shows.
    static void FieldScore(GameObject parent, out SpriteText text, out Transform trans, out GameObject go)
    {
        // The pop-up object is a child of the given parent and its text a child of the pop-up, so
        // the three out values cover object, transform and text of one pop-up.
        go = Child("FieldScore", parent);
        text = Text("FieldScoreText", go);
        trans = go.transform;
    }

    void BuildKitchen()
    {
        GameObject go = Root("Kitchen");
        // The cabinet and vent clips sit on the kitchen root itself.
        Anim(go, "Cabinet_Knock", "Open_NormalCabinet", "Close_NormalCabinet", "Open_VentCabinet");
        kitchen = go.AddComponent<Kitchen>();
        // The buddy is a child of the kitchen; the BuddyCatch on it is also kept in the buddy
        // field, through which Program delivers the buddy's catch contact.
        kitchen.myBuddy = Child("Buddy", go);
        buddy = kitchen.myBuddy.AddComponent<BuddyCatch>();
        // The sprite's two animation names are the same strings put into aniBuddyNormal and
        // aniBuddyTalk.
        kitchen.myBuddyAnim = Sprite("BuddySprite", kitchen.myBuddy, "BuddyIdle", "BuddyTalk");
        kitchen.aniBuddyNormal = new[] { "BuddyIdle" };
        kitchen.aniBuddyTalk = new[] { "BuddyTalk" };
        kitchen.ventTrigger = Child("VentTrigger", go);
        kitchen.ventTrigger.AddComponent<BoxCollider>().isTrigger = true;
        // VentSpot sits at (3, 2, 0) with ventFruitTarget as its child, so Program moves a fruit
        // to the vent through ventFruitTarget.parent.position; the splatter emitters at x 2.5 and
        // 3.5 flank it by half a unit.
        GameObject ventSpot = Child("VentSpot", go);
        ventSpot.transform.position = new Vector3(3, 2, 0);
        kitchen.ventFruitTarget = Child("VentFruitTarget", ventSpot).transform;
        kitchen.ventSplatterLeft = Emitter("VentSplatterLeft", go, 2.5f);
        kitchen.ventSplatterRight = Emitter("VentSplatterRight", go, 3.5f);
        // Relies on the camera built earlier in the constructor.
        kitchen.myCam = camera;
        FieldScore(go, out kitchen.fieldScore, out kitchen.fieldScoreTrans, out kitchen.fieldScoreGO);
        dishes = Child("Dishes", go).AddComponent<DishCollider>();
        door = Child("CabinetDoor", go).AddComponent<DoorCollider>();
    }

    void BuildCuttingBoard()
    {
        GameObject go = Root("CuttingBoard");
        board = go.AddComponent<CuttingBoard>();
        // Left and right halves are built the same way, each a sprite with a box collider and its
        // own slide animation; myAnim then refers to the left half's Animation.
        board.mySpriteLeft = Sprite("BoardLeft", go, "BoardIn");
        board.mySpriteLeft.gameObject.AddComponent<BoxCollider>();
        board.myAnimLeft = Anim(board.mySpriteLeft.gameObject, "BoardLeftSlide");
        board.mySpriteRight = Sprite("BoardRight", go, "BoardIn");
        board.mySpriteRight.gameObject.AddComponent<BoxCollider>();
        board.myAnimRight = Anim(board.mySpriteRight.gameObject, "BoardRightSlide");
        board.myAnim = board.myAnimLeft;
        board.activeRows = new[] { 0, 1, 2, 3 };
        board.killPosition = Child("KillPosition", go).transform;
        board.killPosition.position = new Vector3(0, 1, 0);
        board.fruitPos = Child("FruitPos", go).transform;
        board.sfx_KnifeReveal = Line("KnifeReveal", 0.3f);
        board.sfx_KnifeChop = Line("KnifeChop", 0.3f);
        board.sfx_fallfromsky = Line("FallFromSky", 0.5f);
        board.bitDispenserEmit = Emitter("BitDispenser", go, 0);
        board.squashParticleSystemLeft = SquashSmash("SquashLeft", go, -1);
        board.squashParticleSystemRight = SquashSmash("SquashRight", go, 1);
        // The Squash character lives under SantaSquashSystem, and its six end-of-smash lines are
        // SquashEnd0 to SquashEnd5.
        board.SantaSquashSystem = Child("SantaSquashSystem", go);
        GameObject squashGO = Child("Squash", board.SantaSquashSystem);
        squash = squashGO.AddComponent<Squash>();
        squash.mySprite = Sprite("SquashSprite", squashGO, "SquashTalk");
        squash.voAfterSmashDialog = Lines("SquashEnd", 6, 1.0f);
        squash.cuttingBoard = board;
        // One chop object, a root parked at y -50, serves every fruit type: the two assignment
        // chains below put it into all nine chop fields. After KillFruit, Program looks for an
        // object named FruitChopPrefab(Clone).
        GameObject chop = Root("FruitChopPrefab");
        chop.transform.position = new Vector3(0, -50, 0);
        Anim(chop, "Chop");
        FruitChop fruitChop = chop.AddComponent<FruitChop>();
        fruitChop.fruitFront = Child("Front", chop).AddComponent<Rigidbody>();
        fruitChop.fruitBack = Child("Back", chop).AddComponent<Rigidbody>();
        fruitChop.topForce = 100;
        fruitChop.bottomForce = 100;
        fruitChop.killTime = 1.5f;
        board.appleChop = board.bananaChop = board.cantaloupeChop = board.figglecornChop = board.holidayChop = chop;
        board.pineappleChop = board.tomatoChop = board.starfruitChop = board.strawberryChop = chop;
        FieldScore(go, out board.fieldScore, out board.fieldScoreTrans, out board.fieldScoreGO);
    }

    /// <summary>
    /// Builds an emitter whose AnimatePosition runs from 4 units above down to y 0 at the same x,
    /// e.g. SquashLeft at x -1 goes from (-1, 4, 0) to (-1, 0, 0). The child is switched off on its
    /// own, so activating the cutting-board root does not turn it on.
    /// </summary>
    static ParticleEmitter SquashSmash(string name, GameObject parent, float x)
    {
        ParticleEmitter emitter = Emitter(name, parent, x);
        AnimatePosition smash = emitter.gameObject.AddComponent<AnimatePosition>();
        smash.points = new[] { new Vector3(x, 4, 0), new Vector3(x, 0, 0) };
        emitter.gameObject.SetActive(false);
        return emitter;
    }

    void BuildMicrowave()
    {
        GameObject go = Root("Microwave");
        go.AddComponent<BoxCollider>();
        microwave = go.AddComponent<Microwave>();
        microwave.myAnim = Anim(go, "Open_Microwave", "Close_Microwave", "Shake_Microwave", "MicroWaveCookFruitOld", "MicroWaveCookFruit");
        microwave.myTrigger = Child("MicroTrigger", go);
        microwave.myTrigger.AddComponent<MicroTrigger>();
        microwave.nukeButtonAnim = Sprite("NukeButton", go, "NukeButton_Active");
        microwave.blast = Child("Blast", go);
        microwave.fruitPos = Child("MicroFruitPos", go).transform;
        microwave.openLength = 2.0f;
        // The seven sound effects are clips from 0.2 to 1.0 seconds long.
        microwave.sfx_MicroButton_Inactive = Line("MicroButtonInactive", 0.2f);
        microwave.sfx_MicroButton_Activated = Line("MicroButtonActivated", 0.2f);
        microwave.sfx_MicroBeep = Line("MicroBeep", 0.2f);
        microwave.sfx_MicroCooking = Line("MicroCooking", 1.0f);
        microwave.sfx_Nuke = Line("Nuke", 1.0f);
        microwave.sfx_DoorOpen = Line("MicroDoorOpen", 0.3f);
        microwave.sfx_DoorClose = Line("MicroDoorClose", 0.3f);
        FieldScore(go, out microwave.fieldScore, out microwave.fieldScoreTrans, out microwave.fieldScoreGO);
        Child("Microwave_Plate", go);
        Child("MicrowaveLime", go);
        GameObject loop = Root("LimeStageLoop");
        Child("LimeCollider", loop);
    }

    void BuildOrange()
    {
        GameObject go = Root("Orange");
        go.AddComponent<Renderer>();
        go.AddComponent<AnimatePosition>().notScrolling = new Vector3(-4, 3, 0);
        go.AddComponent<ObjectVisibility>();
        orange = go.AddComponent<Orange>();
        orange.mySprite = Sprite("OrangeFace", go, "OrangeTalk");
        // Reads board, so BuildCuttingBoard must already have run.
        orange.cuttingBoard = board.gameObject;
        // Voice banks are numbered lists, e.g. the fifteen mistletoe lines OrangeMistletoe0 to
        // OrangeMistletoe14; all are one second long except the two game-over lines at 1.5
        // seconds.
        orange.voRSG = Lines("OrangeRSG", 3, 1.0f);
        orange.voFruitWelcome = Lines("OrangeWelcome", 3, 1.0f);
        orange.voBlenderEnter = Lines("OrangeBlender", 2, 1.0f);
        orange.voStockingEnter = Lines("OrangeStocking", 3, 1.0f);
        orange.voBuddyTalk = Lines("OrangeBuddyTalk", 2, 1.0f);
        orange.voGameOver = Lines("OrangeGameOver", 2, 1.5f);
        orange.voMistletoeInteraction = Lines("OrangeMistletoe", 15, 1.0f);
        // The remaining voice lines are single one-second clips.
        orange.voBuddyHit = Line("OrangeBuddyHit", 1.0f);
        orange.voBankShot = Line("OrangeBankShot", 1.0f);
        orange.voBoardEnter = Line("OrangeBoardEnter", 1.0f);
        orange.voMegaBonus = Line("OrangeMegaBonus", 1.0f);
        orange.voLevelUp = Line("OrangeLevelUp", 1.0f);
        orange.voNewHS = Line("OrangeNewHS", 1.0f);
        orange.voBalloonEnter = Line("OrangeBalloonEnter", 1.0f);
        orange.voBalloonBonus = Line("OrangeBalloonBonus", 1.0f);
        orange.voHolidayBonus = Line("OrangeHolidayBonus", 1.0f);
        orange.voMicroOpen = Line("OrangeMicroOpen", 1.0f);
    }

    void BuildMistletoe()
    {
        GameObject go = Root("Mistletoe");
        go.AddComponent<AnimatePosition>().notScrolling = new Vector3(0, 4, 0);
        Anim(go, "MistletoeAnimation", "MistletoeOutAnimation");
        mistletoe = go.AddComponent<Mistletoe>();
        // The poof, the mesh renderer and the idle sprite are three separate children of the
        // mistletoe.
        mistletoe.poof = Child("MistletoePoof", go).AddComponent<ParticleSystem>();
        mistletoe.meshRenderer = Child("MistletoeMesh", go).AddComponent<Renderer>();
        mistletoe.mySprite = Sprite("MistletoeSprite", go, "MistletoeIdle");
        mistletoe.voOrangeInteraction = Lines("MistletoeOrange", 3, 1.0f);
        mistletoe.voBehold = Lines("MistletoeBehold", 2, 1.0f);

        // The stocking is its own root at (2, 3, 0), not a child of the mistletoe; the only link
        // is the mistletoe.stocking field set at the end.
        GameObject stockingGO = Root("Stocking");
        stockingGO.transform.position = new Vector3(2, 3, 0);
        Anim(stockingGO, "StockingOutAnimation");
        stocking = stockingGO.AddComponent<Stocking>();
        stocking.meshRenderer = Child("StockingMesh", stockingGO).AddComponent<Renderer>();
        stocking.poof = Child("StockingPoof", stockingGO).AddComponent<ParticleSystem>();
        stocking.myFruitTarget = Child("StockingFruitTarget", stockingGO).transform;
        stocking.sfx_FruitCatch = Line("StockingCatch", 0.5f);
        stocking.sfx_CupHit = Line("StockingCupHit", 0.3f);
        FieldScore(stockingGO, out stocking.fieldScore, out stocking.fieldScoreTrans, out stocking.fieldScoreGO);
        // Of the field-score pop-ups built here, only the stocking's gets an animation,
        // FieldScoreTextMove.
        Anim(stocking.fieldScoreGO, "FieldScoreTextMove");
        mistletoe.stocking = stocking;
    }

    Fruit BuildFruit(Fruit.Type type)
    {
        // For Apple: holder AppleHolder at the drop position (0, 6, 0), child Apple carrying the
        // collider and scripts, sprite AppleSprite and a 0.5-second scream clip AppleScream.
        GameObject holder = Root(type + "Holder");
        holder.transform.position = dropFruitPosition.transform.position;
        holder.AddComponent<MoveToPosition>();
        GameObject go = Child(type.ToString(), holder);
        go.AddComponent<BoxCollider>();
        go.AddComponent<MoveToPosition>();
        // Scorable is added before Fruit and its myFruit member is filled here; its score text
        // hangs off the holder rather than the fruit.
        Scorable scorable = go.AddComponent<Scorable>();
        scorable.scoreTextSprite = Text("BalloonScore", holder);
        scorable.myFruit.VoTalk = new[] { "Voice/BuddyTalk" };
        scorable.myFruit.ballColor = new Color(0.9f, 0.2f, 0.1f);
        Fruit f = go.AddComponent<Fruit>();
        f.myType = type;
        f.mySprite = Sprite(type + "Sprite", go, "FruitIdle");
        f.vo_myScream = Line(type + "Scream", 0.5f);
        f.voWelcomeResponse = new[] { "FruitWelcome", "FruitWelcome" };
        f.myScoreBasedOnLevel = new[] { 10, 20 };
        f.killTime = 3.0f;
        return f;
    }

    void BuildResults()
    {
        GameObject go = Root("Results");
        results = go.AddComponent<Results>();
        results.gameScore = Text("GameScore", go);
        // HighScore is nested under HighScorePanel, one level deeper than the other texts; a
        // search of all child SpriteTexts still finds it.
        results.highScore = Text("HighScore", Child("HighScorePanel", go));
        // There is one kill text for each of seven fruit names, including tomato, pineapple,
        // strawberry and figglecorn, for which the constructor builds no Fruit.
        results.appleKills = Text("AppleKills", go);
        results.bananaKills = Text("BananaKills", go);
        results.tomatoKills = Text("TomatoKills", go);
        results.cantaloupeKills = Text("CantaloupeKills", go);
        results.pineappleKills = Text("PineappleKills", go);
        results.strawberryKills = Text("StrawberryKills", go);
        results.figglecornKills = Text("FigglecornKills", go);
        results.accuracy = Text("Accuracy", go);
        results.overallKills = Text("OverallKills", go);
        results.level = Text("Level", go);
        results.prompt = Text("Prompt", go);
        results.gcButton = Child("GameCenterButton", go);
    }
}
