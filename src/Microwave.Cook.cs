using UnityEngine;
using System.Collections;

public partial class Microwave : MonoBehaviour {
	/// <summary>
	/// After the delay the fruit cooks: the cooking sound and the blast, the nuke scored through the
	/// fruit, and the orange talks.
	/// </summary>
	private IEnumerator MicroWaveStart( float theDelay ) {
		yield return new WaitForSeconds( theDelay );
		AudioManager.s_Instance.Play( sfx_MicroCooking );
		blast.SetActiveRecursively( true );
		if( gameManager.currFruit != null )
			gameManager.currFruit.GetComponent<Fruit>().BoardDone();
		if( NukoMicro.mouthMove != null )
			NukoMicro.mouthMove();
	}
}
