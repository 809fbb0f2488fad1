/*
 * Walks a navigation-mesh player agent to the fixed point (x, y, z) for one building, then opens
 * that building's panel once the agent arrives. A walk starts from a direct touch (OnTouchEvent),
 * from a "moveToLocation" event whose Position matches the point, or from a "weekend" event for
 * the home panel. HandleMoveToBuildingEvent starts the walk and sets the shared
 * PanelOpenStatic.moving flag, and Update polls for arrival. The shared PanelOpen and moving flags
 * keep to one walk or one open panel at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BuildingClick : MonoBehaviour {

	//script for moving the player to buildings when clicked on
	public GameObject gameObjectPanel;
	public GameObject homePanel;
	public NavMeshAgent playerAgent;
	public float x;
	public float y;
	public float z;
	public GameObject building;
	/// <summary>
	/// Built once in Awake so the same delegate instances are passed to both StartListening and
	/// StopListening.
	/// </summary>
	UnityAction<object> weekendListener, touchListener;
	public GameObject newsImage;

	void Start () {
	}

	void Awake() {
		weekendListener = new UnityAction<object>( WeekendStart );
		touchListener = new UnityAction<object>( MoveToLocation );
	}


	void OnEnable() {
		EventManager.StartListening("weekend", weekendListener);
		EventManager.StartListening("moveToLocation", touchListener);
	}
	
	void OnDisable() {
		EventManager.StopListening("weekend", weekendListener);
		EventManager.StopListening("moveToLocation", touchListener);
	}

	private void MoveToLocation(object loc) {
		// Payloads of any other exact type are ignored, so only a Position can move the player
		// here.
		if (loc.GetType().Equals(typeof(Position))) {
			Position position = (Position)loc;
			if (CheckSamePosition(position)) {
				HandleMoveToBuildingEvent();
			}
		}
	}

	private bool CheckSamePosition(Position p) {
		// Each axis matches within 0.01, e.g. p.x = 3.005 against x = 3.0 gives 0.005 and counts
		// as equal.
		bool xequal = Mathf.Abs((float)p.x - x) < 0.01;
		bool yequal = Mathf.Abs((float)p.y - y) < 0.01;
		bool zequal = Mathf.Abs((float)p.z - z) < 0.01;
		return xequal && yequal && zequal;
	}

	private void WeekendStart(object ob) {
		PanelOpenStatic.setCurrentPanel(homePanel);
		// On a weekend only the home panel's instance walks, and only if its building is an
		// available destination; every other instance hides its panel.
		if (gameObjectPanel.name == "PanelHome" && Game.IsDestinationAvailable(building.name)) {
			PanelOpenStatic.PanelOpen = false;
			HandleMoveToBuildingEvent();
		} else {
			gameObjectPanel.SetActive(false);
		}
	}

	void HandleMoveToBuildingEvent()
	{
		// Requests are dropped while a walk is in progress or a panel is open.
		if(!PanelOpenStatic.moving && ! PanelOpenStatic.PanelOpen)
		{

			EventManager.TriggerEvent("playWalkingSound", null);
			playerAgent.SetDestination (new Vector3(x, y, z));
			PanelOpenStatic.setCurrentPanel(gameObjectPanel);
			// Cleared in Update once destinationReached holds for this instance's panel.
			PanelOpenStatic.moving = true;
			//Go back to idle animation
			if(BuildingSelected.LastBuildingSelected != null) {
				BuildingSelected.LastBuildingSelected.GetComponent<Animator>().SetInteger("BuildingState", 2); // Back To (almost idle)
			}
			if(building != null) {
				building.GetComponent<Animator>().SetInteger("BuildingState",1);
				BuildingSelected.LastBuildingSelected = building;
			}

			if (PanelOpenStatic.personImage != null) {
				PanelOpenStatic.personImage.SetActive(false);
				// Turning it off and on again reruns its components' OnDisable and OnEnable.
				PanelOpenStatic.personImage.SetActive(true);
			}
		}
	}


	void OnTouchEvent(){
		if(!Game.IsComputerOnTurn() && Game.IsDestinationAvailable(building.name)) {
			HandleMoveToBuildingEvent();
		}
	}
		
	
	
	// Update is called once per frame
	void Update () {
		//checks to see if the agent has reached the building.
		if(playerAgent != null && PanelOpenStatic.moving && destinationReached() && gameObjectPanel == PanelOpenStatic.getCurrentPanel()) {
			PanelOpenStatic.moving = false;
			openPanel();
		}
	}
	
	bool destinationReached() {
		if(!playerAgent.pathPending) {
			if(playerAgent.remainingDistance <= playerAgent.stoppingDistance) {
				// Arrival needs no pending path, being within stopping distance, and either no
				// path left or zero velocity.
				if(!playerAgent.hasPath || playerAgent.velocity.sqrMagnitude == 0f) {
					return true;
				}
			}
		}
		return false;
	}


	
	void openPanel() {
		if(!PanelOpenStatic.PanelOpen){
			EventManager.TriggerEvent("stopWalkingSound", null);
			EventManager.TriggerEvent("playOpenPanelSound", null);
			Game.CurrentTurn.currentItem = null;
			gameObjectPanel.SetActive(true);
			PanelOpenStatic.PanelOpen = true;
			// The news image shows only at home on a weekend; otherwise it is hidden.
			if (gameObjectPanel.name == "PanelHome" && Game.CurrentTurn.IsWeekend && newsImage) {
				newsImage.SetActive(true);
				FlightPurchased.showFlight = false;
			} else if (newsImage) {
				newsImage.SetActive(false);
			}
			EventManager.TriggerEvent("baloonReset", null);
		}
	}
}
