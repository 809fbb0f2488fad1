/*
 * Each click gives the current player 5 pleasure for 10 time units, with no time check first, then
 * raises balloon, training-sound and status-refresh events.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingButton : MonoBehaviour {

    public Button button;
	// Use this for initialization
	void Start () {
        button.onClick.AddListener(() => { DoWork(); });
	}

    void DoWork()
    {
        Game.CurrentTurn.Player.addPleasure(5);
        Game.CurrentTurn.spendTime(10);
        EventManager.TriggerEvent("baloonChange", "Du wirst von Einheit zu Einheit besser.");
        EventManager.TriggerEvent("playBallTrainingSound", null);
        EventManager.TriggerEvent("statusChange", null);
    }
}
