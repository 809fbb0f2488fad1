using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The state of the running game: the players and whose turn it is, the round, the goals, the data
/// of the town, and the save game.
/// </summary>
public static class Game
{
    public static Turn CurrentTurn;
    public static List<Player> Players;
    /// <summary>
    /// The player on turn: 0 blue, 1 red, 2 green, 3 yellow; a computer player is the last one.
    /// </summary>
    public static int currentPlayerPositionInList;
    /// <summary>
    /// The round, counted from 1 on; it grows when the turn goes back to the first player.
    /// </summary>
    public static int CurrentTurnNumber = 1;

    public static double MoneyGoal;
    public static int BusinessGoal;
    public static int PleasureGoal;

    public static float PositionX;
    public static float PositionY;
    public static float PositionZ;
    public static double CurrentTime;

    public static EntityList Entities;
    public static BonusActionList BonusActions;
    public static Animator playerAnimator;

    private static bool computerPlayer;

    private const string ApartmentBuilding = "Apartment";
    private const string HouseBuilding = "House";
    private static readonly Vector3 apartmentDoor = new Vector3(-15.5f, 0, -4.5f);
    private static readonly Vector3 houseDoor = new Vector3(-20.5f, 0, -6.5f);

    /// <summary>
    /// A new game: the human players with ids from 1 on, the computer's as the last, the first
    /// player on turn in round 1, and the data of the town.
    /// </summary>
    public static void NewGame(int humanPlayers, bool withComputer, double moneyGoal, int businessGoal, int pleasureGoal)
    {
        Players = new List<Player>();
        for (int id = 1; id <= humanPlayers + (withComputer ? 1 : 0); id++)
        {
            Players.Add(new Player(id));
        }
        computerPlayer = withComputer;
        MoneyGoal = moneyGoal;
        BusinessGoal = businessGoal;
        PleasureGoal = pleasureGoal;
        currentPlayerPositionInList = 0;
        CurrentTurnNumber = 1;
        CurrentTurn = new Turn(Players[0]);
        LoadData();
    }

    /// <summary>
    /// Continues the game SaveGame wrote; false when there is none.
    /// </summary>
    public static bool LoadGame()
    {
        if (!File.Exists(SaveFilePath()))
        {
            return false;
        }
        SavedGame saved;
        using (FileStream file = File.OpenRead(SaveFilePath()))
        {
            saved = (SavedGame)new DataContractSerializer(typeof(SavedGame)).ReadObject(file);
        }
        Players = saved.players.ConvertAll(player => player.GetPlayer());
        currentPlayerPositionInList = saved.currentPlayerPositionInList;
        CurrentTurnNumber = saved.currentTurnNumber;
        MoneyGoal = saved.moneyGoal;
        BusinessGoal = saved.businessGoal;
        PleasureGoal = saved.pleasureGoal;
        computerPlayer = saved.computerPlayer;
        PositionX = saved.positionX;
        PositionY = saved.positionY;
        PositionZ = saved.positionZ;
        CurrentTime = saved.currentTime;
        CurrentTurn = new Turn(Players[currentPlayerPositionInList]);
        LoadData();
        return true;
    }

    private static void LoadData()
    {
        Entities = Load<EntityList>("Data/entities");
        BonusActions = Load<BonusActionList>("Data/bonusActions");
    }

