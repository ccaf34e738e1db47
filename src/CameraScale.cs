/*
 * Fits the camera viewport to a 9:16 (0.5625) aspect in Awake, centring it so the spare screen
 * space becomes bars on the sides or the top and bottom.
 */
using UnityEngine;

public class CameraScale : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		float referenceAspect = 0.5625f;
		float currentAspect = (float)Screen.width / Screen.height;
		float widthToHeightRatio = currentAspect / referenceAspect;
		Camera camera = GetComponent<Camera>();
		// A 1080x2400 screen gives 0.45/0.5625 = 0.8, so the height is 0.8 and y is 0.1.
		if(widthToHeightRatio < 1){
			Rect rect = camera.rect;
			rect.width = 1;
			rect.height = widthToHeightRatio;
			rect.x = 0;
			rect.y = (1-widthToHeightRatio)/2;
			camera.rect = rect;
		}else{
			float heightToWidthRatio = 1 / widthToHeightRatio;
			Rect rect = camera.rect;
			rect.width = heightToWidthRatio;
			rect.height = 1;
			rect.x = (1-heightToWidthRatio)/2;
			rect.y = 0;
			camera.rect = rect;
		}
	}
}
