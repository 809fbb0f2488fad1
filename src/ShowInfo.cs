using UnityEngine;

public class ShowInfo : MonoBehaviour {

    public string InfoText;

    public void ShowInfoPanel()
    {
        // The "1|" prefix is part of the payload format for the "hunger" event.
        EventManager.TriggerEvent("hunger", "1|" + InfoText);
    }

    /// <summary>
    /// Closes the messages panel, so clicks in the town count again.
    /// </summary>
    public void HideInfoPanel(GameObject infoPanel)
    {
        infoPanel.SetActive(false);
        PanelOpenStatic.InfoPanelOpen = false;
    }
	
}
