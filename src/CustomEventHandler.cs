/*
 * Handles two random-outcome events. Each handler draws 0 or 1 with equal odds, changes the
 * current player's pleasure, requests a sound and a balloon message through EventManager, and then
 * raises "statusChange" so displays show the new value. The subscriptions last from OnEnable to
 * OnDisable.
 */
using UnityEngine;

public class CustomEventHandler : MonoBehaviour {

    void Awake(){
		
	}
	
	void OnEnable(){
		// Listeners are keyed by these literal strings, not by the method names, so senders must
		// use exactly the same spelling.
		EventManager.StartListening("Elfemeterschiesseng", Elfemeterschiessen);
		EventManager.StartListening("Routineuntersuchung", Routineuntersuchung);
	}
	
	void OnDisable(){
		EventManager.StopListening("Elfemeterschiesseng", Elfemeterschiessen);
		EventManager.StopListening("Routineuntersuchung", Routineuntersuchung);
	}
	
	private void Elfemeterschiessen(object ob) {
        System.Random rn = new System.Random();
        int matched = rn.Next(2);
		string message;
		int gain = 0;
        // 0 loses 5 pleasure and 1 gains 5, so the expected change is zero.
        if (matched == 0) {
			message = "Ahhh... leider hast du verloren ";
            gain = -5;
			EventManager.TriggerEvent("playDisappointedCrowdSound",null);
        }else{
        	message = "Jaaaa! Du hast gewonnen!!!";
			EventManager.TriggerEvent("playGolSound",null);
			gain = 5;
		}
		Game.CurrentTurn.Player.addPleasure(gain);
		EventManager.TriggerEvent("baloonChange", message);
		EventManager.TriggerEvent("statusChange", null);
    }
	
	private void Routineuntersuchung(object ob) {
        System.Random rn = new System.Random();
        int matched = rn.Next(2);
        
		string message;
		int gain = 0;
        // 0 gains 10 and 1 loses 5, an average of +2.5 per call.
        if (matched == 0) {
			message = "Wie immer alles in Ordnung";
            gain = 10;
			EventManager.TriggerEvent("playJuhuSound",null);
        }else{
			message = "Oje, da müssen wir bohren, aber wie sie wissen tut es bei uns nicht weh";
			EventManager.TriggerEvent("playDentistSound",null);
			gain = -5;
		}
		Game.CurrentTurn.Player.addPleasure(gain);
		EventManager.TriggerEvent("baloonChange", message);
		EventManager.TriggerEvent("statusChange", null);
    }

}
