/*
 * Plays a chopped fruit's split. DoChopAnim plays the cutting board's chop sound and this object's
 * animation. ExplodeFruit pushes the front half along its up axis and the back half the opposite
 * way, then starts FruitChopKill.
 */
using UnityEngine;

public partial class FruitChop : MonoBehaviour {
	public Rigidbody fruitFront;
	public Rigidbody fruitBack;
	
	public float topForce;
	public float bottomForce;
	
	public float killTime;
	
	private Transform myTransform;
	
	public void Awake() {
		myTransform = transform;
	}
	
	public void DoChopAnim() {
		// FindObjectOfType needs an active CuttingBoard in the scene; otherwise the cast yields
		// null and reading the clip fails.
		AudioManager.s_Instance.Play(((CuttingBoard)FindObjectOfType(typeof(CuttingBoard))).sfx_KnifeChop);
		GetComponent<Animation>().Play();
	}
	
	public void ExplodeFruit() {	
		fruitFront.AddForce(fruitFront.transform.up * topForce);
		fruitBack.AddForce(-fruitBack.transform.up * bottomForce);
		StartCoroutine(FruitChopKill());
	}
}
