using UnityEngine;
using UnityEngine.Events;

public class FlightPurchased : MonoBehaviour {

	public GameObject airplane;
	private Animator animator;

	private UnityAction<object> someListener;
	private UnityAction<object> someListener0;

	/// <summary>
	/// Static so other scripts can request or cancel a fly-by; cleared again as soon as the flight
	/// starts.
	/// </summary>
	public static bool showFlight;

	private bool flightStarted;

	// Use this for initialization
	void Start () {
		animator = airplane.GetComponent<Animator> ();
	}
	
	void Awake(){
		someListener = new UnityAction<object>(SomeFunction);
		someListener0 = new UnityAction<object>(SomeFunction0);
	}
	void OnEnable(){
		EventManager.StartListening ("planeFlyBy", someListener0);
		EventManager.StartListening ("planeFlyByStart", someListener);
	}
	
	void OnDisable(){
		EventManager.StopListening ("planeFlyBy", someListener0);
		EventManager.StopListening ("planeFlyByStart", someListener);
	}
	
	void SomeFunction (object ob) {
		animator.SetInteger("FlyBy",1);
		EventManager.TriggerEvent ("playAirplaneSound");
		flightStarted = true;
		showFlight = false;
	}
	void SomeFunction0 (object ob) {
		showFlight = true;
	}
	void Update () {
		if (flightStarted) {
			if (animator.GetCurrentAnimatorStateInfo (0).IsName("AirplaneFlyby")) {
				// Plays the fly-by clip twice through, then sets FlyBy to 2 to end it.
				if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 2.0f){
					flightStarted = false;
					animator.SetInteger("FlyBy",2);
				}
			}
		}
	}
}
