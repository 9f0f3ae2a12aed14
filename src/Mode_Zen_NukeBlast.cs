/*
 * Fades a white flash on this object's material. While myState is Inactive, Update keeps
 * myStartTime at the current time, so setting FadeIn from outside starts a fade to alphaTarget
 * over fadeInTime. FadeOut then ramps alpha back to 0 over fadeOutTime and returns to Inactive.
 */
using UnityEngine;

public class Mode_Zen_NukeBlast : MonoBehaviour
{
    public enum States
    {
        Inactive,
        FadeIn,
        FadeOut
    }

    public States myState;
    public GameObject objWithRenderer;
    Material NukeMat;
    float alphaTarget = 1.0f;
    public float alphaBuffer;
    public float fadeInTime;
    public float fadeOutTime;
    float myStartTime;
    float myFinishTime;

	// Use this for initialization
	void Start () 
    {
        NukeMat = renderer.material;
	}
	
    void FadeIn()
    {
        // The switch happens on the frame after alpha reaches the target. Lerp clamps its factor,
        // so with fadeInTime 0.5 alpha is 0.5 at 0.25 s.
        if (NukeMat.color.a >= alphaTarget)
        {
            myState = States.FadeOut;
            myFinishTime = Time.time;
        }
            
        // The fade takes fadeInTime seconds from the last frame the flash was inactive.
        NukeMat.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, alphaTarget), (Time.time - myStartTime) / fadeInTime);
    }

    void FadeOut()
    {
        if (NukeMat.color.a <= 0)
        {
            myState = States.Inactive;
            NukeMat.color = new Color(1, 1, 1, 0);
        }

        NukeMat.color = Color.Lerp(new Color(1, 1, 1, alphaTarget), new Color(1, 1, 1, 0), (Time.time - myFinishTime) / fadeOutTime);
    }

    void Paused()
    {
    }

    void Transition()
    {
    }

    void Resumed()
    {
    }

	void Update () 
    {
        if (myState == States.FadeIn)  
        {
            FadeIn();
        }
        else if (myState == States.FadeOut)  
        {
            FadeOut();
        }
        else
        {
            myStartTime = Time.time;
        }
	}
}
