using UnityEngine;
using UnityEngine.Events;
using System;

/**
 *  Script to handle user interaction for touch sensitive buildings.
 */

public class BuildingClick3 : MonoBehaviour {

	public GameObject gameObjectPanel;

	/* panel that shows up when clicking on the home image.
	 * It is checked whether this panel becomes opened when
	 * the agent reached the destination or when reaching the day
	 * is pushed to go home.
	 */
	public GameObject homePanel;

	/**
	 *  Sprite nav mesh agent which represents the person walking
	 *  in the town.
	 */
	public NavMeshAgent playerAgent;

	/**
	 *  x position of downtarget where player home building target
	 *  should be reached in downtown
	 */
	public float x;
	
	/**
	 *  y position of downtarget where player home building target 
	 *  should be reached in downtown
	 */
	public float y;

	/**
	 *  z position of downtarget where player home building target 
	 *  should be reached in downtown
	 */
	public float z;

	public GameObject building;

	private UnityAction<object> weekendListener;
	private UnityAction<object> touchListener;

	public GameObject newsImage;


	// the time in millis when the pause was initiated.
	private long pauseTime;

	public String entityName;

	void Start() {
	}

	void Awake(){
		weekendListener = new UnityAction<object>(WeekendStart);
		touchListener = new UnityAction<object>(MoveToLocation);
	}

	void OnEnable(){
		EventManager.StartListening ("weekend", weekendListener);
		EventManager.StartListening ("moveToLocation", touchListener);
	}

	void OnDisable(){
		EventManager.StopListening ("weekend", weekendListener);
		EventManager.StopListening ("moveToLocation", touchListener);
	}
	
	/* Handler for the case when the next day button is pressed.
	 * Open the Home panel and move to home image.
	 */
	private void WeekendStart(object ob){
		PanelOpenStatic.setCurrentPanel (homePanel);
		// Only the home panel walks back on the weekend event, and only when the home building is
		// reachable; every other building's panel is simply hidden.
		if(gameObjectPanel.name == "PanelHome" && Game.IsDestinationAvailable(building.name)){
			// Cleared first because HandleMoveToBuildingEvent does nothing while a panel counts as
			// open. The entity is set here too, since the move does nothing while the figure is
			// still walking elsewhere and is only turned home.
			PanelOpenStatic.PanelOpen = false;
			PanelOpenStatic.entity = entityName;
			HandleMoveToBuildingEvent(); // MOVE TO GO HOME
		}else{
			gameObjectPanel.SetActive(false);
		}
	}

	/* Handles the request to go to this building
	 * in case the given position is the one of this image.
	 */
	private void MoveToLocation(object loc){
		// The event payload is untyped; anything other than a Position is ignored.
		if (loc.GetType ().Equals (typeof(Position))) {
			Position position = (Position)loc;
			if (CheckSamePosition (position)) {
				HandleMoveToBuildingEvent ();
			}
		}
	}

	/* Check if the given position equals the one of this building.
	 * Returns true in this case, false otherwise.
	 */
	private bool CheckSamePosition(Position p){
		// Compared with a 0.01 tolerance because positions arrive as doubles and the fields are
		// floats, so exact equality could miss a match.
		bool xMatch = Mathf.Abs ((float)p.x - x) < 0.01;
		bool yMatch = Mathf.Abs ((float)p.y - y) < 0.01;
		bool zMatch = Mathf.Abs ((float)p.z - z) < 0.01;
		return xMatch && yMatch && zMatch;
	}

	/* Initiates the "Move to Building Event", which sets the destination and opens the panel.
	 * If there is a image telling the person to move there, it is hidden (only available in town).
	 */
	private void HandleMoveToBuildingEvent(){
		// only relocate if no other image in menu has been clicked and no other panel has been opened and no other
		// image is selected.
		if(!PanelOpenStatic.moving && !PanelOpenStatic.PanelOpen){
			// Recorded before the panel opens so action buttons can read which building is being
			// visited.
			PanelOpenStatic.entity = entityName;

			EventManager.TriggerEvent ("playWalkingSound", null);
			playerAgent.SetDestination(new Vector3(x, y, z));

			// CHANGE PANEL AND OPEN IT: This only works because the open panels are transparent and only show relevant stuff.
			PanelOpenStatic.setCurrentPanel(gameObjectPanel);
			PanelOpenStatic.moving = true;

			// The previously selected building is put into state 2 before this one takes state 1,
			// so at most one building shows as selected.
			if(BuildingSelected.LastBuildingSelected != null){
				BuildingSelected.LastBuildingSelected.GetComponent<Animator>().SetInteger("BuildingState",2);
			}
			if(building != null){
				building.GetComponent<Animator>().SetInteger("BuildingState",1);
				BuildingSelected.LastBuildingSelected = building;
			}

			// Toggled off and on to restart the person image.
			if(PanelOpenStatic.personImage != null){
				PanelOpenStatic.personImage.SetActive(false);
				PanelOpenStatic.personImage.SetActive(true);
			}
		}
	}

	/* Opens panel and move to destination upon on touch.
	 */
	private void OnTouchEvent(){
		if (!Game.IsComputerOnTurn() && (Game.IsDestinationAvailable(building.name))) {
			// Stamped so destinationReached waits 250 ms before trusting the agent, since a fresh
			// destination may still report zero remaining distance.
			pauseTime = ArtificialInteligence2.GetCurrentTimeInMillis();
			HandleMoveToBuildingEvent();
		}
	}

	/* If the destination is reached, the panel of this building
	 * is opened.
	 */
	void Update () {
		// Several buildings share the moving flag; the panel comparison lets only the targeted one
		// react.
		if (playerAgent != null && PanelOpenStatic.moving && destinationReached () && gameObjectPanel == PanelOpenStatic.getCurrentPanel()) {
			// reset moving flag
			PanelOpenStatic.moving = false;
			// open panel and show game effect
			openPanel ();
		}	
	}
	
	/// <summary>
	/// Reached means no path is being computed, the agent is within stopping distance, and it has
	/// either no path or zero velocity.
	/// </summary>
	bool destinationReached(){
		long pastTimeMillis = ArtificialInteligence2.GetCurrentTimeInMillis () - pauseTime;
		// Check if we've reached the destination
		if (!playerAgent.pathPending && pastTimeMillis > 250) {
			if (playerAgent.remainingDistance <= playerAgent.stoppingDistance) {
				if (!playerAgent.hasPath || playerAgent.velocity.sqrMagnitude == 0f) {
					return true;
				}
			}
		}
		return false;	
	}
	
	private void openPanel(){
		if (!PanelOpenStatic.PanelOpen) {
			EventManager.TriggerEvent("stopWalkingSound", null);
			EventManager.TriggerEvent ("playOpenPanelSound",null);

			Game.CurrentTurn.currentItem = null;
			gameObjectPanel.SetActive (true);
			PanelOpenStatic.PanelOpen = true;

			// News appears only when the home panel opens on a weekend; that also cancels any
			// pending plane fly-by.
			if(gameObjectPanel.name.Equals("PanelHome") && Game.CurrentTurn.IsWeekend && newsImage != null){
				newsImage.SetActive(true);
				FlightPurchased.showFlight = false;
			}else if(newsImage != null){
				newsImage.SetActive(false);
			}

			EventManager.TriggerEvent("baloonReset", null);
		}
	}
}
