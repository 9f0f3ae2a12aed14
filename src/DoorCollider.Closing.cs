using UnityEngine;
using System.Collections;

public partial class DoorCollider : MonoBehaviour {
	/// <summary>
	/// After the delay, the first close while active counts as a door hit and closes the cabinet;
	/// the door is armed again once the other closes of that hit have passed.
	/// </summary>
	IEnumerator ClosingDelay( float delay ) {
		yield return new WaitForSeconds( delay );
		if( !isActive )
			yield break;
		isActive = false;
		Kitchen.s_Instance.DoorHit();
		Kitchen.s_Instance.CloseCabinetStart();
		yield return new WaitForSeconds( 1.0f );
		isActive = true;
	}
}
