using UnityEngine;

/// <summary>
/// Base of the touchable objects; inputEnabled switches touch input for the whole game.
/// </summary>
public class TouchableObject : MonoBehaviour
{
	public static bool inputEnabled = true;
}
