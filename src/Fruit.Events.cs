using UnityEngine;
using System;
using System.Collections;

public partial class Fruit : MonoBehaviour {
	public static Action HolidayScore;
	public static Action OnBalloonScore;
	
	/// <summary>
	/// The balloon drops after a second: its score shows and the fruit goes back to be dropped again.
	/// </summary>
	private IEnumerator BalloonDropDelay(int theScore) {
		yield return new WaitForSeconds(1.0f);
		BalloonScore(theScore);
		ResetFruit();
	}
	
	/// <summary>
	/// The stocking is done with the fruit: it leaves the stocking, at its own scale again, and is reset.
	/// </summary>
	public void StocktingCatchComplete() {
		transform.parent = myParent;
		transform.localScale = myParent.localScale;
		ResetFruit();
	}
}
