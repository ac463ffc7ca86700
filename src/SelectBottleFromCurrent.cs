using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectBottleFromCurrent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		// Each drink has its own game scene build index; the order is not sequential.
		switch(CurrentBottleSelector.CurrentBottle) {
			case 0:
				SceneManager.LoadScene (3);
			break;
			case 1:
				SceneManager.LoadScene (6);
			break;
			case 2:
				SceneManager.LoadScene (5);
			break;
			case 3:
				SceneManager.LoadScene (4);
			break;			
			}
		
		
	}
}
