/*
 * Tests for the rules held by Player and Game and for saving and event dispatch. Each test builds
 * its state through Fixture.Start or Game.NewGame, then checks the results of direct calls. Game
 * keeps players, round, turn and goals in static members, so each test first resets what it needs,
 * and some also clear shared statics at the end. Recorder instances catch the named events a call
 * triggers, so tests can check which events fire, in what order and with which payload.
 */
using System.Collections.Generic;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void MoneyRefusesDebitsBelowZeroAndKeepsWholeCents()
    {
        // A new player starts with 1000; a debit of 1000.01 would take the balance below zero, so
        // it is refused and the balance stays at 1000.
        Player player = new Player(1);
        Assert.False(player.addMoney(-1000.01));
        Assert.Equal(1000, player.Money);
        // 1000 - 0.239 is 999.761, and the balance is kept in whole cents, so 999.76 is expected.
        Assert.True(player.addMoney(-0.239));
        Assert.Equal(999.76, player.Money);
    }

    [Fact]
    public void DiscountIsUsedInsteadOfPayingAndASingleUseOneIsSpent()
    {
        Player player = new Player(1);
        // As the later hasDiscount checks show, the entry added with the |0 suffix is gone after
        // one use, while the plain entry stays.
        player.addDiscount("Gutschein|0");
        player.addDiscount("Kundenkarte");
        // Paying with a held discount returns true without touching the balance, so two debits of
        // 300 leave it at 1000.
        Assert.True(player.addMoney(-300, "Gutschein"));
        Assert.True(player.addMoney(-300, "Kundenkarte"));
        Assert.Equal(1000, player.Money);
        Assert.False(player.hasDiscount("Gutschein"));
        Assert.True(player.hasDiscount("Kundenkarte"));
        // Once the single-use discount is spent, the same call pays from cash: 1000 - 300 = 700.
        Assert.True(player.addMoney(-300, "Gutschein"));
        Assert.Equal(700, player.Money);
    }

    [Fact]
    public void CourseEndsAtItsHoursAndRaisesItsDisciplineOnce()
    {
        Player player = new Player(1);
        // Here businessPenalty works as the course length: 5 of 10 gives the 0.5 progress, and the
        // second 5 completes the course.
        player.CurrentEducation = new Item { skillLevel = 201, businessPenalty = 10 };
        // Before the course is finished, only its own level counts as next; after completion, 202
        // becomes next.
        Assert.True(player.IsNextLevel(201));
        Assert.False(player.IsNextLevel(202));
        Assert.False(player.addEducationProgress(5));
        Assert.Equal(0.5f, player.getEducationProgressValue());
        Assert.True(player.addEducationProgress(5));
        // Finishing level 201 sets EducationLevels[2] to 1, which HasEducationLevel(201) then
        // reads.
        Assert.Equal(1, player.EducationLevels[2]);
        Assert.True(player.HasEducationLevel(201));
        Assert.True(player.IsNextLevel(202));
    }

    [Fact]
    public void JobsWithoutSkillAreOfferedOnlyWhenNoSkilledJobFits()
    {
        Player player = new Player(1);
        // The employer's children are the offered jobs, and the filtered result keeps their list
        // order; only Helfer has no skillNeeded.
        Item employer = new Item { children = new List<Item> {
            new Item { name = "Helfer" }, new Item { name = "Leiter", skillNeeded = 101 },
            new Item { name = "Techniker", skillNeeded = 9901 } } };
        Assert.Equal(new[] { "Helfer" }, player.FilterJobs(employer).ConvertAll(j => j.name));
        // Once one slot makes Techniker reachable, the unskilled Helfer is dropped; setting the
        // slot for Leiter then adds it ahead of Techniker, in list order.
        player.EducationLevels[3] = 1;
        Assert.Equal(new[] { "Techniker" }, player.FilterJobs(employer).ConvertAll(j => j.name));
        player.EducationLevels[0] = 1;
        Assert.Equal(new[] { "Leiter", "Techniker" }, player.FilterJobs(employer).ConvertAll(j => j.name));
    }

    [Fact]
    public void OpenTurnChargesHungerErrandsRentAndCredit()
    {
        Player player = Fixture.Start(1)[0];
        Game.CurrentTurnNumber = 4;
        player.Pleasure = 50;
        player.CurrentHome = new Item { value = -100, pleasureGain = 3 };
        player.RemainingCredit = 50;
        // The recorder hears only hunger and creditPaid, so any other events OpenTurn raises do
        // not affect the order check: hunger must come before the credit payment.
        using (Recorder recorder = new Recorder("hunger", "creditPaid"))
        {
            player.OpenTurn();
            Assert.Equal(new[] { "hunger", "creditPaid" }, recorder.Events);
        }
        // No meal -10 and the house +3; the tax check is 3 rounds late (-200), rent -100, credit -50.
        Assert.Equal(43, player.Pleasure);
        Assert.Equal(650, player.Money);
        Assert.Equal(0, player.RemainingCredit);
    }

    [Fact]
    public void OpenTurnEvictsWhoCannotPayTheRentAndRepaysCreditOnlyFromCash()
    {
        Player player = Fixture.Start(1)[0];
        // With the meal marked done, no hunger event should fire, and the 30 in cash cannot cover
        // the 100 rent.
        player.TurnMealDone = true;
        player.Pleasure = 20;
        player.Money = 30;
        player.CurrentHome = new Item { value = -100, pleasureGain = 3 };
        player.RemainingCredit = 120;
        using (Recorder recorder = new Recorder("homeChanged", "hunger"))
        {
            player.OpenTurn();
            Assert.Equal(new[] { "homeChanged" }, recorder.Events);
        }
        // Eviction clears the home and raises homeChanged. The 30 in cash goes to the credit (120
        // - 30 = 90), leaving money at 0, and pleasure falls by 5.
        Assert.Null(player.CurrentHome);
        Assert.Equal(15, player.Pleasure);
        Assert.Equal(0, player.Money);
        Assert.Equal(90, player.RemainingCredit);
        // OpenTurn clears the meal flag for the new turn.
        Assert.False(player.TurnMealDone);
    }

    [Fact]
    public void WorkshopPenaltyComesAfterFifteenRounds()
    {
        Player player = Fixture.Start(1)[0];
        // With the tax and dental checks set to the current round and the meal done, the workshop
        // charge is the only cost left: 1000 - 200 = 800.
        player.LastTaxCheckTurnNumber = 16;
        player.LastDentalCheckTurnNumber = 16;
        player.TurnMealDone = true;
        Game.CurrentTurnNumber = 16;
        using (Recorder recorder = new Recorder("hunger"))
        {
            player.OpenTurn();
            // The workshop warning arrives as the first payload of the hunger event, with a 0|
            // prefix before its text.
            Assert.Equal("0|Schon 15 Runden wurde die Workshop bei Bestax nicht gemacht! (Geld -200)", recorder.Payloads[0]);
        }
        Assert.Equal(800, player.Money);
    }

    [Fact]
    public void BonusChainCompletesWithItsSecondTaskInTheSameTurnOnly()
    {
        Player player = Fixture.Start(1)[0];
        // A single chain: task1 matches by item type, and task2 is met by the leisure item named
        // Kinoabend.
        Game.BonusActions = new BonusActionList { actions = new List<BonusAction> {
            new BonusAction { id = 1, task1 = "type|meal", task2 = "Kino%", pleasureGain = 10 } } };
        Item meal = new Item { name = "Pizza", type = "meal" };
        Item film = new Item { name = "Kinoabend", type = "leisure" };
        Assert.True(player.CheckItemForBonusAction(meal));
        // Opening a turn drops the progress made with the meal, so the film alone does not
        // complete the chain.
        player.OpenTurn();
        Assert.False(player.CheckItemForBonusAction(film));
        Assert.True(player.CheckItemForBonusAction(meal));
        // A meal and then the film in the same turn complete the chain and publish the action
        // through PanelOpenStatic.achievement; after that, the finished chain no longer reacts to
        // its first task.
        Assert.True(player.CheckItemForBonusAction(film));
        Assert.Same(Game.BonusActions.actions[0], PanelOpenStatic.achievement);
        Assert.False(player.CheckItemForBonusAction(meal));
        // achievement is static, so it is cleared for later tests.
        PanelOpenStatic.achievement = null;
    }
}

