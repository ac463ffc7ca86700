using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Loads sceneNumber on tap; allowClick lets other code block it.
/// </summary>
public class LoadScene : MonoBehaviour {
	public int sceneNumber;
	public bool onClick;
	public bool allowClick;

	// Use this for initialization
	void Start () {
		onClick = false;
		allowClick=true;
	}
	
	// Update is called once per frame
	void Update () {
		// The load repeats every frame until the scene switches.
		if (onClick && allowClick) {
			SceneManager.LoadScene (sceneNumber);
		}
	}
	void OnMouseDown()
	{
		onClick = true;
	}
}
