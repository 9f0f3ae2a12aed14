/*
 * Fades a material's _BorderColor alpha up and then back down, driven by a three-state machine
 * checked each frame. Setting myState to FadeIn from outside starts the cycle. FadeIn eases alpha
 * toward 1 until it is within alphaBuffer of the target, then restarts the clock and switches to
 * FadeOut, which eases to 0 and returns to Inactive with alpha forced to exactly 0.
 */
using UnityEngine;

public class NukeBlast : MonoBehaviour {
    public enum States {Inactive, FadeIn, FadeOut}
    public States myState;
    public GameObject objWithRenderer;
    
    private Material NukeMat;
    private float alphaTarget = 1.0f;
    public float alphaBuffer = 0.05f;
    public float fadeInTime = 2.5f;
    public float fadeOutTime = 5f;
    private float myStartTime = 0.0f;
    private float myFinishTime = 0.0f;

	// Use this for initialization
	void Start () {
        // renderer.material gives this object its own material instance, so the fade does not
        // touch other objects sharing the asset.
        NukeMat = objWithRenderer.renderer.material;
	}
	
    private void FadeIn()
    {
        float currAlpha = NukeMat.GetColor("_BorderColor").a;
        // With the default alphaBuffer the fade-in ends once alpha passes 1 - 0.05 = 0.95 rather
        // than needing exactly 1.
        if( currAlpha < alphaTarget - alphaBuffer )
        {
            myFinishTime = Time.time;
            // t goes from 0 to 1 over fadeInTime seconds since myStartTime, which is only reset on
            // state changes in this class; SmoothStep clamps t, so past 2.5 s alpha jumps to the
            // target.
            float t = (myFinishTime - myStartTime) / fadeInTime;
            Color tColor = NukeMat.GetColor("_BorderColor");
            // Easing from the current alpha each frame compounds: alpha 0.2 at t = 0.5 becomes 0.2
            // + 0.8 × 0.5 = 0.6.
            currAlpha = Mathf.SmoothStep( currAlpha, 1.0f, t );
            tColor.a = currAlpha;
            NukeMat.SetColor("_BorderColor", tColor);
        }
        else
        {
            // Restarting the clock makes the fade-out measure from this moment.
            myStartTime = Time.time;
            myState = States.FadeOut;
        }
    }

    private void FadeOut()
    {
        float currAlpha = NukeMat.GetColor("_BorderColor").a;
        // The fade-out stops once alpha is at or below 0.01, and the else branch then sets it to
        // exactly 0.
        if ( currAlpha > 0.01f )
        {
            myFinishTime = Time.time;
            float t = (myFinishTime - myStartTime) / fadeOutTime;
            Color tColor = NukeMat.GetColor("_BorderColor");
            currAlpha = Mathf.SmoothStep( currAlpha, 0.0f, t );
            tColor.a = currAlpha;
            NukeMat.SetColor("_BorderColor", tColor);
        }
        else
        {
            myStartTime = Time.time;
            myFinishTime = 0;
            myState = States.Inactive;
            Color tColor = NukeMat.GetColor("_BorderColor");
            tColor.a = 0f;
            NukeMat.SetColor("_BorderColor", tColor);
        }        
    }
    
    private void Paused()
    {
        
    }

    private void Transition()
    {
        
    }
    
    private void Resumed()
    {
        
    }
	
	// Update is called once per frame
	void Update()
    {
        // Inactive calls an empty method, so nothing changes until myState is set elsewhere.
        switch( myState )
        {
            case States.Inactive:
                Paused();
                break;
            case States.FadeIn:
                FadeIn();
                break;
            case States.FadeOut:
                FadeOut();
                break;
        }
	}
}
