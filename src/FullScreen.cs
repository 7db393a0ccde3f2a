using UnityEngine;

/// <summary>
/// Keeps the camera's view off the bottom strip that the banner covers while EnableBanner is set.
/// </summary>
public class FullScreen : MonoBehaviour {

	public bool EnableBanner = true;
	// Part of the screen's height that the banner covers.
	public float bannerHeight = 0.1f;

	void Update () {
		Camera cam = GetComponent<Camera>();
		if(EnableBanner)
			cam.rect = new Rect(0f, bannerHeight, 1f, 1f - bannerHeight);
		else
			cam.rect = new Rect(0f, 0f, 1f, 1f);
	}
}