public class GameTests
{
    [Fact]
    public void EndTurnHandsOnCountsTheRoundAndOpensTheNextTurn()
    {
        Player[] players = Fixture.Start(2);
        // Both players start at pleasure 30, so a hunger charge shows up as a drop.
        players[0].Pleasure = 30;
        players[1].Pleasure = 30;
        using (Recorder recorder = new Recorder("hunger", "playerSpriteChanged", "initPlayerState", "playerChanged"))
        {
            // Handing the turn to the second player in round 1 raises no hunger, and the new turn
            // starts with 100 time.
            Game.EndTurn();
            Assert.Equal(new[] { "playerSpriteChanged", "initPlayerState", "playerChanged" }, recorder.Events);
            Assert.Same(players[1], Game.CurrentTurn.Player);
            Assert.Equal(1, Game.CurrentTurnNumber);
            Assert.Equal(30, players[1].Pleasure);
            Assert.Equal(100, Game.CurrentTurn.Time);
            // Wrapping back to the first player counts round 2. Its opening charges hunger first,
            // since Events[3] is the first event of this second call.
            Game.EndTurn();
            Assert.Equal("hunger", recorder.Events[3]);
        }
        Assert.Same(players[0], Game.CurrentTurn.Player);
        Assert.Equal(2, Game.CurrentTurnNumber);
        // Pleasure falls from 30 to 15. With the round at 2, one round has passed since round 1,
        // but not two.
        Assert.Equal(15, players[0].Pleasure);
        Assert.True(Game.TurnsElapsed(1, 1));
        Assert.False(Game.TurnsElapsed(1, 2));
    }

