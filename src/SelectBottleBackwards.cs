/*
 * Steps the shared bottle choice backward on click, the reverse of SelectBottle: 0 goes to 3, 3 to
 * 2, 2 to 1 and 1 to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectBottleBackwards : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		// A value outside 0 to 3 matches no case and is left as it is.
		switch(CurrentBottleSelector.CurrentBottle) {
			case 0:
				CurrentBottleSelector.CurrentBottle = CurrentBottleSelector.BeerCan;
			break;
			case 1:
				CurrentBottleSelector.CurrentBottle = CurrentBottleSelector.WaterBottle;
			break;
			case 2:
				CurrentBottleSelector.CurrentBottle = CurrentBottleSelector.MonsterCan;
			break;
			case 3:
				CurrentBottleSelector.CurrentBottle = CurrentBottleSelector.ColaBottle;
			break;			
			}
		
		
	}
}
