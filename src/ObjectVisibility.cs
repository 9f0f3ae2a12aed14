using UnityEngine;
using System.Collections;

/// <summary>
/// Toggles an object's look for a while: its renderers go to a colour (fading, or at once) and come
/// back to their own colours when the time is up.
/// </summary>
public class ObjectVisibility : MonoBehaviour
{
	public void ToggleForSeconds( float seconds, bool fade, float fadeTime, Color toggledColor, bool includeChildren )
	{
		StopAllCoroutines();
		StartCoroutine( Toggle( seconds, fade ? fadeTime : 0.0f, toggledColor, includeChildren ) );
	}
	
	private IEnumerator Toggle( float seconds, float fadeTime, Color toggledColor, bool includeChildren )
	{
		Renderer[] renderers = includeChildren ? GetComponentsInChildren<Renderer>() : new Renderer[] { GetComponent<Renderer>() };
		renderers = System.Array.FindAll( renderers, r => r != null );
		Color[] ownColors = System.Array.ConvertAll( renderers, r => r.material.color );
		for( float t = 0.0f; t < fadeTime; t += Time.deltaTime )
		{
			for( int i = 0; i < renderers.Length; i++ )
				renderers[i].material.color = Color.Lerp( ownColors[i], toggledColor, t / fadeTime );
			yield return null;
		}
		foreach( Renderer r in renderers )
			r.material.color = toggledColor;
		yield return new WaitForSeconds( seconds );
		for( float t = 0.0f; t < fadeTime; t += Time.deltaTime )
		{
			for( int i = 0; i < renderers.Length; i++ )
				renderers[i].material.color = Color.Lerp( toggledColor, ownColors[i], t / fadeTime );
			yield return null;
		}
		for( int i = 0; i < renderers.Length; i++ )
			renderers[i].material.color = ownColors[i];
	}
}
