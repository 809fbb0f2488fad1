using Xunit;

public class TurnTests
{
    [Fact]
    public void RefusalsComeInTheirOrderAndChargeNothing()
    {
        Player player = Fixture.Start(1)[0];
        Turn turn = Game.CurrentTurn;
        using (Recorder recorder = new Recorder("baloonChange"))
        {
            turn.useItem(Fixture.Offer("meal", -5, 101));
            Assert.Equal("Leider hast du nicht genug Zeit :(", recorder.LastBaloon);
            turn.useItem(Fixture.Offer("leisure", -5));
            Assert.StartsWith("Leider hast du keinen Reisepass.", recorder.LastBaloon);
            turn.useItem(Fixture.Offer("car", -5));
            Assert.StartsWith("Leider hast du keinen Führerschein.", recorder.LastBaloon);
            player.HasDriversLicence = true;
            turn.useItem(Fixture.Offer("car", -5));
            Assert.StartsWith("Ohne Autoversicherung", recorder.LastBaloon);
            turn.useItem(Fixture.Offer("carwash", -5));
            Assert.Equal("Du hast kein Auto.", recorder.LastBaloon);
            turn.useItem(Fixture.Offer("credit", 500));
            Assert.StartsWith("Ohne Job", recorder.LastBaloon);
            turn.useItem(Fixture.Offer("meal", -1001));
            Assert.StartsWith("Leider haben Sie nicht genug Geld", recorder.LastBaloon);
        }
        Assert.Equal(1000, player.Money);
        Assert.Equal(100, turn.Time);
    }

    [Fact]
    public void APurchaseChargesSpendsTimeAndTakesEffect()
    {
        Player player = Fixture.Start(1)[0];
        Turn turn = Game.CurrentTurn;
        player.HasDriversLicence = true;
        player.HasCarInsurance = true;
        Item car = Fixture.Offer("car", -200, 10);
        car.turnValue = -30;
        using (Recorder recorder = new Recorder("playerSpriteChanged", "statusChange"))
        {
            turn.useItem(car);
            Assert.Equal(new[] { "playerSpriteChanged", "statusChange" }, recorder.Events);
        }
        Assert.Same(car, player.CurrentCar);
        Assert.Equal(800, player.Money);
        Assert.Equal(90, turn.Time);
        turn.useItem(Fixture.Offer("meal", -10, 5));
        Assert.True(player.TurnMealDone);
        turn.useItem(Fixture.Offer("passport", -20));
        Assert.True(player.HasPassport);
        Item flight = Fixture.Offer("leisure", -100);
        flight.weekendItem = true;
        flight.customEvent = "planeFlyBy";
        using (Recorder recorder = new Recorder("planeFlyBy"))
        {
            turn.useItem(flight);
            Assert.Single(recorder.Events);
        }
        Assert.Contains(flight, turn.weekendItems);
        Item discount = Fixture.Offer("discount", -50);
        discount.discountName = "Gutschein|0";
        turn.useItem(discount);
        Assert.True(player.hasDiscount("Gutschein"));
    }

    [Fact]
    public void OnceOnlyAndOncePerTurnOffersAreIgnoredWhenUsed()
    {
        Player player = Fixture.Start(1)[0];
        Item once = Fixture.Offer("leisure", -10);
        once.isOneTimeItem = true;
        Item perTurn = Fixture.Offer("meal", -10);
        perTurn.isOneTurnTimeItem = true;
        player.HasPassport = true;
        Game.CurrentTurn.useItem(once);
        Game.CurrentTurn.useItem(once);
        Game.CurrentTurn.useItem(perTurn);
        Game.CurrentTurn.useItem(perTurn);
        Assert.Equal(980, player.Money);
        player.OpenTurn();
        Game.CurrentTurn.useItem(perTurn);
        Game.CurrentTurn.useItem(once);
        Assert.Equal(970, player.Money);
    }

    [Fact]
    public void TimeRunningOutStartsTheWeekendOnce()
    {
        Fixture.Start(1);
        using (Recorder recorder = new Recorder("weekend"))
        {
            Game.CurrentTurn.spendTime(60);
            Game.CurrentTurn.spendTime(60);
            Game.CurrentTurn.spendTime(1);
            Assert.Single(recorder.Events);
        }
        Assert.True(Game.CurrentTurn.IsWeekend);
        Assert.Equal(0, Game.CurrentTurn.Time);
    }

    [Fact]
    public void CourseEnrolmentRefusesWhatIsNotNextOrAlreadyRunning()
    {
        Player player = Fixture.Start(1)[0];
        Item first = new Item { name = "Bachelor", type = "studieren", skillLevel = 101, value = -100, consumedText = new[] { "Willkommen" } };
        Item second = new Item { name = "Master", type = "studieren", skillLevel = 102, value = -100, consumedText = new[] { "Willkommen" } };
        using (Recorder recorder = new Recorder("baloonChange", "showActionButton"))
        {
            Game.CurrentTurn.useItem(second);
            Assert.Equal("Nicht so schnell! :)", recorder.LastBaloon);
            Game.CurrentTurn.useItem(first);
            Assert.Equal("Willkommen", recorder.LastBaloon);
            Game.CurrentTurn.useItem(first);
            Assert.Equal("Du studierst schon!", recorder.LastBaloon);
            Assert.Contains("showActionButton", recorder.Events);
        }
        Assert.Same(first, player.CurrentEducation);
        Assert.Equal(900, player.Money);
    }

    [Fact]
    public void AJobNeedsOutfitAccountCarAndIsNotTakenTwice()
    {
        Player player = Fixture.Start(1)[0];
        Item employer = new Item { name = "Bestax" };
        Item job = new Item { name = "Buchhalter", type = "job", workOutfit = "Anzug", carRequired = true, timeConsumed = 5, consumedText = new[] { "Willkommen im Team" } };
        using (Recorder recorder = new Recorder("baloonChange"))
        {
            Game.CurrentTurn.useItem(job, employer);
            Assert.Equal("Für diesen Job benötigst du ein Auto.", recorder.LastBaloon);
            player.CurrentCar = new Item { name = "Auto" };
            Game.CurrentTurn.useItem(job, employer);
            Assert.StartsWith("Dir fehlt die Arbeitskleidung", recorder.LastBaloon);
            player.AddWorkOutfit("Anzug");
            Game.CurrentTurn.useItem(job, employer);
            Assert.StartsWith("Zuerst must du ein Konto eröffnen.", recorder.LastBaloon);
            player.HasBankAccount = true;
            Game.CurrentTurn.useItem(job, employer);
            Assert.Equal("Willkommen im Team", recorder.LastBaloon);
            Assert.Equal(95, Game.CurrentTurn.Time);
            Game.CurrentTurn.useItem(job, employer);
            Assert.Equal("Diesen Job hast du schon.", recorder.LastBaloon);
        }
        Assert.Equal("Bestax", player.Employer);
        Assert.Same(job, player.Position);
    }

    [Fact]
    public void AWeekendEffectSpendsNoTime()
    {
        Player player = Fixture.Start(1)[0];
        Game.CurrentTurn.useWeekendItem(new WeekendItem { value = -100, businessGain = 2, pleasureGain = 3 });
        Assert.Equal(900, player.Money);
        Assert.Equal(2, player.Business);
        Assert.Equal(3, player.Pleasure);
        Assert.Equal(100, Game.CurrentTurn.Time);
    }
}
