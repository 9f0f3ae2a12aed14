/*
 * Controls the scene camera. On Start it fits the viewport to a 960 by 640 aspect ratio with
 * centred bars. It starts or stops a shake through the iTweenEvent and iTween on the same object.
 */
using UnityEngine;

public class Cameras : MonoBehaviour {
	private float defaultScreenWidth = 960.0f;
	private float defaultScreenHeight = 640.0f;
	
	private Camera myCamera; 
	
	void Awake() {
		myCamera = GetComponent<Camera>();
	}
	
	// Use this for initialization
	void Start () {
		ResizeCameraAspectRatio();
	}
	
	public void Shake(int theSource) {
		GetComponent<iTweenEvent>().Play();
	}
	
	public void ShakeComplete() {
	}
	
	public void CancelShake() {
		GetComponent<iTweenEvent>().Reset();
		iTween.Stop(gameObject);
	}
	
	private void ResizeCameraAspectRatio() {
		if( myCamera ) {
			float targetAspect = defaultScreenWidth / defaultScreenHeight;
			float windowAspect = (float)Screen.width / (float)Screen.height;
			float scaleHeight = windowAspect / targetAspect;
			Rect rect = myCamera.rect;
			// With 1136x640 the ratio is 1.775 / 1.5 = 1.18, so the else branch gives width 0.845
			// and x 0.077.
			if( scaleHeight < 1.0f ) {
				rect.width = 1.0f;
				rect.height = scaleHeight;
				rect.x = 0.0f;
				rect.y = (1.0f - scaleHeight) / 2.0f;
			} else {
				float scaleWidth = 1.0f / scaleHeight;
				rect.width = scaleWidth;
				rect.height = 1.0f;
				rect.x = (1.0f - scaleWidth) / 2.0f;
				rect.y = 0.0f;
			}
			myCamera.rect = rect;
		}
	}
}
