using UnityEngine;
using System.Collections;

public partial class Kitchen : MonoBehaviour {
	/// <summary>
	/// Once the buddy's line has ended, the buddy hides and the cabinet closes.
	/// </summary>
	private IEnumerator WaitForBuddyClose() {
		while( AudioManager.s_Instance.GetAudioSource().isPlaying )
			yield return null;
		myBuddy.SetActiveRecursively( false );
		CloseCabinetStart();
	}
}
