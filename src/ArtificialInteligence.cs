using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

/* Acts as an artificial player, plays through a game. Is Triggered on EVENT.
	 * Players:
	 * 0. Computer, should be called only if computer has turn - controlled internally
	 * 1. User, real user accessing his player causing the Event of move and opened panel! - external non-programatic intervention (whould be listening to a opening panel event)
	 * 
	 * Behavaviour of a computer player:
	 * 1. wait for time MAX_WAIT (choosen: 1 sec) - when initialized? - unity started?
	 * 2. Trigger random position location
	 * 3. wiat for the position to be reached - Trigger
	 * 4. Wait for the panel to be opened
	 * 5. Use a random itemof the panel - Trigger
	 * 6. wait until usage done indicator raised (graphically)
	 * 7. close panel
	 * 8. wait for panel to be closed - Trigger
	 * 9. start again at 2.
	 */
public class ArtificialInteligence : MonoBehaviour {
	List<Position> positions;

	long initTime;


	long panelSelectionTime; // time in millis when panel selection was done
	long workActionTime; // time in millis when the last work acation was done (as an intermediary with array of measurements).
	long panelSelectionDoneTime; // time in millis when panel selection was done.
	long panelCloseTime; // time in millis to know how long ago the panel was closed.
	int workActionCount;

	bool waitForStatus;

	/// <summary>
	/// States run -1 init wait, 0 move, 1 use panel, 2 wait to close, 3 wait after close, then back
	/// to -1.
	/// </summary>
	int playerState; // -1 = uninitialized, 0 = init game, 1 = pause,  2 = startMoving, 3 = closePanel

	private UnityAction<object> stateListener;
	
	private UnityAction<object> selectionDoneListener;

	private Position lastPosition;
	
	// Use this for initialization
	void Start () {
		
		positions = new List<Position>();
		
		// Fixed destinations; they must equal building coordinates within 0.01, or moveToLocation
		// is matched by no building.
		positions.Add(new Position(3.22,-0.68,-6.32)); // Downtown
		positions.Add(new Position(-3.6,0, -11.32)); // Uptown
		positions.Add(new Position(-4.25,0, -6.65)); // Uni
		positions.Add(new Position(20.49, 0, -14.38)); // Schwan
		positions.Add(new Position(-18.8,0,-12.98));
		positions.Add(new Position(-0.88,0,-2.86));
		playerState = -1;
		workActionCount = -1;
	}

	void Awake(){
		stateListener = new UnityAction<object> (AiPlayerDone);
		selectionDoneListener = new UnityAction<object> (SelectionDone);
	}
	
	void OnDisable(){
		EventManager.StopListening ("initPlayerState", stateListener);
		EventManager.StopListening ("selectionDone", selectionDoneListener);
	}

	void OnEnable() {
		EventManager.StartListening ("initPlayerState", stateListener);
		EventManager.StartListening ("selectionDone", selectionDoneListener);
	}

	/* Function called on endTurn
	 * */
	public void AiPlayerDone(object ob){
		// Clearing every timer restarts the startup wait on the next turn.
		playerState = -1;
		initTime = 0;
		panelSelectionDoneTime = 0;
		panelCloseTime = 0;
	}
	
	/* Function checking which SelectionDone is it on Event
	 */
	public void SelectionDone(object ob){
		// Only a bool payload is handled; true goes back to using the panel, false begins the
		// close wait.
		if(ob.GetType().Equals(typeof(bool))){
			bool clickedForMyPlayer = (bool)ob;
			if (clickedForMyPlayer) {
				panelSelectionTime = GetCurrentTimeInMillis ();
				playerState = 1;
			}else{
				panelSelectionDoneTime = GetCurrentTimeInMillis ();
				playerState = 2;
			}
			waitForStatus = false;
		}
	}

	/* Function triggering at beginning of the Game.
	 * Wait for amount of time to let the UNITY load and finish to 
	 * "inflate"
	 */
	private void InitializePlayer(){
		// The first call only stamps the time; play starts 1.5 seconds later.
		if (initTime == 0) {
			initTime = GetCurrentTimeInMillis();
		} else if(GetCurrentTimeInMillis() - initTime > 1500){
			// Play game on GameStart
			initTime = 0;
			playerState = 0;		
		}
	}
	
