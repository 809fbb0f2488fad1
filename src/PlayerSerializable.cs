/*
 * Carries a Player's state in a [Serializable] form: the constructor reads each listed Player
 * property into private fields, turning every Item reference into an ItemSerializable, and
 * GetPlayer builds a fresh Player from those fields, turning each ItemSerializable back through
 * GetItem. A save and load keeps only what appears in both member lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class PlayerSerializable
{
    private int id;
    private double money;
    private int business;
    private int pleasure;
    private string employer;
    private string name;
    /// <summary>
    /// Null here stands for a player without a job, kept by the null checks in both directions.
    /// </summary>
    private ItemSerializable position;
    /// <summary>
    /// Arrays and lists are stored as the Player returns them, without conversion, so their element
    /// types have to be serializable as well.
    /// </summary>
    private int[] educationLevels;
    private List<string> discounts;
    private int educationProgress;
    private ItemSerializable currentEducation;
    private ItemSerializable currentCar;
    private ItemSerializable currentHome;
    private bool turnMealDone;
    private List<BonusAction> accomplishedBonusActions;
    private List<BonusAction> openBonusActions;
    private List<string> workOutfitList;
    private List<string> oneTimeItems;
    private List<string> oneTurnTimeItems;
    private double remainingCredit;
    private bool hasPassport;
    private bool hasDriversLicence;
    private bool hasBankAccount;
    private bool hasCarInsurance;
    private int spriteImage;
    private int lastCarWashTurnNumber;
    private int lastDentalCheckNumber;
    private int lastTaxCheckTurnNumber;
    private int lastWorkshopTurnNumber;
    public PlayerSerializable(Player player)
    {
        id = player.Id;
        money = player.Money;
        business = player.Business;
        pleasure = player.Pleasure;
        employer = player.Employer;
        // Each Item field keeps null as null and wraps anything else, so a player without car,
        // home, education or job round-trips unchanged.
        position = player.Position == null ? null : new ItemSerializable(player.Position);
        educationLevels = player.EducationLevels;
        discounts = player.Discounts;
        name = player.Name;
        educationProgress = player.EducationProgress;
        currentEducation = player.CurrentEducation == null ? null : new ItemSerializable(player.CurrentEducation);
        currentCar = player.CurrentCar == null ? null : new ItemSerializable(player.CurrentCar);
        currentHome = player.CurrentHome == null ? null : new ItemSerializable(player.CurrentHome);
        turnMealDone = player.TurnMealDone;
        accomplishedBonusActions = player.AccomplishedBonusActions;
        openBonusActions = player.OpenBonusActions;
        workOutfitList = player.WorkOutfitList;
        remainingCredit = player.RemainingCredit;
        hasPassport = player.HasPassport;
        hasDriversLicence = player.HasDriversLicence;
        hasBankAccount = player.HasBankAccount;
        hasCarInsurance = player.HasCarInsurance;
        oneTimeItems = player.OneTimeItems;
        oneTurnTimeItems = player.OneTurnTimeItems;
        spriteImage = player.SpriteImageId;
        lastCarWashTurnNumber = player.LastCarWashTurnNumber;
        lastWorkshopTurnNumber = player.LastWorkShopTurnNumber;
        lastDentalCheckNumber = player.LastDentalCheckTurnNumber;
        lastTaxCheckTurnNumber = player.LastTaxCheckTurnNumber;
    }

    /// <summary>
    /// Any property added to Player has to be added both here and in the constructor, otherwise it
    /// comes back with Player's default after loading.
    /// </summary>
    public Player GetPlayer()
    {
       // Field names differ from property names in places, such as spriteImage to SpriteImageId
       // and lastDentalCheckNumber to LastDentalCheckTurnNumber, so the pairs are matched by hand.
       return new Player() { Id = id, Money = money, Business = business, Pleasure = pleasure,
            Employer = employer, Position = position == null ? null : position.GetItem(),
            EducationLevels = educationLevels,
            Discounts = discounts, EducationProgress = educationProgress,
            CurrentEducation = currentEducation == null ? null : currentEducation.GetItem(), CurrentCar = currentCar == null ? null : currentCar.GetItem(), 
            CurrentHome = currentHome == null? null : currentHome.GetItem(), Name = name, TurnMealDone = turnMealDone,
            AccomplishedBonusActions = accomplishedBonusActions, OpenBonusActions = openBonusActions,
            WorkOutfitList = workOutfitList, RemainingCredit =  remainingCredit,
            HasPassport = hasPassport, HasBankAccount = hasBankAccount, HasDriversLicence = hasDriversLicence,
            OneTimeItems = oneTimeItems, OneTurnTimeItems = oneTurnTimeItems, SpriteImageId = spriteImage,
            HasCarInsurance = hasCarInsurance, LastCarWashTurnNumber = lastCarWashTurnNumber,
            LastDentalCheckTurnNumber = lastDentalCheckNumber, LastTaxCheckTurnNumber = lastTaxCheckTurnNumber,
            LastWorkShopTurnNumber = lastWorkshopTurnNumber};
    }
    
}
