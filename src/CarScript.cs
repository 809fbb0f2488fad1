using UnityEngine;
using UnityEngine.Events;

/* CarScript determines its activation upon the agreement on the
 * player sprite and the car name. Casting and updating the location of the car 2d sprie
 * are the respsonibilities of CarScript.
 */
public class CarScript : MonoBehaviour {

	public Transform target;

	private Animator animator;

	public NavMeshAgent myAgent;

	private long activationTime;

	// indicator of active state
	private bool active = false;

	/* Needed to avoid car going back and forth on collision with other agents.
	 * Remembers last direction towards which it was headed.
	 */
	private int lastDirectionState = 0;

	public string playerCarName;
	private bool initialPositionChecked = false;

	private UnityAction<object> playerSpriteChangeListener;
	private UnityAction<object> initPlayerListener;
	private UnityAction<object> weekendListener;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		if (Game.CurrentTurn != null && Game.CurrentTurn.Player.CurrentCar != null) {
			PlayerSpriteChanged(Game.CurrentTurn.Player.CurrentCar.name);
		}
	}

	void Awake(){
		playerSpriteChangeListener = new UnityAction<object> (PlayerSpriteChanged);
		weekendListener = new UnityAction<object> (WeekendStarted);
		initPlayerListener = new UnityAction<object> (SetToHomePosition);
	}

	void OnEnable(){
		EventManager.StartListening ("playerSpriteChanged", playerSpriteChangeListener);
		EventManager.StartListening("weekend", weekendListener);
		EventManager.StartListening ("initPlayerState", initPlayerListener);
		
	}
	
	void OnDisable(){
		EventManager.StopListening ("playerSpriteChanged", playerSpriteChangeListener);
		EventManager.StopListening ("weekend", weekendListener);
		EventManager.StopListening ("initPlayerState", initPlayerListener);
	}

	/* Checks if the car of this object equals the one that is currently selected.
	 */
	private void PlayerSpriteChanged(object ob){
		// Any non-string payload gives null, which never matches a car name, so the car goes
		// inactive.
		string carName = ob != null && ob.GetType ().Equals (typeof(string)) ? (string)ob : null;
		active = playerCarName.Equals (carName);
		if(active){
			// reset
			this.gameObject.SetActive(false);
			this.gameObject.SetActive(true);
		}
		// 10000 and 9999 are animator Direction values for the active and inactive car.
		int rotation = active ? 10000 : 9999;

		activationTime = ArtificialInteligence2.GetCurrentTimeInMillis ();
		
		animator.SetInteger("Direction", rotation);

		if (active) {
			// Integer division: with timeSaving 0 the speed is 1200 / 200 = 6, with 100 it is 12;
			// a timeSaving of 200 divides by zero.
			myAgent.speed = 1200 / (200 - Game.CurrentTurn.Player.CurrentCar.timeSaving);
			myAgent.angularSpeed = 700;
		}
	}

	/* Checks weather current animation is not visible (hidden).
	 */
	private bool CheckVisibility(){
		// Reads the first clip of layer 0; throws if that layer has no clip playing.
		if (animator.GetCurrentAnimatorClipInfo (0) [0].clip.name.EndsWith ("Hidden")) {
			animator.SetInteger("Direction", 10000);
			activationTime = ArtificialInteligence2.GetCurrentTimeInMillis ();
			return true;
		}
		return false;
	}

	/* Updates the position of the car, the direction it is facing
	 * and makes it use up time if the car is moving (on a leg of the journey).
	 */
	void LateUpdate(){
		/* swiches the visibility of a car per Update call to check whether 
		 * active.
		 */
		if (active && ArtificialInteligence2.GetCurrentTimeInMillis () - activationTime > 1000 && Game.CurrentTurn != null) {
			// checks if this player is active. If not switch the visibility as long as it is not found.
			if(CheckVisibility()){
				return;
			}
			 
			// spend time if moving
			if(myAgent.velocity.sqrMagnitude > 0.2f){
				double velocity = 0.12d;
				if(Game.CurrentTurn.Player.CurrentCar != null){
					// Example: timeSaving 25 gives 0.75 × 0.12 = 0.09 time per frame.
					velocity = ((100d  - Game.CurrentTurn.Player.CurrentCar.timeSaving) / 100d) * velocity;
				}
				Game.CurrentTurn.spendTime(velocity); // gets slower by the car saving level
			}


			// set position
			transform.localPosition = new Vector3(target.localPosition.x, transform.localPosition.y, target.localPosition.z);

			// Set the animation 
			if (destinationReached())
			{
				// The last state is cached so the trigger is not re-sent every frame, which stops
				// flicker on collisions.
				if(!lastDirectionState.Equals(5)){
					animator.SetInteger ("Direction", 5);
					lastDirectionState = 5;
				}
			} 
			else if(myAgent.velocity.z > myAgent.velocity.x && myAgent.velocity.z > 0)
			{
				if(!lastDirectionState.Equals(1)){
					animator.SetInteger("Direction", 1);
					lastDirectionState = 1;
				}
			}
			else if(myAgent.velocity.x >= myAgent.velocity.z && myAgent.velocity.z >= 0)
			{
				if(!lastDirectionState.Equals(2)){
					animator.SetInteger ("Direction", 2);
					lastDirectionState = 2;
				}
			}
			else if(myAgent.velocity.x < 0 && myAgent.velocity.z < 0)
			{
				if(!lastDirectionState.Equals(4)){
					animator.SetInteger ("Direction", 4);
					lastDirectionState = 4;
				}
			}
			else if(myAgent.velocity.z < 0)
			{
				if(!lastDirectionState.Equals(3)){
					animator.SetInteger ("Direction", 3);
					lastDirectionState = 3;
				}
			}
		}
	}

	private void SetToHomePosition(object ob){
		if (active) {
			Vector3 pos = Game.GetHomeDestination();
			// The agent is disabled while teleporting so the navmesh does not pull it back to its
			// old position.
			myAgent.enabled = false;
			target.localPosition = pos;
			transform.position = pos;
			myAgent.transform.position = pos;
			myAgent.enabled = true;
			// Initializing the player also resets the turn's time to 100.
			Game.CurrentTurn.Time = 100;
		}
	}

	/* Move to the destination defined by the Game class.
	 */
	private void WeekendStarted(object ob){
		// Only the active car heads home, and only when it is not already there.
		if (active && !destinationReached ()) {
			myAgent.SetDestination (Game.GetHomeDestination ());
		}
	}
	
	bool destinationReached(){
		// Check if we've reached the destination
		if (!myAgent.pathPending)
		{
			if (myAgent.remainingDistance <= myAgent.stoppingDistance)
			{
				if (!myAgent.hasPath || myAgent.velocity.sqrMagnitude == 0f)
				{
					return true;
				}
			}
		}
		return false;	
	}
}
