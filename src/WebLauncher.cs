/*
 * Opens the stored URL on click, if one is set.
 */
using UnityEngine;

public class WebLauncher : MonoBehaviour {
	public string URL;
	void OnMouseDown () {
		if (!string.IsNullOrEmpty(URL)) {
			Debug.Log(URL);
			Application.OpenURL(URL);
		}
	}
}
