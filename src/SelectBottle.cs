/*
 * Steps the shared bottle choice forward on click, cycling 0, 1, 2, 3 and back to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectBottle : MonoBehaviour {
	public int direction;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		// The cases use the raw numbers the selector's constants hold; any other value matches no
		// case and stays unchanged.
		switch(CurrentBottleSelector.CurrentBottle) {
			case 0:
				CurrentBottleSelector.CurrentBottle = CurrentBottleSelector.MonsterCan;
			break;
			case 1:
				CurrentBottleSelector.CurrentBottle = CurrentBottleSelector.ColaBottle;
				break;
			case 2:
				CurrentBottleSelector.CurrentBottle = CurrentBottleSelector.BeerCan;
				break;
			case 3:
				CurrentBottleSelector.CurrentBottle = CurrentBottleSelector.WaterBottle;
				break;			
			}
		
		
	}
}
