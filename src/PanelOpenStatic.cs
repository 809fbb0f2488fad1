using UnityEngine;

/// <summary>
/// The state of the panels shared by all scripts: which panel is open or opening, the entity of the
/// building visited, and a bonus chain waiting to be shown.
/// </summary>
public static class PanelOpenStatic
{
    public static bool PanelOpen;
    public static bool InfoPanelOpen;
    public static bool moving;
    public static bool closing;
    public static string entity;
    public static GameObject personImage;
    public static BonusAction achievement;

    private static GameObject currentPanel;

    public static void setCurrentPanel(GameObject panel)
    {
        currentPanel = panel;
    }

    public static GameObject getCurrentPanel()
    {
        return currentPanel;
    }
}
