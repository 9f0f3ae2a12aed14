/*
 * Exercises engine-level components that need no game services: the camera letterbox resizer, the
 * serving board and the two nuke flash fades. Each test builds its objects, often inactive until
 * their fields are set. It then steps the clock and checks rects, colliders, destroyed objects or
 * fade states.
 */
using UnityEngine;
using Xunit;

public class EngineOnlyTests : SceneTest
{
    [Fact]
    public void LetterboxFollowsTheScreenOnStartAndOnResume()
    {
        // A 1024×768 screen is 4:3. The expected rect matches a 3:2 frame: 1.333 / 1.5 = 0.889 of
        // the height, centred at (1 − 0.889) / 2 = 0.056.
        Screen.SetResolution(1024, 768, false);
        var go = new GameObject("Camera");
        Camera cam = go.AddComponent<Camera>();
        go.AddComponent<CameraScreenViewportResizer>();
        Engine.Frame(0.02f);
        Assert.Equal(1f, cam.rect.width);
        Assert.Equal(0.889f, cam.rect.height, 3);
        Assert.Equal(0.056f, cam.rect.y, 3);

        Screen.SetResolution(1920, 1080, false);
        // The new 1920×1080 size applies on resume, not on pause: 1.5 / 1.778 = 0.844 of the
        // width, offset by 0.078.
        go.SendMessage("OnApplicationPause", true);
        Assert.Equal(0.889f, cam.rect.height, 3);
        go.SendMessage("OnApplicationPause", false);
        Assert.Equal(1f, cam.rect.height);
        Assert.Equal(0.844f, cam.rect.width, 3);
        Assert.Equal(0.078f, cam.rect.x, 3);
    }

    [Fact]
    public void ServingBoardHoldsServesAndDropsItsFruit()
    {
        GameObject board = Inactive("ServingBoard");
        board.transform.position = new Vector3(2, 0, 0);
        var box = board.AddComponent<BoxCollider>();
        var source = board.AddComponent<AudioSource>();
        source.clip = Clip("board", 1);
        var anim = board.AddComponent<Animation>();
        anim.AddClip("monkeyDramaCuttingBoardSlideIn", 1);
        var serving = board.AddComponent<ServingBoard>();
        board.SetActive(true);

        // Init leaves the collider off until a fruit is loaded, parented to the board one unit
        // above it.
        serving.Init();
        Assert.False(box.enabled);

        var fruit = new GameObject("Apple");
        serving.LoadFruit(fruit);
        Assert.Same(board.transform, fruit.transform.parent);
        Assert.True(fruit.transform.position == new Vector3(2, 1, 0));
        Assert.True(box.enabled);

        serving.ServeFruit();
        Assert.True(source.isPlaying);
        Assert.True(anim.IsPlaying("monkeyDramaCuttingBoardSlideIn"));
        // After ServeFruit the collider stays on through 0.2 s and is off by 0.4 s.
        Engine.Run(0.2f);
        Assert.True(box.enabled);
        Engine.Run(0.2f);
        Assert.False(box.enabled);

        serving.GameOver();
        // One frame runs before the fruit is checked, so its destruction at frame end has happened
        // and it tests false.
        Engine.Frame(0.02f);
        Assert.False(fruit);

        var late = new GameObject("Banana");
        serving.LoadFruit(late);
        serving.TimerExpired();
        Engine.Frame(0.02f);
        Assert.False(late);
        Assert.False(box.enabled);
    }

    [Fact]
    public void NukeFlashesFadeInToFullThenOutToInactive()
    {
        GameObject flash = Inactive("Flash");
        var rend = flash.AddComponent<Renderer>();
        var nuke = flash.AddComponent<NukeBlast>();
        nuke.objWithRenderer = flash;
        // NukeBlast starts fading in at once, while the Zen flash's FadeIn is set a second later.
        nuke.myState = NukeBlast.States.FadeIn;
        GameObject zenFlash = Inactive("ZenFlash");
        Material zenMat = zenFlash.AddComponent<Renderer>().material;
        var zen = zenFlash.AddComponent<Mode_Zen_NukeBlast>();
        zen.fadeInTime = 2f;
        zen.fadeOutTime = 1f;
        flash.SetActive(true);
        zenFlash.SetActive(true);

        Engine.Run(1f, 0.1f);
        zen.myState = Mode_Zen_NukeBlast.States.FadeIn;
        // 0.4 s into its 2 s fade-in, the Zen alpha is near 0.2, while NukeBlast has reached
        // near-full border alpha and turned to FadeOut.
        Engine.Run(0.4f, 0.1f);
        Assert.Equal(NukeBlast.States.FadeOut, nuke.myState);
        Assert.InRange(rend.material.GetColor("_BorderColor").a, 0.95f, 1f);
        Assert.InRange(zenMat.color.a, 0.15f, 0.25f);

        // The blast ends Inactive at alpha 0; the Zen flash is still fading out and reaches
        // Inactive at alpha 0 within 0.6 s more.
        Engine.Run(2.4f, 0.1f);
        Assert.Equal(NukeBlast.States.Inactive, nuke.myState);
        Assert.Equal(0f, rend.material.GetColor("_BorderColor").a);
        Assert.Equal(Mode_Zen_NukeBlast.States.FadeOut, zen.myState);
        Assert.InRange(zenMat.color.a, 0.25f, 0.45f);
        Engine.Run(0.6f, 0.1f);
        Assert.Equal(Mode_Zen_NukeBlast.States.Inactive, zen.myState);
        Assert.Equal(0f, zenMat.color.a);
    }
}
