/*
 * End-to-end tests that drive the game through Host: they start the menu scene, press buttons,
 * click buildings, advance frames and read what is on screen. NewGame walks through the start
 * screens with a typed player name. Do runs script lines and fails on the first one the host
 * rejects, and Baloon reads the speech bubble text. The tests then check Game and Player state,
 * including that leaving to the menu and continuing brings back the same turn.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game as a player runs it: the host's scenes, clicks and frames.
/// </summary>
public class TownTests
{
    private static void NewGame(int humans, bool computer)
    {
        // Each game saves into its own temporary folder, and 0.2 seconds of frames let each screen
        // load before the next input.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Scenes.humanPlayers = humans;
        Scenes.computerPlayer = computer;
        Host.Start();
        Assert.True(Host.Press("Neues Spiel"));
        Host.Frames(0.2);
        Host.Type("Anna");
        Assert.True(Host.Press("OK"));
        Host.Frames(0.2);
    }

    private static void Do(params string[] lines)
    {
        // The rejected line becomes the assertion message.
        foreach (string line in lines) Assert.True(Host.Command(line), line);
    }

    private static string Baloon()
    {
        // Single fails if no balloon, or more than one, is on screen.
        return Host.Screen().Where(p => p.Key.EndsWith("/Baloon")).Select(p => p.Value).Single();
    }

    [Fact]
    public void DataHoldsEveryBuildingTheScriptsName()
    {
        Game.NewGame(1, false, 1000, 10, 10);
        string[] names = { "Hochschule", "Zuhause", "Valnebex", "Bestax", "Teleservice", "Quartier", "Restaurant", "Paessens",
            "FC Kleve", "Schwannenburg", "Weezee", "Clever Clean Waschstraße", "Wirtschaftsförderung Kreis Kleve", "Kino", "KKH",
            "Sparkasse", "Haushaltgeschäft", "Teamsports Hasselt", "Aldavel", "Dr. Morlin", "Zenrafen", "Velriza" };
        // Every listed building must have a welcome text, while an unknown name gives null.
        foreach (string name in names) Assert.NotNull(Game.Entities.GetEntity(name).welcomeText);
        Assert.Null(Game.Entities.GetEntity("Nirgendwo"));
        Assert.Equal(8, Game.BonusActions.actions.Count);
        // The job is the first child of the employer entry under Valnebex, and its outfit must
        // match the second item sold at Zenrafen.
        Item job = Game.Entities.GetEntity("Valnebex").items.Find(i => i.name == "Clever Clean Waschstraße").children[0];
        Assert.Equal("Waschstraßenoperater", job.name);
        Assert.Equal(Game.Entities.GetEntity("Zenrafen").items[1].name, job.workOutfit);
        Assert.Equal("bankaccount", Game.Entities.GetEntity("Velriza").items[0].type);
    }

    [Fact]
    public void APlayerBuysTakesAJobStudiesAndContinuesAfterTheMenu()
    {
        NewGame(2, true);
        // Two humans plus the computer make three players.
        Assert.Equal(3, Game.Players.Count);
        Assert.Equal("Anna", Game.CurrentTurn.Player.Name);
        Do("click Restaurant", "press Pizza");
        Assert.True(Baloon() == "Lecker!" || Baloon() == "Die beste Pizza in Kleve!");
        Do("press Schließen", "click Zenrafen", "press Arbeitsoverall", "press Schließen",
            "click Velriza", "press Girokonto", "press Schließen", "wait 10",
            "click Valnebex", "press Clever Clean Waschstraße", "press Waschstraßenoperater");
        Assert.Equal("Willkommen bei Clever Clean! Arbeiten kannst du in der Waschstraße.", Baloon());
        Do("press Schließen", "click Clever Clean Waschstraße", "press Arbeiten", "press Schließen",
            "click Hochschule", "press Fachabitur", "press Lernen");
        Player player = Game.CurrentTurn.Player;
        Assert.Equal("Sehr gut! Noch 15 Stunden.", Baloon());
        Assert.True(player.TurnMealDone && player.HasBankAccount);
        Assert.Equal("Clever Clean Waschstraße", player.Employer);
        // The expression as written comes to 878.
        Assert.Equal(1000 - 12 - 40 - 10 + 40 - 100, player.Money);
        double money = player.Money, time = Game.CurrentTurn.Time;
        int business = player.Business, pleasure = player.Pleasure;
        // Snapshot of the turn before leaving for the menu; after continuing, the marker position
        // is compared as text.
        Vector3 position = Host.Find("PlayerTarget").transform.position;

        Do("press Menü");
        Assert.Equal("Menu", Application.loadedLevelName);
        // Continue loads the save, and the wait lets the town scene settle.
        Do("press Weiter", "wait 1.5");
        Player loaded = Game.CurrentTurn.Player;
        Assert.Equal(new[] { money, business, pleasure, time }, new[] { loaded.Money, loaded.Business, loaded.Pleasure, Game.CurrentTurn.Time });
        Assert.Equal("Anna", loaded.Name);
        Assert.Equal("Waschstraßenoperater", loaded.Position.name);
        Assert.Equal("Fachabitur", loaded.CurrentEducation.name);
        // The progress of 5 from the first study session survives the reload.
        Assert.Equal(5, loaded.EducationProgress);
        Assert.True(loaded.TurnMealDone && loaded.HasBankAccount && loaded.HasWorkOutfit("Arbeitsoverall"));
        Assert.Equal(1, Game.CurrentTurnNumber);
        Assert.Equal(0, Game.currentPlayerPositionInList);
        Assert.Equal(position.ToString(), Host.Find("PlayerTarget").transform.position.ToString());
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void ContinueWithoutASaveStaysInTheMenu()
    {
        // An empty temporary folder holds no save, so continue has nothing to load.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Host.Start();
        Do("press Weiter");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheComputerPlaysItsTurnAndHandsItBack()
    {
        NewGame(1, true);
        // Spending the turn's 100 time ends it. Settle then runs the computer's whole turn until
        // the human is back in round 2 with the home panel open.
        Game.CurrentTurn.spendTime(100);
        Host.Settle();
        Assert.True(Host.Find("PanelHome").activeSelf);
        Do("press Schließen");
        Player computer = Game.Players[1];
        Assert.False(Game.IsComputerOnTurn());
        Assert.Equal(2, Game.CurrentTurnNumber);
        Assert.True(computer.HasBankAccount);
        Assert.True(computer.HasWorkOutfit("Arbeitsoverall"));
        Assert.Equal("Clever Clean Waschstraße", computer.Employer);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void TheMenuGridLaysOutOneFieldPerPlayer()
    {
        Scenes.humanPlayers = 2;
        Scenes.computerPlayer = true;
        Host.Start();
        // Each field is 200 by 100: two fields fill the first row, and the third starts the second
        // row on the left.
        string[] fields = Host.Screen().Where(p => p.Key.Contains(" item at ")).Select(p => p.Value).ToArray();
        Assert.Equal(new[] { "Feld (-200.00, 0.00) bis (0.00, 100.00)", "Feld (0.00, 0.00) bis (200.00, 100.00)",
            "Feld (-200.00, -100.00) bis (0.00, 0.00)" }, fields);
    }

    [Fact]
    public void TheInfoPanelClosesAndTrainingAndTheShootoutPlayTheirSounds()
    {
        NewGame(1, false);
        Do("press Info");
        Assert.True(Host.Find("InfoPanel") != null && PanelOpenStatic.InfoPanelOpen);
        // The town left for the menu and continued hears each event once.
        Do("press OK", "press Menü", "press Weiter", "wait 1.5", "click FC Kleve", "press Trainieren");
        Assert.Equal("Du wirst von Einheit zu Einheit besser.", Baloon());
        // Clearing the played list first lets Single see only the shootout's sound; both the win
        // outcome and the loss outcome are accepted.
        AudioSource.played.Clear();
        Do("press Elfmeterschießen");
        Assert.Contains(Baloon(), new[] { "Jaaaa! Du hast gewonnen!!!", "Ahhh... leider hast du verloren " });
        Assert.Contains(AudioSource.played.Single(), new[] { "gol", "disappointedCrowd" });
    }
}
