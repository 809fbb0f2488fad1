/*
 * Lets the current player type a name: while enabled it sets PanelOpenStatic.PanelOpen and shows
 * "Spieler" with the player id, and SetValue stores a non-empty entry, raises "playerChanged" and
 * hides playerNamePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNamePanel : MonoBehaviour {

    public Text playerLabel;
    public InputField playerNameInput;
    public GameObject playerNamePanel;

	// Use this for initialization
	void Start () {
        if (playerLabel != null)
        {
            playerLabel.text = "Spieler " + Game.CurrentTurn.Player.Id;
        }
	}

    void OnDisable()
    {
        PanelOpenStatic.PanelOpen = false;
    }

    void OnEnable()
    {
        PanelOpenStatic.PanelOpen = true;
        if (playerLabel != null)
        {
            playerLabel.text = "Spieler " + Game.CurrentTurn.Player.Id;
        }
        if (playerNameInput != null)
        {
            // Clearing on each enable keeps the previous player's entry from showing.
            playerNameInput.text = string.Empty;
            playerNameInput.textComponent.text = string.Empty;
        }
    }
	
	public void SetValue()
    {
        if (playerNameInput != null)
        {
            string name = playerNameInput.text;
            if (name != null && name.Length > 0)
            {
                Game.CurrentTurn.Player.Name = name;
                EventManager.TriggerEvent("playerChanged", null);
                playerNamePanel.SetActive(false);
                PanelOpenStatic.InfoPanelOpen = false;
            }
            else
            {
                // An empty entry leaves the panel open and appends a prompt to the label instead.
                playerLabel.text = "Spieler " + Game.CurrentTurn.Player.Id + ", bitte Name eintragen!";
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
