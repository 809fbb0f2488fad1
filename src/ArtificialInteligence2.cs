/*
 * Drives the computer player's turn as a frame-by-frame state machine. LateUpdate moves
 * playerState from INITIAL to STANDING, MOVING, READY_FOR_RANDOM_SELECTION, SELECTION_DONE and
 * PANEL_CLOSED, and ResetValues then returns it to INITIAL for the next round. Steps set pauseTime
 * and pauseDuration, and IsPause holds the next step back until that many milliseconds have
 * passed. Moves and picks go out through EventManager, and results come back through the
 * "initPlayerState" and "selectionDone" events, whose handlers change the state and counters.
 * waitForStatus halts the machine between sending a pick and receiving its result.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class ArtificialInteligence2 : MonoBehaviour {

	/// <summary>
	/// Fixed destinations; MoveToLocation uses indexes 0, 1, 2 and 4 for set purposes and otherwise
	/// draws from index 2 up to the last entry.
	/// </summary>
	private List<Position> positions;
	/// <summary>
	/// Start of the current pause in milliseconds from GetCurrentTimeInMillis; -1 means no pause is
	/// running.
	/// </summary>
	private long pauseTime;
	private long pauseDuration;
	/// <summary>
	/// Work actions left this turn, 0 to 3 after AiPlayerDone and -1 before it.
	/// </summary>
	private int workActionCount;
	/// <summary>
	/// True from a panel pick until SelectionDone answers; LateUpdate does nothing meanwhile.
	/// </summary>
	private bool waitForStatus;

	private static int STANDING = 0;
	/// <summary>
	/// INITIAL is -1, so the test playerState &lt;= MOVING in LateUpdate covers INITIAL, STANDING
	/// and MOVING.
	/// </summary>
	private static int INITIAL = -1;
	private static int MOVING = 1;
	private static int READY_FOR_RANDOM_SELECTION = 2;
	private static int SELECTION_DONE = 3;
	private static int PANEL_CLOSED = 4;
	private static int WAITING_RESPONSE = 100;

	private int playerState;

	private UnityAction<object> stateListener;
	private UnityAction<object> selectionDoneListener;

	/// <summary>
	/// Previous destination, so MoveToLocation can avoid the same place twice in a row; cleared at
	/// each new turn.
	/// </summary>
	private Position lastPosition;
	/// <summary>
	/// Set at turn start so the first move of an employed player goes to index 2.
	/// </summary>
	private bool goToWork;
	/// <summary>
	/// Which fixed destination MoveToLocation chose, so UsePanelItem can pick the matching item
	/// there; -1 until one is chosen.
	/// </summary>
	private int predefinedLocationId;

    private void Start() {
        predefinedLocationId = -1;
        positions = new List<Position>();
		positions.Add(new Position(3.42,0,-6.29));// Autowaschstrasse
		positions.Add(new Position(8.41,0,-12.89));// Blume
		positions.Add(new Position(-13.51,0,-10.82));// Haustuer
		positions.Add(new Position(-3.6,0,-11.32));// Heicks
		positions.Add(new Position(-4.25,0,-6.65));// Heim
		positions.Add(new Position(20.31,0,-14.61));// Kreis
		positions.Add(new Position(-3.45,0,-18.23));// Quartier
		positions.Add(new Position(10.17,0,-7.15));// Telelinform
		positions.Add(new Position(-10.81,0,-15.48));// Ticher
		positions.Add(new Position(-9.44,0,-8.28));// Parkplatz
		positions.Add(new Position(2.71,0,-15.01));// Paessens
        positions.Add(new Position(6.85, 0, -17.76));// Weezee
        positions.Add(new Position(16.49, 0, -6.52));// Bestax
        positions.Add(new Position(-18.72, 0, -13.01));// FC Kleve
        pauseTime = -1;
        pauseDuration = 0;
        playerState = INITIAL;
        workActionCount = -1;
    }

    private void Awake(){
        // The delegates are built here, before OnEnable registers them, and OnDisable removes
        // these same instances.
        stateListener = new UnityAction<object>(AiPlayerDone);
        selectionDoneListener = new UnityAction<object>(SelectionDone);
    }

    private void OnDisable(){
        EventManager.StopListening("initPlayerState", stateListener);
        EventManager.StopListening("selectionDone", selectionDoneListener);
    }

	private void OnEnable(){
        EventManager.StartListening("initPlayerState", stateListener);
        EventManager.StartListening("selectionDone", selectionDoneListener);
	}
	
	public void AiPlayerDone(object ob) {
        ResetValues();
         
		// Next(4) yields 0 to 3; with 0 the work branch of UsePanelItem does not run this turn.
		workActionCount = new System.Random().Next(4);

        lastPosition = null;

        goToWork = true;
    }

    public void SelectionDone(object ob){
        // Only bool payloads count. True means the pick was skipped, so the state stays
        // READY_FOR_RANDOM_SELECTION and another pick follows after the 500 ms pause, while false
        // moves on to closing the panel.
        if (ob.GetType().Equals(typeof(bool))){
            bool skip = (bool)ob;
            pauseTime = GetCurrentTimeInMillis();
            pauseDuration = 500;
            if (!skip){
                playerState = SELECTION_DONE;                
            }
            // Clearing this lets LateUpdate continue.
            waitForStatus = false;
        }            
    }

    private void SetPlayerToStanding() {
        playerState = STANDING;
        pauseTime = GetCurrentTimeInMillis();
        pauseDuration = 500;
    }

    private void SetPanelOpen() {
        playerState = READY_FOR_RANDOM_SELECTION;
        pauseTime = GetCurrentTimeInMillis();
        pauseDuration = 1500;
    }

    /// <summary>
    /// Without an employer the destination follows a fixed order: index 1 while there is no outfit,
    /// then index 4 while there is no bank account, then index 0.
    /// </summary>
    private void MoveToLocation() {
        Position position;
        if (Game.CurrentTurn.Player.Employer == null){
            if (Game.CurrentTurn.Player.WorkOutfitList == null ||
                Game.CurrentTurn.Player.WorkOutfitList.Count == 0){
                position = positions[1];// Bluma kleidung
                predefinedLocationId = 1;
            }
            else if (!Game.CurrentTurn.Player.HasBankAccount){
                position = positions[4];//Sparkasse
                predefinedLocationId = 4;
            }
            else{
                position = positions[0];// Job suche (Autowaschstrasse)
                predefinedLocationId = 0;
            }
        }
        else{
            // Next(2, Count) excludes the upper bound, so with 14 entries it draws 2 to 13; the
            // first move after AiPlayerDone takes index 2 instead.
            position = positions[goToWork ? 2 : new System.Random().Next(2, positions.Count)];// Arbeit oder event
            goToWork = false;

            // Redraws until the pick differs from lastPosition, so two consecutive moves of an
            // employed player do not share a destination.
            while (lastPosition != null && position.Equals(lastPosition)){
                position = positions[new System.Random().Next(2, positions.Count)];// Arbeit oder event
            }
        }

        lastPosition = position;

        
        // Only starts the move; arrival is detected in LateUpdate when a panel opens.
        EventManager.TriggerEvent("moveToLocation", position);
        playerState = MOVING;
    }
	
	private void UsePanelItem() {
        // While work actions are left, a work location qualifies 4 times in 5, and an education
        // location always does; without them an offer is picked, so the turn goes on.
        if (workActionCount > 0 && (Game.IsLocationWork(PanelOpenStatic.entity) && IsChance(4, 5) ||
            Game.IsLocationEducation(PanelOpenStatic.entity))) {//Firma PANEL because player is not there
            // Each pass does one work action, 700 ms apart; when the count reaches 0 the panel is
            // closed next.
            if (workActionCount > 0){
                EventManager.TriggerEvent("doWork", null);
                pauseTime = GetCurrentTimeInMillis();
                pauseDuration = 700;
                workActionCount--;
                if (workActionCount == 0){
                    playerState = SELECTION_DONE;
                }
            }
        }else{
            // Holds LateUpdate until the selectionDone event reports the result.
            waitForStatus = true;
            // Each fixed pick applies only while the need that chose the destination still exists;
            // otherwise a random item is taken.
            if (predefinedLocationId == 1 &&
                (Game.CurrentTurn.Player.WorkOutfitList == null || Game.CurrentTurn.Player.WorkOutfitList.Count == 0)) {//Blume Kleidung
				EventManager.TriggerEvent("selectListItem", 1);
			}
            else if (predefinedLocationId == 4 &&
                !Game.CurrentTurn.Player.HasBankAccount) {//Sparkasse Bankberatung
                EventManager.TriggerEvent("selectListItem", 0);
            }
            else if (predefinedLocationId == 0 &&
                        Game.CurrentTurn.Player.Employer == null) {//Waschstrasße
                EventManager.TriggerEvent("selectItemByName", "Clever Clean Waschstraße|Waschstraßenoperater");
            } else {
                EventManager.TriggerEvent("selectRandomItem", null);
            }
        }
	}

    /// <summary>
    /// Returns true with odds hit/total: IsChance(4, 5) draws 0 to 4 and accepts 0 to 3.
    /// </summary>
    private bool IsChance(int hit, int total) {
        System.Random rn = new System.Random();
        int matched = rn.Next(total);
        return matched < hit;
    }

    private void ClosePanel() {
        pauseTime = GetCurrentTimeInMillis();
        pauseDuration = 500;
		EventManager.TriggerEvent("closePanel", null);
        playerState = PANEL_CLOSED;
    }

	/// <summary>
	/// Example: pauseTime 10000 and pauseDuration 500 pause the machine at 10300 but not at 10500;
	/// pauseTime -1 never pauses.
	/// </summary>
	private bool IsPause() {
        return pauseTime >= 0 && GetCurrentTimeInMillis() - pauseTime < pauseDuration;
	}

    private void LateUpdate() {
        // Branch order matters: the first two branches need a closed panel, so an open panel in
        // those states falls through to the third.
        if(Game.IsComputerOnTurn() && !waitForStatus && !IsPause()) {
			if (playerState == INITIAL && !PanelOpenStatic.PanelOpen){
				SetPlayerToStanding();
			}
			else if (!PanelOpenStatic.PanelOpen && playerState == STANDING){
				MoveToLocation();			
			}
			// A panel that opens before the move starts (the home panel on the weekend) counts as
			// arrival too, or no step would leave INITIAL or STANDING.
			else if (PanelOpenStatic.PanelOpen && !PanelOpenStatic.closing && playerState <= MOVING){
				SetPanelOpen();
			}
			// Picks wait while no panel is open (the weekend hid it on the way home), since only an
			// open panel answers them.
			else if (playerState == READY_FOR_RANDOM_SELECTION && PanelOpenStatic.PanelOpen){
				UsePanelItem();
			}			
			else if (playerState == SELECTION_DONE){
				this.ClosePanel();
			}
			else if (playerState == PANEL_CLOSED){
				ResetValues();
			}
		}else if (Game.CurrentTurn == null){
			 ResetValues();
		 }
    }
	
	/// <summary>
	/// Leaves workActionCount, goToWork and lastPosition alone; only AiPlayerDone resets those for
	/// each turn.
	/// </summary>
	private void ResetValues() {
		pauseTime = -1;
		pauseDuration = 0;
		playerState = INITIAL;
	}
	
	/// <summary>
	/// Local clock time in milliseconds: Ticks count 100 ns steps, and TicksPerMillisecond is
	/// 10,000.
	/// </summary>
	public static long GetCurrentTimeInMillis() {
		return System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
	}
}
