using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Scripted position animation: the object rests at notScrolling and moves to one of its points
/// (a fractional index lies between two points); AnimFinished is raised when a move ends.
/// </summary>
public class AnimatePosition : MonoBehaviour
{
	public Vector3 notScrolling;
	public Vector3[] points = new Vector3[0];
	
	public Action<EZAnimation> AnimFinished;
	
	/// <summary>
	/// Moves to the point over the given measures, rounded to whole intervals of a measure.
	/// </summary>
	public void MoveToPointByMeasure( float point, float measures, int interval, Action onComplete )
	{
		float seconds = (float)Math.Round( measures * interval ) / interval * TimingManager.SecPerMeasure;
		StopAllCoroutines();
		StartCoroutine( Move( PointAt( point ), seconds, onComplete ) );
	}
	
	/// <summary>
	/// The caller's spawn animation: a move to the point of the spawn index over the given time.
	/// </summary>
	public void EnableAnimation( MonoBehaviour caller, float time, int spawnIndex )
	{
		StopAllCoroutines();
		StartCoroutine( Move( PointAt( spawnIndex ), time, null ) );
	}
	
	private Vector3 PointAt( float point )
	{
		int low = Mathf.FloorToInt( point );
		int high = Math.Min( low + 1, points.Length - 1 );
		return points[low] + ( points[high] - points[low] ) * ( point - low );
	}
	
	private IEnumerator Move( Vector3 target, float seconds, Action onComplete )
	{
		Vector3 start = transform.localPosition;
		for( float t = 0.0f; t < seconds; t += Time.deltaTime )
		{
			transform.localPosition = start + ( target - start ) * ( t / seconds );
			yield return null;
		}
		transform.localPosition = target;
		if( onComplete != null )
			onComplete();
		if( AnimFinished != null )
			AnimFinished( null );
	}
}
