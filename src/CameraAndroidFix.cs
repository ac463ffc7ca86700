using UnityEngine;

public class CameraAndroidFix : MonoBehaviour {
	public Canvas canvas;
	void Start() {
	// set the desired aspect ratio (the values in this example are
	// hard-coded for 16:9, but you could make them into public
	// variables instead so you can set them at design time)
	float targetaspect = 9.0f / 16.0f;

	// determine the game window's current aspect ratio
	float windowaspect = (float)Screen.width / (float)Screen.height;

	// current viewport height should be scaled by this amount
	float scaleheight = windowaspect / targetaspect;

	// obtain camera component so we can modify its viewport
	Camera camera = GetComponent<Camera>();

	// if scaled height is less than current height, add letterbox
	if (scaleheight < 1.0f)
	{  
		Rect rect = camera.rect;

		rect.width = 1.0f;
		rect.height = scaleheight;
		rect.x = 0;
		// Centres the letterbox vertically; at 3:4 screen, scaleheight 0.75/0.5625 is above 1, so
		// it pillarboxes instead.
		rect.y = (1.0f - scaleheight) / 2.0f;
		
		camera.rect = rect;
	}
	else // add pillarbox
	{
		// Pillarbox width example: 9:18 screen gives scaleheight 0.889, which letterboxes; 3:4
		// gives scalewidth 0.75.
		float scalewidth = 1.0f / scaleheight;

		Rect rect = camera.rect;

		rect.width = scalewidth;
		rect.height = 1.0f;
		rect.x = (1.0f - scalewidth) / 2.0f;
		rect.y = 0;

		camera.rect = rect;
	}
}

void Update() {
 
}}
