using UnityEngine;

/// <summary>
/// The Menu scene: starts a new game with the players and goals the scene sets, or continues the
/// saved game, and then loads the town.
/// </summary>
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Human players, 1 to 4.
    /// </summary>
    public int humanPlayers = 1;
    public bool computerPlayer = true;
    public double moneyGoal = 5000;
    public int businessGoal = 100;
    public int pleasureGoal = 100;

    private string levelName = "Town";

    public void NewGameEvent()
    {
        Game.NewGame(humanPlayers, computerPlayer, moneyGoal, businessGoal, pleasureGoal);
        Application.LoadLevel(levelName);
    }

    /// <summary>
    /// Without a saved game the menu stays.
    /// </summary>
    public void ContinueGameEvent()
    {
        if (Game.LoadGame())
        {
            Application.LoadLevel(levelName);
        }
    }
}
