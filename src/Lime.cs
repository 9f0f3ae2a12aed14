/*
 * Moves a lime back and forth along its parent's local x axis on one of two rows. Init puts the
 * parent on a random row and sets the speed to 1. Update calls MoveLime, which slows the lime by 2
 * per second until it stops. Each trigger contact plays a bounce sound, reverses direction and
 * restarts on a fresh row.
 */
using UnityEngine;

public class Lime : MonoBehaviour {
	public Transform myParentTrans;
	
	public float middleRowZPos;
	public float backRowZPos;
	
	private bool moveActive = false;
	private float currSpeed = 0.0f;
	private int myDir = -1;
	
	public GameObject micro;
	
	private AudioClip sfx_LimeHit;
	
	private void Awake()
	{
		sfx_LimeHit = Resources.Load("Audio/Lime_Bounce_IvyHedge", typeof(AudioClip)) as AudioClip;
	}
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(moveActive == true)
		{
			MoveLime();
		}
	}
	
	private void OnTriggerEnter(Collider other) 
	{
		Debug.Log("Collided with this = " + other.gameObject.name);
		AudioManager.s_Instance.Play( sfx_LimeHit, transform.position );
		moveActive = false;
		myDir *= -1;
		Init();
	}
	
	private void Init()
	{
		PlaceLime();
		moveActive = true;
		currSpeed = 1.0f;
	}
	
	private void PlaceLime()
	{
		// The int overload excludes 2, so the pick is 0 or 1, meaning the middle or the back row.
		int rand = UnityEngine.Random.Range(0, 2);
		switch(rand)
		{
			case 0:
				PlaceOnMiddleRow();
				break;
			case 1:
				PlaceOnBackRow();
				break;
		}
	}
	
	private void PlaceOnMiddleRow()
	{
		Vector3 currPos = myParentTrans.localPosition;
		currPos.z = middleRowZPos;
		myParentTrans.localPosition = currPos;
	}
	
	private void PlaceOnBackRow()
	{
		Vector3 currPos = myParentTrans.localPosition;
		currPos.z = backRowZPos;
		myParentTrans.localPosition = currPos;
	}
	
	private void MoveLime()
	{
		if( currSpeed > 0.0f )
		{
			myParentTrans.Translate(new Vector3(currSpeed * myDir, 0.0f, 0.0f) * Time.deltaTime);
			// Starting from speed 1, the lime stops after 0.5 s, having moved 0.25 units.
			currSpeed -= 2.0f * Time.deltaTime;
		}
		else
		{
			ResetLime();
		}
	}
	
	public void ResetLime()
	{
		moveActive = false;
	}
}
