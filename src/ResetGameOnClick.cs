using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reloads the active scene on tap, keeping static state.
/// </summary>
public class ResetGameOnClick : MonoBehaviour {
	public bool onClick;
	// Use this for initialization
	void Start () {
		onClick = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (onClick) {
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
		}
	}
	void OnMouseDown()
	{
		onClick = true;
	}
}
