/*
 * Runs one bottle throw. Pressing and dragging measures a vertical distance, and release, or a
 * drag-time limit, turns it into upward force and spin on the next physics step. Landing on the
 * Floor at rest and upright scores a point; landing at rest any other way zeroes the score. Either
 * way the throw is counted and the level reloads, or at set counts another scene opens or an
 * interstitial shows. Score, best score and throw count are static, so they survive the reload;
 * the best score is also kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ThrowBottleScript : MonoBehaviour {
	
	public SpriteRenderer mSpriteRendered;
	public bool clickedOn;
	Transform mOriginalPos;
	public float thrust;
	public float thrustRot1;
	public float thrustRot2;
	public Rigidbody2D rb;
	private bool endedDragging;
	public float initialDist;
	public float deltaDist;
	public float maxDist;
	private bool isDragging;
	public float distMultiplier;
	public bool allowWin;
	public bool isHitting;
	public float checker;
	public bool win;
	public bool notMoving;
	private Vector3 curPos;
	private Vector3 lastPos;

	public float cumulativeDraggingTime;
	public float maxCumulativeDraggingTime;
	private bool forceApplied;

	public Text maxScoreText;
	public Text scoreText;
	/// <summary>
	/// Static, so the streak carries across reloads until a losing throw zeroes it.
	/// </summary>
	private static int score;
	private static int maxScore;
	public static int nThrown;
	private static bool hasShownDialog;
	public Component bannerGO;



	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D> ();
		isDragging = false;
		win = false;
		allowWin = false;
		isHitting = false;
		forceApplied = false;
		
		//GetSavedMaxScore
		maxScore = PlayerPrefs.GetInt ("maxScore");
		maxScoreText.text = ""+maxScore;
		
		scoreText.text = "" + score;
	}
	
	// Update is called once per frame
	void Update () {
		if (clickedOn) {
			Dragging ();
		}		
		
		//Making this available in all levels. So in the middle of a level, if the user press back, it will return to menu
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SceneManager.LoadScene (2);
		}
	}
	
	void FixedUpdate(){
		// endedDragging comes from the mouse-up handler; forceApplied limits the launch to once
		// per scene load.
		if (endedDragging && !forceApplied) {		
			rb.AddForce (Vector3.up * deltaDist*distMultiplier);
			rb.AddTorque (20*39, ForceMode2D.Force);
			endedDragging = false;
			forceApplied=true;
		} 
		CheckIfWinAndAct ();     
		CheckIfItIsMoving ();
	}
	
	void CheckIfItIsMoving(){
		curPos=transform.position;
		// Exact equality of position between two physics steps counts as at rest.
		if (curPos == lastPos) {
			notMoving = true;
		} else {
			notMoving = false;
		}
		lastPos=transform.position;
	}
	
	void OnMouseDown(){
		clickedOn = true;
		isDragging = true;
	}
	
	void OnMouseUp(){
		clickedOn = false;
		endedDragging = true;
		allowWin = true;
	}
	
	void Dragging(){
		Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		pos.z = 0.0f;
		if (isDragging) {
			initialDist = pos.y;
			isDragging = false;
		}
		// The counter goes up by one each frame, not by time; reaching the limit releases the
		// bottle as if the mouse were lifted.
		cumulativeDraggingTime++;
		if (cumulativeDraggingTime >= maxCumulativeDraggingTime) {
			OnMouseUp ();
		}
		// Example: a press at y = 1 dragged to y = -2 gives 3, capped at maxDist; either direction
		// counts.
		deltaDist = Mathf.Abs ((pos.y - initialDist));
		if (deltaDist > maxDist) {
			deltaDist = maxDist;
		}
		
	}
	
	void OnCollisionEnter2D(Collision2D hit){
		if (hit.gameObject.tag == "Floor" && allowWin) {
			isHitting = true;
		}
		
	}
	
	void CheckIfWinAndAct(){
		// A dot product above 0.99 means the bottle's up axis is within about 8 degrees of world
		// up.
		if (isHitting && Vector3.Dot (transform.up, Vector3.up) >(0.99) && notMoving) {
			win = true;
			nThrown++;
			TriggerWin ();
			
		} else if (isHitting && notMoving) {
			nThrown++;
			TriggerLose();
		}
	}
	
	void TriggerWin(){
		AddPoint ();
		ResetGame ();

	}
	
	void TriggerLose(){		
		ResetCount ();
		ResetGame ();

	}
	
	void CheckThrownAndAct(){
		Debug.Log ("NTHROWN: " + nThrown);
		// The fifth throw opens scene 7 once per session and stores the level to return to; after
		// that, every tenth throw shows an interstitial before the reload.
		if (nThrown == 5  && !hasShownDialog) {
			hasShownDialog = true;
			Debug.Log ("TRY TO LAUNCH SCENE");
			PlayerPrefs.SetInt ("lastLevel",SceneManager.GetActiveScene ().buildIndex);
			Debug.Log("VALUE SAVED");
			SceneManager.LoadScene (7);

		} else if (nThrown%10 == 0) {
			((Banner)bannerGO.GetComponent(typeof(Banner))).ShowInterstitialChain();
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
		}else{
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
		}
		
	}
	
	
	void ResetGame(){
		// The landing counts once, even if more physics steps run before the reload.
		isHitting = false;
		CheckThrownAndAct ();
		
	}
	
	void AddPoint() {
		score++;
		if (score > maxScore) {
			maxScore = score;
			PlayerPrefs.SetInt("maxScore",maxScore);
		}
		maxScoreText.text = ""+maxScore;
		scoreText.text = "" + score;
	}
	
	void ResetCount() {
		score = 0;
		scoreText.text = "" + score;
	}
	
}
