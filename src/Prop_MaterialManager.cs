using UnityEngine;

/// <summary>
/// Base component of the props' material managers; derived managers may replace its Awake.
/// </summary>
public class Prop_MaterialManager : MonoBehaviour
{
	protected virtual void Awake()
	{
	}
}