	private void MoveToLocation(){
		
		Position randomPosition;
		// Without an employer the computer always goes to the first position.
		if(Game.CurrentTurn.Player.Employer == null){
			randomPosition = positions[0];
		}else{
			System.Random random = new System.Random ();
			randomPosition = positions[random.Next (positions.Count)];
			// Rerolls until it differs from the last target; this needs at least two distinct
			// positions or it loops forever.
			while(lastPosition != null && randomPosition.Equals(lastPosition)){
				randomPosition = positions[random.Next (positions.Count)];
			}
		}
		
		lastPosition = randomPosition;
		
		EventManager.TriggerEvent ("moveToLocation", randomPosition);
		
		// Set now even though the panel opens later; LateUpdate waits for PanelOpen before using
		// it.
		playerState = 1;
	}
	
	/*
	 * Uses an item of the opened panel once some time has passed since the panel was reached.
	 */
	private void UsePanelItemWithTimeOffset(){

		if (panelSelectionTime == 0) { // just reached selection time
			panelSelectionTime = GetCurrentTimeInMillis ();
		} else if (GetCurrentTimeInMillis () - panelSelectionTime > 2000) // it has been some time since it was reached
				{
			
				// At work, a 4-in-5 roll each frame decides on working; education always works.
				// Otherwise a random item is chosen and the AI pauses until selectionDone arrives.
				if ((Game.IsLocationWork (PanelOpenStatic.entity) && IsChance(4,5)) || Game.IsLocationEducation(PanelOpenStatic.entity)) {
					// Work actions come at least one second apart.
					if (GetCurrentTimeInMillis() - workActionTime > 1000 || workActionTime == 0){

						if (workActionCount == -1) {
							System.Random random = new System.Random ();
							// Next(4) can return 0; the decrement then goes negative and never
							// hits 0, so this panel never reaches the close state.
							workActionCount = random.Next(4);
						}
						EventManager.TriggerEvent ("doWork");
						workActionTime = GetCurrentTimeInMillis();
						workActionCount--;
						if(workActionCount == 0){
							panelSelectionDoneTime = GetCurrentTimeInMillis ();
							playerState = 2;
							workActionCount = -1;
						}
					}
				} else {
					waitForStatus = true;
					EventManager.TriggerEvent ("selectRandomItem");
				}
			}
	}

	private bool IsChance(int hit, int total){
		System.Random random = new System.Random ();
		// True with probability hit/total, for example 4 out of 5.
		int i = random.Next (total);
		return i < hit;
	}

	/*
	 * Closes the panel and remembers when it was closed.
	 */
	private void ClosePanelWithTimeOffset(){
			panelSelectionDoneTime = 0;
			EventManager.TriggerEvent ("closePanel");
			panelCloseTime = GetCurrentTimeInMillis (); // time for when panel closed
			playerState = 3;
	}
	
	/* Participats computer player in the game.
	 */
	void LateUpdate () {
		// waitForStatus pauses the AI until a selectionDone event arrives.
		if (Game.IsComputerOnTurn () && !waitForStatus) {
			// wait for the game to start
			if (playerState == -1 && !PanelOpenStatic.PanelOpen) {
				InitializePlayer();
			}
			// move to new location if currently not opened panel & state 0
			else if (!PanelOpenStatic.PanelOpen && playerState == 0) {
				MoveToLocation ();
			} 
			// select a random Item if panel is opened and player on right state (no repicking items after item click)
			else if (PanelOpenStatic.PanelOpen && playerState == 1) {
				UsePanelItemWithTimeOffset ();
			} 
			// close panel after x Millis (only if in panel selection done mode)
			else if (playerState == 2 && panelSelectionDoneTime > 0 && GetCurrentTimeInMillis () - panelSelectionDoneTime > 1500) {
				ClosePanelWithTimeOffset ();
			} 
			// reset after y millis (tunr done) (only if in correct panel close mode and after it has been triggered)
			else if (playerState == 3 && panelCloseTime > 0 && GetCurrentTimeInMillis () - panelCloseTime > 1000) {
				ResetValues ();
			}
		}else if(Game.CurrentTurn == null){
			ResetValues ();
		}
	}
	
	private void ResetValues(){
		workActionTime = 0;
		panelCloseTime = 0;
		panelSelectionTime = 0;
		panelSelectionDoneTime = 0;
		panelCloseTime = 0;
		playerState = -1;
	}

	public long GetCurrentTimeInMillis(){
		return System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
	}
}