    [Fact]
    public void FinishedOnlyAboveAllThreeGoals()
    {
        Player player = Fixture.Start(1)[0];
        Game.MoneyGoal = 1000;
        Game.BusinessGoal = 10;
        Game.PleasureGoal = 10;
        // Every value must be strictly above its goal, so pleasure equal to its goal of 10 is not
        // enough.
        player.Money = 1001;
        player.Business = 11;
        player.Pleasure = 10;
        Assert.False(Game.isFinished());
        player.Pleasure = 11;
        Assert.True(Game.isFinished());
    }

    [Fact]
    public void OnlyTheHomeOfThePlayerIsADestination()
    {
        Player player = Fixture.Start(1)[0];
        // Without a home, the apartment is the destination and the house is not.
        Assert.True(Game.IsDestinationAvailable("Apartment"));
        Assert.False(Game.IsDestinationAvailable("House"));
        UnityEngine.Vector3 apartment = Game.GetHomeDestination();
        // Setting a home item swaps the two, other locations stay available, and the home
        // destination moves.
        player.CurrentHome = new Item { type = "home", pleasureGain = 3 };
        Assert.True(Game.IsDestinationAvailable("House"));
        Assert.False(Game.IsDestinationAvailable("Apartment"));
        Assert.True(Game.IsDestinationAvailable("Sparkasse"));
        Assert.NotEqual(apartment.x, Game.GetHomeDestination().x);
    }

    [Fact]
    public void WorkAndStudyLocationsFollowEmployerAndCourse()
    {
        Player player = Fixture.Start(1)[0];
        player.Employer = "Clever Clean Waschstraße";
        // A shortened form of the employer name also counts as the work location; another location
        // does not.
        Assert.True(Game.IsLocationWork("Clever Clean Waschstraße"));
        Assert.True(Game.IsLocationWork("Clever Clean"));
        Assert.False(Game.IsLocationWork("Bestax"));
        // The study location opens once any CurrentEducation is set, even an empty item.
        Assert.False(Game.IsLocationEducation("Hochschule"));
        player.CurrentEducation = new Item();
        Assert.True(Game.IsLocationEducation("Hochschule"));
    }

    [Fact]
    public void AvatarsTakenByOthersAreUsed()
    {
        Player[] players = Fixture.Start(2);
        players[1].SpriteImageId = 1;
        players[0].SpriteImageId = 2;
        // The first player is on turn, and only other players' avatars count as used, so that
        // player's own id 2 is the first unused one.
        Assert.True(Game.IsAvatarUsed(1));
        Assert.False(Game.IsAvatarUsed(2));
        Assert.Equal(2, Game.GetFirstUnusedAvatarId());
    }
}

