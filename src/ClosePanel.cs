using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ClosePanel : MonoBehaviour {
	public GameObject gameObjectPanel;

	public Text myText;
	private Animator anim;
	private List<string> SchwanText;
	public GameObject personImage;

	private bool closePanelAnimationStarted;
	private bool closePanelAnimationInProgress;

	private bool closePanelThread;

	private UnityAction<object> closePanelListener;

	public GameObject finishPanel;

	/// <summary>
	/// Only panels with this flag set end the turn when closed on a weekend.
	/// </summary>
	public bool finishTurnOnClose;

	void Awake(){
		closePanelListener = new UnityAction<object> (ClosePanelEventCustomEvent);
	}
	
	void OnEnable(){
		EventManager.StartListening ("closePanel", closePanelListener);
	}
	
	void OnDisable(){
		EventManager.StopListening ("closePanel", closePanelListener);
	}

	// Use this for initialization
	void Start () {
		anim = gameObjectPanel.GetComponent<Animator> ();
		closePanelAnimationInProgress = false;
	}

	/*
	 * Outdated
	 */
	public void ClosePanelEvent_old(){
		gameObjectPanel.SetActive (false);
		PanelOpenStatic.PanelOpen = false;
	}

	public void ClosePanelEventCustomEvent(object ob){
		ClosePanelAction ();
	}

	IEnumerator ClosePanelEventYield(){
		yield return new WaitForSeconds (1.0f);
		ClosePanelAction ();
	}

	/*
	 * Entry point for custom close panel event call (from other Unity scripts)
	 */
	public void ClosePanelEvent(){
		if (!Game.IsComputerOnTurn()){
			ClosePanelAction ();
		}
	}

	/*
	 * Closing logic
	 */
	private void ClosePanelAction(){
		// Marks the panel as closing until Update sees the close animation finish.
		PanelOpenStatic.closing = true;
		
		anim.SetInteger ("PanelState", 2);
		closePanelAnimationStarted = true;

		EventManager.TriggerEvent ("playOpenPanelSound",null);

		// End turn on closing
		if (Game.CurrentTurn.IsWeekend) {
			// Check if game over
			bool gameEnd = CheckGameEnd();

			// The turn is not ended when the game is over, so the finish panel stays visible.
			if (!gameEnd && finishTurnOnClose) {
				// End turn if on weekend
				Game.EndTurn ();
				EventManager.TriggerEvent ("educationLevelChange", null);
			}
		}

		// Trigger status change
		EventManager.TriggerEvent ("statusChange", null);

		if(personImage != null){
			// The image is stored so the next building move can toggle it back on.
			PanelOpenStatic.personImage = personImage;
			personImage.SetActive(false);
		}

		if (PanelOpenStatic.achievement != null) {
			// If an achievement ws achived, pass it to sprite beadge to animate its appearance.
			EventManager.TriggerEvent("bonusAchieved", PanelOpenStatic.achievement);
			PanelOpenStatic.achievement = null; // reset
		}
	}

	/*
	 * Check if game over conditions are fulfilled and show game end if so
	 */
	private bool CheckGameEnd(){
		// check if game end and set invisible
		if (finishPanel != null && Game.isFinished ()) {
			finishPanel.SetActive (true);
			return true;
		} else {
			return false;
		}
	}

	void Update(){
		// Animation Series: 1. start of animation
		if (closePanelAnimationStarted) {
			// Step 1 waits until the animator has actually entered the close state, since the new
			// PanelState takes effect on a later frame.
			if (anim.GetCurrentAnimatorStateInfo (0).IsName("ValnebexPanelClose")) {
				closePanelAnimationStarted = false;
				closePanelAnimationInProgress = true; // Animation Series: 2. Animation in Progress
				return;
			}
		}

		// Animation Series: 3. Animation finished
		if (closePanelAnimationInProgress) {
			if (anim.GetCurrentAnimatorStateInfo (0).IsName("ValnebexPanelClose")) {
				
				// normalizedTime above 2 means the clip has played through twice before the panel
				// is hidden.
				if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 2.0f){
					closePanelAnimationInProgress = false;
					KillPanel();				
					PanelOpenStatic.closing = false;

					// The plane only starts after the panel is gone, so the fly-by is visible.
					if(FlightPurchased.showFlight){
						EventManager.TriggerEvent("planeFlyByStart");
						closePanelThread = false;
					}
					return;
				}
			}
		}

		// With a flight pending, the panel closes by itself after one second; the flag keeps the
		// coroutine from starting twice.
		if(FlightPurchased.showFlight && !closePanelThread){
			Debug.Log("Close panel show flight");
			closePanelThread = true;
			StartCoroutine("ClosePanelEventYield");
		}
	}

	private void KillPanel(){
		gameObjectPanel.SetActive (false);
        PanelOpenStatic.PanelOpen = false;
		PanelOpenStatic.entity = null;
	}

	public void ClosePanelEventWeeze(){
		gameObjectPanel.SetActive (false);
		PanelOpenStatic.PanelOpen = false;
		PanelOpenStatic.entity = null;
	}

	public void ClosePanelEventSchwan(){
		gameObjectPanel.SetActive (false);
		PanelOpenStatic.PanelOpen = false;
		PanelOpenStatic.entity = null;
	}

	void OnGUI()
	{
		// Font size follows screen width: 1000 pixels gives size 20.
		float sizeSmall = Screen.width / 50.0f;
		if (myText != null) {
			myText.fontSize = (int)sizeSmall;
		}
	}
}
