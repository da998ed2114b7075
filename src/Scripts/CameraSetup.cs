using UnityEngine;

// Purpose: This script will adjust the camera view based on our referenceResolution. (the resolution we used when making the game)
//			It will always keep our resolution the same on other devices. Please attach this to the main camera.

// Usage:	Edit the referenceResolution to the size you want, 
//			then attach this to the main camera "and set your camera as orthogonal with Size 1"
//			IMPORTANT: To make this script work properly, make sure all the sprites has the same pixels per unit. In my case, it is 100. 
//					   If you edit the sprite pixels per unit. You need to update the pixelsPerUnit value at the bottom.

// Note:	It automatically adjust when you change the game resolution in unity editor. But if you build this project onto the device.
//			It will use the native resolution of the device.
//			If you modified the camera position, please modify the code and recalculate it.

public class CameraSetup : MonoBehaviour
{
	void Start ()
	{
		// Keeps the screen awake, since play can go on without touches reaching the OS timeout.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		float referenceWidth = 1920f;
		float referenceHeight = 1080f;
		
		int pixelsPerUnit = 100;
		
		// 1920 / 1080 ≈ 1.778, a 16:9 ratio.
		float referenceRatio = referenceWidth / referenceHeight;
		
		// Note that if the screen orientation is portrait, the screen width becomes the height below in landscape view.
		float currentRatio = (float)Screen.width / (float)Screen.height;
		
		// On screens at least as wide as 16:9, height sets the view: 1080 / 2 / 100 = 5.4 units of
		// half-height.
		if (currentRatio >= referenceRatio) {
			Camera.main.orthographicSize = referenceHeight / 2 / pixelsPerUnit;
		} else {
			// Narrower screens enlarge the view so the full width fits. At 4:3, 1.778 / 1.333 ≈
			// 1.33, so the size is about 7.2.
			float differenceInSize = referenceRatio / currentRatio;
			Camera.main.orthographicSize = referenceHeight / 2 / pixelsPerUnit * differenceInSize;
		}
	}
}
