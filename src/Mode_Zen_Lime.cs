using System;
using UnityEngine;

public class Mode_Zen_Lime : MonoBehaviour 
{
    public Transform myParentTrans;
    public float middleRowZPos;
    public float backRowZPos;

    //moving
    bool moveActive;
    float currSpeed;
    int myDir;

    public GameObject micro;

    AudioClip sfx_LimeHit;

    //Lime Randomizer
    private int limesInQueue;
    private bool isQueueWorking;

    // Use this for initialization
    void Awake()
    {}

    void Start () 
    {
        Mode_Zen_LimeRandomizer.s_Instance.SubscribeSpawnNextLime(EnqueueLime);
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (!Game.Pause && moveActive)
            MoveLime();
	}
    
    void OnTriggerEnter(Collider other)
    {
        // Any trigger stops the lime; Wall0 sends direction 1 and everything else sends 0.
        moveActive = false;

        if (other.tag == "Tootsie")
            Mode_Zen.s_Instance.TootsieSplatter(other.transform.position);

        if (other.tag == "Wall0")
            myDir = 1;
        else
            myDir = 0;

        other.SendMessage("LimeHit", myDir);
    }

    void Init()
    {
        utSimpleAudioManager.instance.PlayOneShot(sfx_LimeHit, gameObject, SoundVenue.Zen);
        myDir = UnityEngine.Random.Range(0, 2);
    }

    private void PlaceLime()
    {
        // Scales are divided by 0.7, which appears to undo a 0.7 parent scale; for example 1.6 /
        // 0.7 ≈ 2.29.
        transform.localScale = new Vector3(1.6f / 0.7f, 3.0f / 0.7f, 1);
        moveActive = true;
        currSpeed = 1.0f;

        transform.parent = myParentTrans;

        // An even queue count goes to the middle row and an odd one to the back row.
        if (limesInQueue % 2 == 0)
            PlaceOnMiddleRow();
        else
            PlaceOnBackRow();
    }

    private void PlaceOnMiddleRow()
    {
        // this is the placing on the second row of limes,
        // we obviously don't want the limes to be on top of each other, 
        Transform[] siblingLimes = myParentTrans.GetComponentsInChildren<Transform>(false);

        // Default to placing at 0, 
        float lastXPos = 0f;
        foreach (Transform siblingLime in siblingLimes)
        {
            if (siblingLime.gameObject != gameObject)
            {
                // be careful, the first iteration in this loop is the parent itself ..why, aint got a clue.. 
                lastXPos = Math.Max(lastXPos, siblingLime.localPosition.x);
            }
        }

        // Add lime width, and start to right of last lime.
        transform.localPosition = new Vector3(lastXPos + 35, middleRowZPos, 400);
    }

    private void PlaceOnBackRow()
    {
        transform.localPosition = new Vector3(-179.1874f, backRowZPos, 400);
    }

    private void MoveLime()
    {
        if (gameObject.transform.localPosition.x < 2100.0f && currSpeed > 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x + currSpeed, transform.localPosition.y, transform.localPosition.z);

            // Deceleration grows as speed grows; at speed 0 it is 0.1 / (420 * 0.285 + 35) ≈
            // 0.00065 per frame.
            currSpeed = currSpeed - 0.1f / ((420.0f - currSpeed) * 0.285f + 35.0f);
        }
        else if (currSpeed <= 0.0f)
        {
            GamepadManager.VibrateRumble("LimeSlow");
            moveActive = false;
        }

        // This uses world x, while the 2100 limit above uses local x.
        if (gameObject.transform.position.x >= 22.16436f)
            ResetLime();
    }

    private void ResetLime()
    {
        Init();
        transform.parent = myParentTrans;
        transform.localPosition = new Vector3(-135, 0, 300);
        transform.localScale = new Vector3(0.4f / 0.7f, 0.4f / 0.7f, 0.4f / 0.7f);
    }

    // Add/subtract 1 lime at a time, if there is no active lime queue running.
    public void EnqueueLime(int limesToAdd)
    {
        // While a placement is pending, further requests are dropped, not added to the queue.
        if (isQueueWorking)
            return;

        limesInQueue += limesToAdd;
        if (limesInQueue > 0)
        {
            isQueueWorking = true;
            // The int overload gives 1 to 6, so the delay is 0.1 to 0.6 s.
            float enqueueTimer = UnityEngine.Random.Range(1, 7);
            enqueueTimer /= 10.0f;
            utUtils.AddUniqueTimer(Mode_Zen.s_Instance.utUltimateTimer, "QueueLime",
                enqueueTimer, false,
                () => { PlaceLime(); isQueueWorking = false; });
        }
    }

    // No queue usage, only really for tutorial.
    public void DequeueLime(int limesToRemove)
    {
        limesInQueue -= limesToRemove;
    }

}
