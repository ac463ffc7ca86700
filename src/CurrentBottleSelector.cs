/*
 * Shows the sprite for the bottle chosen in the static CurrentBottle, which the selector scripts
 * change; the check runs every frame, so a change shows on the next frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CurrentBottleSelector : MonoBehaviour {
	public static int CurrentBottle;
	/// <summary>
	/// Left at the int default 0, so it matches CurrentBottle's starting value and water shows
	/// first.
	/// </summary>
	public static int WaterBottle;
	public static int MonsterCan = 1;
	public static int ColaBottle = 2;
	public static int BeerCan = 3;
	SpriteRenderer spriteRenderer;
	public Sprite spriteWater;
	public Sprite spriteMonster;
	public Sprite spriteCola;
	public Sprite spriteBeer;
	// Use this for initialization

	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		// A value outside 0 to 3 matches no branch and keeps the last sprite.
		if (CurrentBottle == WaterBottle) {
			spriteRenderer.sprite = spriteWater;
		} else if (CurrentBottle == MonsterCan) {
			spriteRenderer.sprite = spriteMonster;
		} else if (CurrentBottle == ColaBottle) {
			spriteRenderer.sprite = spriteCola;
		} else if (CurrentBottle == BeerCan) {
			spriteRenderer.sprite = spriteBeer;
		}
		
		
	}
}
