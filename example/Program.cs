using UnityEngine;

// The host's part: a camera letterboxed by the game's own component, run for one frame.
public static class Program
{
    public static void Main(string[] args)
    {
        var camera = new GameObject("Camera");
        Camera cam = camera.AddComponent<Camera>();
        camera.AddComponent<CameraScreenViewportResizer>();
        Engine.Frame(1.0f / 30.0f);
        System.Console.WriteLine("Camera rect: x " + cam.rect.x + ", y " + cam.rect.y + ", " + cam.rect.width + " x " + cam.rect.height);
    }
}
