/*
 * Drives one panel button that either does a unit of work at the player's employer or advances the
 * player's current education. EnableButton reads the shared panel entity and the player's state to
 * decide whether the button shows, and it runs on enable and on show events. Human clicks and
 * "doWork" events from the computer player both end in DoWork, which updates the player and the
 * turn's time and then raises sound, message and status events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class ActionButton : MonoBehaviour {
	public Button actionButton;
	string entity;
	bool visible;
	public bool isEducationButton;
	bool isEducationEnabled;
	private UnityAction<object> doWorkListener;
	private UnityAction<object> showButtonListener;

	Color pressedColor;

	void EnableButton(){
		entity = PanelOpenStatic.entity;
		// Clearing first keeps repeated EnableButton calls from stacking handlers, which would run
		// DoWork several times per click.
		actionButton.onClick.RemoveAllListeners ();
		// On the computer's turn no click handler is added, so the button only acts through the
		// "doWork" event.
		if(!Game.IsComputerOnTurn()){
			actionButton.onClick.AddListener (() => {
				DoWork();
			});
		}

		// Education mode needs all three conditions: this is the education button, the open entity
		// is "Hochschule", and the player is enrolled.
		isEducationEnabled = isEducationButton && entity.Equals ("Hochschule") && Game.CurrentTurn.Player.CurrentEducation != null;
		if (isEducationButton)
		{
			actionButton.gameObject.SetActive(isEducationEnabled);
			SetLearnButtonColor();
		}else if(Game.CurrentTurn.Player.Employer != null){
			// A work button shows when the employer string starts or ends with the open entity's
			// name.
			if(Game.CurrentTurn.Player.Employer.StartsWith(entity) || Game.CurrentTurn.Player.Employer.EndsWith(entity)){
				actionButton.gameObject.SetActive(true);
			}else{
				actionButton.gameObject.SetActive(false);
			}
		}else{
			actionButton.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		//Type in RGB, range, 0 to 255 and Color stores it in Range 0-1
		pressedColor = new Color(182/256.0f, 108/256.0f, 214/ 256.0f, 1f);
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void Awake(){
		// The delegates are kept in fields so that OnDisable removes the same handlers OnEnable
		// added.
		doWorkListener = new UnityAction<object> (DoWork);
		showButtonListener = new UnityAction<object> (ShowButton);
	}
	void OnEnable(){
		EnableButton ();
		EventManager.StartListening ("doWork", doWorkListener);
		// Enrolling in a course shows the learn button at once.
		EventManager.StartListening ("showActionButton", showButtonListener);
		EventManager.StartListening ("showLearnButton", showButtonListener);
	}
	
	void OnDisable(){
		EventManager.StopListening ("doWork", doWorkListener);
		EventManager.StopListening ("showActionButton", showButtonListener);
		EventManager.StopListening ("showLearnButton", showButtonListener);
	}

	void ShowButton(object ob){
		EnableButton ();
	}
	
	/// <summary>
	/// Adapts the event signature. Every enabled ActionButton receives "doWork", and each one acts
	/// according to its own mode flags.
	/// </summary>
	void DoWork(object ob){
		DoWork ();
	}

	/* Changes color of button when education progress is being made.
	 */
	private void SetLearnButtonColor(){
		if (isEducationButton && isEducationEnabled && actionButton != null) {
			float progress = Game.CurrentTurn.Player.getEducationProgressValue ();
			ColorBlock cb = actionButton.colors;

			// At progress 0 the red and blue parts are 120 and 140 out of 256. At progress 1 they
			// are 80 and 200, so the button shifts toward blue.
			Color normalColor = new Color ((120.0f - (40.0f * progress)) / 256.0f, (130f / 256.0f), (140f + (60.0f * progress)) / 256.0f, 1.0f);

			cb.highlightedColor = normalColor;
			cb.normalColor = normalColor;
			actionButton.colors = cb;
		}
	}

	/* Performs one unit of education progress or of work for the current player.
	 */
	void DoWork(){
		// A button in education mode adds 5 progress and 5 time per press. An education button
		// that is not enabled does nothing.
		if (isEducationEnabled) {
			bool educationFinished = Game.CurrentTurn.Player.addEducationProgress(5);
			Game.CurrentTurn.spendTime(5);
			if(educationFinished){
				EventManager.TriggerEvent("educationLevelChange");
				EventManager.TriggerEvent("baloonChange","Bravo, du hast die Ausbildung abgeschlossen.");
				EventManager.TriggerEvent("playFanfareSound");

				
				actionButton.gameObject.SetActive (false);
				// The gains are read from CurrentEducation, so it must be cleared only after these
				// two calls.
				Game.CurrentTurn.Player.addPleasure(Game.CurrentTurn.Player.CurrentEducation.pleasureGain);
				Game.CurrentTurn.Player.addBusiness(Game.CurrentTurn.Player.CurrentEducation.businessGain);
				Game.CurrentTurn.Player.CurrentEducation = null;

				//If player finished education, status change is triggered to update status of player.
				EventManager.TriggerEvent("statusChange");
			}else{
				int diff = Game.CurrentTurn.Player.CurrentEducation.businessPenalty - Game.CurrentTurn.Player.EducationProgress;
				EventManager.TriggerEvent("baloonChange","Sehr gut! Noch "+ diff +" Stunden.");
				EventManager.TriggerEvent("playBookSound");
			}
			SetLearnButtonColor();
		} else if (!isEducationButton) {
			
			// Work pays the position's value and business gain and spends its time cost.
			Game.CurrentTurn.Player.addMoney(Game.CurrentTurn.Player.Position.value);
			Game.CurrentTurn.Player.addBusiness(Game.CurrentTurn.Player.Position.businessGain);
			Game.CurrentTurn.spendTime(Game.CurrentTurn.Player.Position.timeConsumed);

			EventManager.TriggerEvent ("playPunchCardSound");
			EventManager.TriggerEvent ("baloonChange", "Vielen Dank, für die gute Arbeit die Sie hier leisten.");

			// update view
			EventManager.TriggerEvent ("statusChange");
		}
	}
	
	void ShowButtonForEmployer(object ob){
		if(Game.CurrentTurn.Player.Employer != null && Game.CurrentTurn.Player.Employer.StartsWith(entity)){
			actionButton.gameObject.SetActive (true);
		}
	}
}
