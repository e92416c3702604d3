/*
 * Polls the device orientation from a coroutine started in Start and raises the static
 * OnOrientationChange event when the orientation differs from the last one seen. Each poll can
 * also force the window out of fullscreen. The orientation and the loop flag are static, so all
 * instances share them.
 */
using UnityEngine;
using System.Collections;
using System;

public class ISScreenOrientationDetector : MonoBehaviour
{
	protected static DeviceOrientation __orientation;
	public static event Action<DeviceOrientation> OnOrientationChange;
	protected static bool __isAlive = true;

	public bool m_preventFullscreen = true;
	public static float CheckDelay = 0.5f;

	void Start() {
		__isAlive = true;
		__orientation = ISUnityUtils.GetOrientation();
		StartCoroutine(CheckForChange());
	}

	IEnumerator CheckForChange() {
		__orientation = ISUnityUtils.GetOrientation();
		while (__isAlive) {
			// Check orientation change
			DeviceOrientation orientation = ISUnityUtils.GetOrientation();
			if (orientation != __orientation) {
				__orientation = orientation;
				if (OnOrientationChange != null) {
					OnOrientationChange(__orientation);
				}
			}

			// Check to prevent fullscreen
			if (m_preventFullscreen && Screen.fullScreen) {
				Screen.fullScreen = false;
				Screen.fullScreenMode = FullScreenMode.Windowed;
			}

			// CheckDelay is read on each pass, so changing it affects the next wait.
			yield return new WaitForSeconds(CheckDelay);
		}
	}

	void OnDestroy() {
		// Clearing the shared flag ends the loop of every instance on its next pass.
		__isAlive = false;
	}
}