public class SaveGameTests
{
    [Fact]
    public void ContinueGivesBackThePlayersWhoseTurnTheRoundAndThePlace()
    {
        // A fresh temporary folder keeps this save apart from the files of other tests.
        UnityEngine.Application.persistentDataPath = System.IO.Directory.CreateTempSubdirectory().FullName;
        // One human plus a computer player; Players[1] is the computer, with id 2.
        Game.NewGame(1, true, 500, 5, 6);
        Player player = Game.Players[1];
        player.Pleasure = 12;
        player.Business = 7;
        player.Money = 321.5;
        player.HasPassport = player.HasDriversLicence = player.HasCarInsurance = true;
        player.CurrentHome = new Item { name = "Haus", type = "home", value = -300, pleasureGain = 5 };
        player.CurrentCar = new Item { name = "Kleinwagen", turnValue = -20, consumedText = new[] { "Gute Fahrt" } };
        player.Position = new Item { name = "Waschstraßenoperater", value = 40 };
        player.Employer = "Clever Clean Waschstraße";
        player.LastTaxCheckTurnNumber = 2;
        Game.CurrentTurnNumber = 3;
        // Position 1 puts the computer on turn at save time.
        Game.currentPlayerPositionInList = 1;
        Game.PositionX = 1.5f;
        Game.CurrentTime = 42;
        Game.SaveGame();
        // A different new game overwrites the static values, so the asserts can only pass if
        // LoadGame restores them from the file.
        Game.NewGame(2, false, 0, 0, 0);

        Assert.True(Game.LoadGame());
        Player loaded = Game.CurrentTurn.Player;
        Assert.Equal(new[] { 2, 7, 12, 3, 2 }, new[] { loaded.Id, loaded.Business, loaded.Pleasure, Game.CurrentTurnNumber, loaded.LastTaxCheckTurnNumber });
        Assert.Equal(321.5, loaded.Money);
        // The bank account was never set and must still load as false.
        Assert.True(loaded.HasPassport && loaded.HasDriversLicence && loaded.HasCarInsurance && !loaded.HasBankAccount);
        Assert.True(loaded.IsCurrentHomeHouse());
        Assert.Equal(-300, loaded.CurrentHome.value);
        Assert.Equal("Gute Fahrt", loaded.CurrentCar.consumedText[0]);
        Assert.Equal("Clever Clean Waschstraße", loaded.Employer);
        Assert.True(Game.IsComputerOnTurn());
        Assert.Equal(new object[] { 500.0, 5, 6, 1.5f, 42.0 }, new object[] { Game.MoneyGoal, Game.BusinessGoal, Game.PleasureGoal, Game.PositionX, Game.CurrentTime });
        // PositionX and CurrentTime are static, so they are reset for later tests.
        Game.PositionX = 0;
        Game.CurrentTime = 0;
    }
}

public class EventManagerTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so calls starts at 0.
    /// </summary>
    private int calls;

    private void Count(object ob) { calls++; }

    [Fact]
    public void AnEqualDelegateStopsAListenerAndChangesDuringAnEventWaitForTheNext()
    {
        // toggle removes and re-adds itself during dispatch. That change applies from the next
        // trigger, and Count still runs exactly once here.
        EventManager.StartListening("test", new UnityEngine.Events.UnityAction<object>(Count));
        UnityEngine.Events.UnityAction<object> toggle = null;
        toggle = ob =>
        {
            EventManager.StopListening("test", toggle);
            EventManager.StartListening("test", toggle);
        };
        EventManager.StartListening("test", toggle);
        EventManager.TriggerEvent("test");
        Assert.Equal(1, calls);
        // A new delegate for the same method and target equals the registered one, so it removes
        // Count; the second trigger then reaches no listener and calls stays at 1.
        EventManager.StopListening("test", new UnityEngine.Events.UnityAction<object>(Count));
        EventManager.StopListening("test", toggle);
        EventManager.TriggerEvent("test", 1);
        Assert.Equal(1, calls);
    }
}
