/*
 * Scales the parent of any collider entering this trigger to 0.15 over 0.6 seconds; balloon
 * colliders are also moved by measure first.
 */
using UnityEngine;

public class KillzoneBalloonTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
		if(other.name == "BalloonColliderPrefab")
		{

		    other.transform.parent.GetComponent<AnimatePosition>().MoveToPointByMeasure ( 2.0f, 0.6f, TimingManager.SPECIAL_INTERVAL_QUARTER, null );
		}
        iTween.ScaleTo(other.transform.parent.gameObject, new Vector3(0.15f,0.15f,0.15f), 0.60f );
    }
}
