using UnityEngine;

public class BackgroundClick : MonoBehaviour {

	public Camera cam;
	int number = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//checks for a mouse click on PC based platforms
			if( Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor ||
			    Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer
			   ){
			// Mouse clicks are read only in Windows and macOS players and editors.
			if(Input.GetMouseButtonDown(0)){
				CheckTouch (Input.mousePosition);
			}
		}
		//Checks for a touch display on mobile platforms
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {

			// Home or Menu quits, and Escape is checked only if neither is held. A touch is
			// handled only when none of these keys is down.
			if(Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Menu)){
				//home button or menu button
				Application.Quit();
			}
			else if(Input.GetKey(KeyCode.Escape)){
				Application.LoadLevel("Menu");
			}
			else if (Input.touchCount > 0) {
				// Uses the first finger, only on the frame it begins, so a held touch fires once.
				if(Input.GetTouch (0).phase == TouchPhase.Began){
					CheckTouch (Input.GetTouch (0).position);
				}
			}
		}

		
	  
	}

	void moveCar(){

	}
	
	
	//function that determines if there is a collision between the touch point and a GameObject
	//If there is, then the script attached to the GameObject, if its touchable, will trigger its touch event
	void CheckTouch(Vector3 pos){
		Ray ray = cam.ScreenPointToRay (pos);
		RaycastHit hit;
		// On a miss, hit keeps its default with a null collider, which the next check rejects.
		Physics.Raycast (ray, out hit);
		// Touches are ignored while an info panel is open and on the object named "Cube".
		// SendMessage by default expects a receiver for OnTouchEvent.
		if(PanelOpenStatic.InfoPanelOpen == false && hit.collider != null && !hit.collider.name.Equals("Cube")){
			hit.collider.SendMessage("OnTouchEvent");
		}
	}
}
