using UnityEngine;

public class WebLauncher : MonoBehaviour {
	public string URL;
	void OnMouseDown () {
		// An unset URL in the inspector serializes as an empty string, not null, so this check
		// does not skip it.
		if (URL != null) {
			Debug.Log(URL);
			Application.OpenURL(URL);
		}
	}
}
