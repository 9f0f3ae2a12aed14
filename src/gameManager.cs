using UnityEngine;

/// <summary>
/// Classic mode's game manager; currFruit is the fruit in play, or null.
/// </summary>
public class gameManager : MonoBehaviour {
	public static GameObject currFruit;
}
