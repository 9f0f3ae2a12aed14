// Stand-in for EZGUI, the sprite and UI plug-in: PackedSprite plays frame animations (their frames and
// framerate come from the scene), SpriteText holds its text; the UI controls and EZAnimation are types
// only. Written from the game's calls.
using UnityEngine;

public class UVAnimation
{
    public string name;
    public int frameCount = 1;
    public float framerate = 15;
    public bool loop;
}

public class PackedSprite : MonoBehaviour
{
    public UVAnimation[] animations = new UVAnimation[0];
    public int rand;

    int current, frame;
    float timer;

    public string spriteName { get; set; }
    public Color color { get; set; } = new Color(1, 1, 1, 1);
    public bool isPlaying { get; set; }

    public UVAnimation CurrentAnimation { get { return current < animations.Length ? animations[current] : null; } }
    public int CurrentAnimationFrame { get { return frame; } }
    public int CurrentFrame { set { frame = value; } }

    public void SetFrame(int index) { frame = index; }

    public void SetAnimation(int index)
    {
        current = index;
        frame = 0;
        timer = 0;
    }

    public void PlayAnim()
    {
        frame = 0;
        timer = 0;
        isPlaying = true;
    }

    public void PlayAnim(string name)
    {
        for (int i = 0; i < animations.Length; i++)
            if (animations[i].name == name) SetAnimation(i);
        PlayAnim();
    }

    void Update()
    {
        UVAnimation anim = CurrentAnimation;
        if (!isPlaying || anim == null || anim.framerate <= 0) return;
        timer += Time.deltaTime;
        while (timer >= 1 / anim.framerate && isPlaying)
        {
            timer -= 1 / anim.framerate;
            // In this stub only the frame index advances. EZGUI's PackedSprite also updates the
            // sprite's UVs to show the frame.
            frame++;
            if (frame < anim.frameCount) continue;
            if (anim.loop) frame = 0;
            else { frame = anim.frameCount - 1; isPlaying = false; }
        }
    }
}

public class SpriteText : MonoBehaviour
{
    public enum Alignment_Type { Left, Center, Right }

    /// <summary>
    /// In this stub, Text only stores the string. EZGUI's SpriteText also rebuilds its mesh to draw
    /// it.
    /// </summary>
    public string Text { get; set; }
    public bool autoSize { get; set; }
    public string FormatString { get; set; }
    public Alignment_Type alignment { get; set; }
}

public class EZAnimation
{
}

public class UIButton : MonoBehaviour
{
}

public class UIPanelManager : MonoBehaviour
{
}

public class UIProgressBar : MonoBehaviour
{
}