    private static T Load<T>(string resource)
    {
        return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(Resources.Load<TextAsset>(resource).text));
    }

    /// <summary>
    /// True once the given number of rounds has passed since the round lastTurnNumber.
    /// </summary>
    public static bool TurnsElapsed(int lastTurnNumber, int turns)
    {
        return CurrentTurnNumber - lastTurnNumber >= turns;
    }

    public static bool IsComputerOnTurn()
    {
        return computerPlayer && Players != null && currentPlayerPositionInList == Players.Count - 1;
    }

    /// <summary>
    /// Hands the turn to the next player, counts the round when the first player is on turn again,
    /// charges the new player's last turn (from round 2 on, when that player has had one) and tells
    /// the figure, the car, the computer and the HUD.
    /// </summary>
    public static void EndTurn()
    {
        currentPlayerPositionInList = (currentPlayerPositionInList + 1) % Players.Count;
        if (currentPlayerPositionInList == 0)
        {
            CurrentTurnNumber++;
        }
        CurrentTurn = new Turn(Players[currentPlayerPositionInList]);
        if (CurrentTurnNumber > 1)
        {
            CurrentTurn.Player.OpenTurn();
        }
        EventManager.TriggerEvent("playerSpriteChanged", CurrentTurn.Player.GetCarName());
        EventManager.TriggerEvent("initPlayerState", null);
        EventManager.TriggerEvent("playerChanged", null);
    }

    /// <summary>
    /// The player on turn is above all three goals.
    /// </summary>
    public static bool isFinished()
    {
        Player player = CurrentTurn.Player;
        return player.Money > MoneyGoal && player.Business > BusinessGoal && player.Pleasure > PleasureGoal;
    }

    /// <summary>
    /// Another player has chosen the avatar (1-7).
    /// </summary>
    public static bool IsAvatarUsed(int avatarId)
    {
        return Players.Exists(player => player != CurrentTurn.Player && player.SpriteImageId == avatarId);
    }

    public static int GetFirstUnusedAvatarId()
    {
        for (int avatarId = 1; avatarId <= 7; avatarId++)
        {
            if (!IsAvatarUsed(avatarId))
            {
                return avatarId;
            }
        }
        return 0;
    }

    /// <summary>
    /// The building is where the player on turn works: the employer begins or ends with its name.
    /// </summary>
    public static bool IsLocationWork(string entity)
    {
        string employer = CurrentTurn.Player.Employer;
        return entity != null && employer != null && (employer.StartsWith(entity) || employer.EndsWith(entity));
    }

    /// <summary>
    /// The building is the Hochschule and the player on turn is studying.
    /// </summary>
    public static bool IsLocationEducation(string entity)
    {
        return "Hochschule".Equals(entity) && CurrentTurn.Player.CurrentEducation != null;
    }

    /// <summary>
    /// Of the two home buildings only the player's home can be walked to: the house when the home
    /// is a house, else the apartment.
    /// </summary>
    public static bool IsDestinationAvailable(string buildingName)
    {
        bool house = CurrentTurn.Player.IsCurrentHomeHouse();
        return !(buildingName == HouseBuilding && !house || buildingName == ApartmentBuilding && house);
    }

    public static Vector3 GetHomeDestination()
    {
        return CurrentTurn.Player.IsCurrentHomeHouse() ? houseDoor : apartmentDoor;
    }

    public static void SaveGame()
    {
        SavedGame saved = new SavedGame();
        saved.players = Players.ConvertAll(player => new PlayerSerializable(player));
        saved.currentPlayerPositionInList = currentPlayerPositionInList;
        saved.currentTurnNumber = CurrentTurnNumber;
        saved.moneyGoal = MoneyGoal;
        saved.businessGoal = BusinessGoal;
        saved.pleasureGoal = PleasureGoal;
        saved.computerPlayer = computerPlayer;
        saved.positionX = PositionX;
        saved.positionY = PositionY;
        saved.positionZ = PositionZ;
        saved.currentTime = CurrentTime;
        using (FileStream file = File.Create(SaveFilePath()))
        {
            new DataContractSerializer(typeof(SavedGame)).WriteObject(file, saved);
        }
    }

    private static string SaveFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "savegame.xml");
    }

    /// <summary>
    /// What SaveGame writes: the players, whose turn, the round, the goals, the computer, and the
    /// figure's position and time.
    /// </summary>
    [Serializable]
    private class SavedGame
    {
        public List<PlayerSerializable> players;
        public int currentPlayerPositionInList;
        public int currentTurnNumber;
        public double moneyGoal;
        public int businessGoal;
        public int pleasureGoal;
        public bool computerPlayer;
        public float positionX;
        public float positionY;
        public float positionZ;
        public double currentTime;
    }
}
