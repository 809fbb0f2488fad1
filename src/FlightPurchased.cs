/*
 * Plays an airplane fly-by in two steps. A "planeFlyBy" event only sets showFlight; a later
 * "planeFlyByStart" event starts the animation and clears the flag. Update then waits for the
 * AirplaneFlyby state to finish and sets FlyBy to 2.
 */
using UnityEngine;
using UnityEngine.Events;

public class FlightPurchased : MonoBehaviour {

	public GameObject airplane;
	private Animator animator;

	private UnityAction<object> flyByStartListener;
	private UnityAction<object> flyByListener;

	/// <summary>
	/// This flag is static so other scripts can read it; the panel-closing code checks it before
	/// raising "planeFlyByStart".
	/// </summary>
	public static bool showFlight;

	private bool flightStarted;

	// Use this for initialization
	void Start () {
		animator = airplane.GetComponent<Animator> ();
	}
	
	void Awake(){
		flyByStartListener = new UnityAction<object>(StartFlyBy);
		flyByListener = new UnityAction<object>(RequestFlyBy);
	}
	void OnEnable(){
		EventManager.StartListening ("planeFlyBy", flyByListener);
		EventManager.StartListening ("planeFlyByStart", flyByStartListener);
	}
	
	void OnDisable(){
		EventManager.StopListening ("planeFlyBy", flyByListener);
		EventManager.StopListening ("planeFlyByStart", flyByStartListener);
	}
	
	void StartFlyBy (object ob) {
		animator.SetInteger("FlyBy",1);
		EventManager.TriggerEvent ("playAirplaneSound");
		flightStarted = true;
		showFlight = false;
	}
	void RequestFlyBy (object ob) {
		showFlight = true;
	}
	void Update () {
		if (flightStarted) {
			if (animator.GetCurrentAnimatorStateInfo (0).IsName("AirplaneFlyby")) {
				// normalizedTime counts whole loops, so a value above 2.0 means the clip has
				// played through twice.
				if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 2.0f){
					flightStarted = false;
					animator.SetInteger("FlyBy",2);
				}
			}
		}
	}
}
