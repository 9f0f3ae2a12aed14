/*
 * Keeps the attached camera's viewport at the _origScreenWidth by _origScreenHeight aspect ratio,
 * centred with bars on two sides. Start fits it once, and OnApplicationPause repeats the same math
 * on resume, so a window size that changed while paused is picked up.
 */
using UnityEngine;

public class CameraScreenViewportResizer : MonoBehaviour {
	public float _origScreenWidth = 480.0f;
	public float _origScreenHeight = 320.0f;
	
	private Camera _camera = null;
	
	void Start() {
		_camera = GetComponent<Camera>();
		if( _camera ) {
			float targetAspect = _origScreenWidth / _origScreenHeight;
			float windowAspect = (float)Screen.width / (float)Screen.height;
			// Below 1 the window is relatively taller than the target: 1024x768 against 480x320
			// gives 1.333 / 1.5 = 0.889, so the viewport is full width, 0.889 high, at y 0.056.
			float scaleHeight = windowAspect / targetAspect;
			Rect rect = _camera.rect;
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
			_camera.rect = rect;
		}
	}
	
	void OnApplicationPause(bool paused) {
		if( !paused ) {
			if( _camera ) {
				float targetAspect = _origScreenWidth / _origScreenHeight;
				float windowAspect = (float)Screen.width / (float)Screen.height;
				float scaleHeight = windowAspect / targetAspect;
				Rect rect = _camera.rect;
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
				_camera.rect = rect;
			}
		}
	}
}
