/*
 * Holds one player's state (money, business and pleasure scores, education per discipline,
 * documents, owned items, discounts and bonus actions) and applies the rules that change it. Money
 * changes go through addMoney, which truncates to cents and refuses debits that would overdraw;
 * purchases can pass through a discount first. OpenTurn applies meal and maintenance penalties,
 * pays car, home and credit costs, and clears the per-turn items and open bonus actions, so both
 * steps of a bonus action must fall within one turn. Education and skill checks share an encoding
 * where the hundreds part picks the discipline and the last two digits the level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Player
{

    private int id;

    private double money;

    private int business;

    private int pleasure;

    private string employer;

    private string name;

    private Item position;

    /// <summary>
    /// Level reached per discipline, indexed by the hundreds part of encoded skill levels; the id
    /// constructor sizes it to four.
    /// </summary>
    private int[] educationLevels;

    /// <summary>
    /// Entries are "name|flag" strings; hasDiscount matches on the part before the first bar, and
    /// useDiscount removes an entry whose flag is "0".
    /// </summary>
    private List<String> discounts;

    /// <summary>
    /// Points earned toward currentEducation; reaching its businessPenalty completes the course and
    /// resets this to zero.
    /// </summary>
    private int educationProgress = 0;

    private Item currentEducation;

    private Item currentCar;

    private Item currentHome;

    /// <summary>
    /// OpenTurn takes 10 pleasure when this is false and otherwise clears it, so it must be set
    /// again each turn to avoid the penalty.
    /// </summary>
    private bool turnMealDone;

    private List<BonusAction> accomplishedBonusActions;

    /// <summary>
    /// Actions whose first task matched an item; OpenTurn replaces this with an empty list.
    /// </summary>
    private List<BonusAction> openBonusActions;

    private List<String> workOutfitList;

    private List<String> oneTimeItems;

    /// <summary>
    /// Replaced with a new empty list at the start of OpenTurn, so entries last one turn.
    /// </summary>
    private List<String> oneTurnTimeItems;

    /// <summary>
    /// Outstanding credit; OpenTurn repays at most 50 of it per call out of money.
    /// </summary>
    private double remainingCredit;

    private bool hasPassport;

    private bool hasDriversLicence;

    private bool hasBankAccount;

    private bool hasCarInsurance;

    private int spriteImageId;

    /// <summary>
    /// Together with the next three fields, the turn of the last car wash, dental check, tax check
    /// and workshop; OpenTurn passes each to Game.TurnsElapsed to decide on penalties.
    /// </summary>
    private int lastCarWashTurnNumber;

    private int lastDentalCheckTurnNumber;

    private int lastTaxCheckTurnNumber;

    private int lastWorkShopTurnNumber;

    /// <summary>
    /// Leaves educationLevels and oneTurnTimeItems null and money at zero, so those must be
    /// assigned through their properties before education or skill checks are used.
    /// </summary>
    public Player()
    {
        discounts = new List<String>();
        accomplishedBonusActions = new List<BonusAction>();
        openBonusActions = new List<BonusAction>();
        workOutfitList = new List<String>();
        oneTimeItems = new List<String>();
    }

    /// <summary>
    /// Starts a player with 1000 money, level 0 in four disciplines and every maintenance counter
    /// at turn 1.
    /// </summary>
    public Player(int id)
    {
        this.id = id;
        money = 1000;
        educationLevels = new int[4];
        discounts = new List<String>();
        educationLevels[0] = 0;
        educationLevels[1] = 0;
        educationLevels[2] = 0;
        educationLevels[3] = 0;
        accomplishedBonusActions = new List<BonusAction>();
        openBonusActions = new List<BonusAction>();
        workOutfitList = new List<String>();
        oneTimeItems = new List<String>();
        oneTurnTimeItems = new List<String>();
        lastCarWashTurnNumber = 1;
        lastDentalCheckTurnNumber = 1;
        lastTaxCheckTurnNumber = 1;
        lastWorkShopTurnNumber = 1;
    }

    public int Id
    {
        get
        {
            return id;
        }
        set
        {
            this.id = value;
        }
    }

    public int Business
    {
        get
        {
            return business;
        }
        set
        {
            this.business = value;
        }
    }

    public int LastCarWashTurnNumber
    {
        get
        {
            return lastCarWashTurnNumber;
        }
        set
        {
            lastCarWashTurnNumber = value;
        }
    }

    public int LastTaxCheckTurnNumber
    {
        get
        {
            return lastTaxCheckTurnNumber;
        }
        set
        {
            lastTaxCheckTurnNumber = value;
        }
    }

    public int LastWorkShopTurnNumber
    {
        get
        {
            return lastWorkShopTurnNumber;
        }
        set
        {
            lastWorkShopTurnNumber = value;
        }
    }

    public int LastDentalCheckTurnNumber
    {
        get
        {
            return lastDentalCheckTurnNumber;
        }
        set
        {
            lastDentalCheckTurnNumber = value;
        }
    }

    public int Pleasure
    {
        get
        {
            return pleasure;
        }
        set
        {
            this.pleasure = value;
        }
    }

    public bool HasPassport
    {
        get
        {
            return hasPassport;
        }
        set
        {
            hasPassport = value;
        }
    }

    public bool HasBankAccount
    {
        get
        {
            return hasBankAccount;
        }
        set
        {
            hasBankAccount = value;
        }
    }

    public bool HasDriversLicence
    {
        get
        {
            return hasDriversLicence;
        }
        set
        {
            hasDriversLicence = value;
        }
    }

    public bool HasCarInsurance
    {
        get
        {
            return hasCarInsurance;
        }
        set
        {
            hasCarInsurance = value;
        }
    }

    /// <summary>
    /// Adds a positive or negative change, clamps at zero and returns the new total: 5 plus -8
    /// gives 0.
    /// </summary>
    public int addBusiness(int value)
    {
        this.business += value;

        if (business < 0)
        {
            business = 0;
        }

        return this.business;
    }

    /// <summary>
    /// Same clamping as addBusiness, so pleasure never goes below zero through this method.
    /// </summary>
    public int addPleasure(int value)
    {
        this.pleasure += value;

        if (pleasure < 0)
        {
            pleasure = 0;
        }

        return this.pleasure;
    }

    /// <summary>
    /// Ignores duplicates and does nothing when the list is null.
    /// </summary>
    public void AddWorkOutfit(String outfitName)
    {
        if (workOutfitList != null && !workOutfitList.Contains(outfitName))
        {
           workOutfitList.Add(outfitName);
        }
    }

    /// <summary>
    /// A null or empty outfit name means none is required, so the check passes.
    /// </summary>
    public bool HasWorkOutfit(String outfitName)
    {
        return outfitName == null || outfitName.Equals(string.Empty) || (workOutfitList != null && workOutfitList.Contains(outfitName));
    }

    public string Employer
    {
        get
        {
            return employer;
        }
        set
        {
            this.employer = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            this.name = value;
        }
    }

    public int SpriteImageId
    {
        get
        {
            return spriteImageId;
        }
        set
        {
            this.spriteImageId = value;
        }
    }

    public Item Position
    {
        get
        {
            return position;
        }
        set
        {
            this.position = value;
        }
    }

    public Item CurrentEducation
    {
        get
        {
            return currentEducation;
        }
        set
        {
            this.currentEducation = value;
        }
    }

    public Item CurrentCar
    {
        get
        {
            return currentCar;
        }
        set
        {
            this.currentCar = value;
        }
    }

    public bool TurnMealDone
    {
        get
        {
            return turnMealDone;
        }
        set
        {
            this.turnMealDone = value;
        }
    }

    public Item CurrentHome
    {
        get
        {
            return currentHome;
        }
        set
        {
            this.currentHome = value;
        }
    }

    public int[] EducationLevels
    {
        get
        {
            return educationLevels;
        }
        set
        {
            this.educationLevels = value;
        }
    }

    public List<String> Discounts
    {
        get
        {
            return discounts;
        }
        set
        {
            this.discounts = value;
        }
    }

    public int EducationProgress
    {
        get
        {
            return educationProgress;
        }
        set
        {
            this.educationProgress = value;
        }
    }

    /// <summary>
    /// Credits are always applied; a debit is refused, returning false and leaving money unchanged,
    /// if it would take the balance below zero. After a change the balance is truncated toward zero
    /// to whole cents: 12.3456 becomes 1234.56 cents, cast to 1234, then 12.34.
    /// </summary>
    public bool addMoney(double value)
    {
        if(value < 0)
        {
            if(money + value < 0)
            {
                return false;
            } 
            else
            {
                money += value;
                int tmpMoney = (int)(money * 100);
                money = tmpMoney / 100.0;
                return true;
            }
        }
        else
        {
            money += value;
            int tmpMoney = (int)(money * 100);
            money = tmpMoney / 100.0;
            return true;
        }
    }

    /// <summary>
    /// If the player holds the named discount it is consumed and no money is charged at all, since
    /// useDiscount returns true whenever hasDiscount does; otherwise the value goes through
    /// addMoney with its overdraw check.
    /// </summary>
    public bool addMoney(double value, String discountName)
    {
        bool added = false;
        if (discountName != null && hasDiscount(discountName))
        {
            added = useDiscount(discountName);
        }
        if (!added)
        {
            added = addMoney(value);
        }
        return added;
    }

    /// <summary>
    /// Requires currentEducation to be set. Its businessPenalty is the progress needed and its
    /// skillLevel encodes discipline times 100 plus level, so 203 means level 3 in discipline 2. On
    /// completion the level is raised only if higher than the current one, progress beyond the
    /// threshold is discarded, and true is returned.
    /// </summary>
    public bool addEducationProgress(int progress)
    {
        educationProgress += progress;
        if(educationProgress >= currentEducation.businessPenalty)
        {
            int level = currentEducation.skillLevel % 100;
            int discipline = currentEducation.skillLevel / 100;
            if (level > educationLevels[discipline])
            {
                educationLevels[discipline] = level;
            }
            educationProgress = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fraction of the course done, e.g. progress 3 of a businessPenalty of 12 gives 0.25; with no
    /// course it reports 1.
    /// </summary>
    public float getEducationProgressValue()
    {
        if(currentEducation == null)
        {
            return 1;
        }
        return ((float)educationProgress / currentEducation.businessPenalty);
    }

    /// <summary>
    /// Deduplicates on the full string, so the same name with different flags can be stored twice.
    /// </summary>
    public void addDiscount(String discountNameFull)
    {
        if(discounts == null)
        {
            discounts = new List<String>();
        }
        if (!discounts.Contains(discountNameFull))
        {
            discounts.Add(discountNameFull);
        }
    }

    /// <summary>
    /// Compares only the text before the first bar, so "X|0" matches a query for "X"; creates the
    /// list if it was null.
    /// </summary>
    public bool hasDiscount(String discountName)
    {
        if (discounts == null)
        {
            discounts = new List<String>();
        }
        for (int i = 0; i < discounts.Count; i++)
        {
            String discount = discounts[i];
            String[] discountSplit = discount.Split('|');
            if (discountSplit != null && discountSplit.Length >= 1)
            {
                if (discountSplit[0].Equals(discountName))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true for any held discount. Only the first matching entry is examined, and it is
    /// removed only when its second field is exactly "0": "X|0" is single-use while "X|1" or a bare
    /// "X" stays.
    /// </summary>
    public bool useDiscount(String discountName)
    {
        if (discounts == null)
        {
            discounts = new List<String>();
        }
        if (hasDiscount(discountName))
        {
            for (int i = 0; i < discounts.Count; i++)
            {
                String discount = discounts[i];
                String[] discountSplit = discount.Split('|');
                if (discountSplit != null && discountSplit.Length >= 1)
                {
                    if (discountSplit[0].Equals(discountName))
                    {
                        if(discountSplit.Length >= 2){
                            if (discountSplit[1].Equals ("0")) {
                                discounts.Remove (discount);
                            }
                        }
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Order matters: penalties are gathered first, then car and home costs, then credit repayment,
    /// and finally open bonus actions are dropped.
    /// </summary>
    public void OpenTurn()
    {
        String msg = null;
        int pleasureChange = 0;
        int moneyChange = 0;

        oneTurnTimeItems = new List<string>();
        // A missed meal costs 10 pleasure; a done meal flag is cleared so the next turn starts
        // unfed.
        if(!turnMealDone)
        {
            pleasureChange -= 10;
            msg = "Letztes Mal hast du nicht gegessen! (Wohlfühlen - 10)";
        }
        else
        {
            turnMealDone = false;
        }
        if (CurrentCar != null && Game.TurnsElapsed(lastCarWashTurnNumber, 4))
        {
            pleasureChange -= 10;
            msg = (msg == null ? string.Empty : msg + System.Environment.NewLine) + "Was für ein schmutziges Auto! Schnell nach Clever Clean! (Wohlfühlen - 10)";
        }
        if (Game.TurnsElapsed(lastDentalCheckTurnNumber, 5))
        {
            pleasureChange -= 10;
            msg = (msg == null ? string.Empty : msg + System.Environment.NewLine) + "Schon 5 Runden hast du die Routineuntersuchung bei Dr. Morlin nicht gemacht! (Wohlfühlen - 10)";
        }
        if (Game.TurnsElapsed(lastTaxCheckTurnNumber, 3))
        {
            moneyChange -= 200;
            msg = (msg == null ? string.Empty : msg + System.Environment.NewLine) + "Schon 3 Runden wurde die Steuererklärung bei Bestax nicht gemacht! (Geld -200)";
        }
        if (Game.TurnsElapsed(lastWorkShopTurnNumber, 15))
        {
            moneyChange -= 200;
            msg = (msg == null ? string.Empty : msg + System.Environment.NewLine) + "Schon 15 Runden wurde die Workshop bei Bestax nicht gemacht! (Geld -200)";
        }
        // Penalty totals are applied once, only if any message arose; the "0|" prefix makes the
        // info panel show its sad state.
        if (msg != null)
        {
            addPleasure(pleasureChange);
            // A fee larger than the balance is refused by addMoney and so is not taken at all.
            addMoney(moneyChange);
            EventManager.TriggerEvent("hunger", "0|" + msg);
        }
        // The car's turnValue is added to money; if addMoney refuses it because the balance can't
        // cover it, the car is taken away.
        if (currentCar != null)
        {
            bool payed = addMoney(currentCar.turnValue);
            if (!payed)
            {
                currentCar = null;
            }
        }
        // Same for the home's value, plus "homeChanged" so the view redraws without a home.
        if (currentHome != null)
        {
            bool payed = addMoney(currentHome.value);
            if (!payed)
            {
                currentHome = null;
                EventManager.TriggerEvent("homeChanged", null);
            }
        }
        // Pleasure is changed directly here rather than through addPleasure, so this step is not
        // clamped at zero: no home costs 5, a home adds its pleasureGain.
        if (currentHome == null)
        {
            pleasure -= 5;
        }
        else
        {
            pleasure += currentHome.pleasureGain;
        }
        // Repays the smallest of 50, the remaining credit and money: with 120 owed and 30 in hand,
        // 30 is paid and 90 remains; with no money nothing is paid. "creditPaid" fires only when
        // the debt reaches exactly zero.
        if(remainingCredit > 0)
        {
            double minusvalue = remainingCredit > 50 ? 50 : remainingCredit;
            if (money < minusvalue)
            {
                minusvalue = money;
            }
            addMoney(minusvalue * -1);
            remainingCredit -= minusvalue;
            if(remainingCredit == 0)
            {
                EventManager.TriggerEvent("creditPaid", null);
            }
        }

        ResetOpenBonusActions();
    }

    public string GetCarName()
    {
        if (currentCar != null)
        {
            return currentCar.name;
        }
        return null;
    }

    /// <summary>
    /// Level here is a plain number, not the hundreds-encoded form; true if any discipline has
    /// reached it.
    /// </summary>
    public bool HasEducationLevelInAnyDiscipline(int level)
    {
        foreach (int educationLevel in educationLevels) 
        {
            if(educationLevel >= level)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Hundreds part picks the discipline index, last two digits the level: 203 checks
    /// educationLevels[2] &gt;= 3. A discipline beyond the array gives false.
    /// </summary>
    public bool HasEducationLevel(int requiredLevel)
    {
        int level = requiredLevel % 100;
        int discipline = requiredLevel / 100;
        if(educationLevels != null && educationLevels.Length > discipline)
        {
            int levelFromPlayer = educationLevels[discipline];
            return levelFromPlayer >= level;
        }
        return false;
    }

    /// <summary>
    /// True only when newLevel is exactly one above the current level in its discipline: with
    /// educationLevels[1] = 2, 103 qualifies and 104 does not.
    /// </summary>
    public bool IsNextLevel(int newLevel)
    {
        int level = newLevel % 100;
        int discipline = newLevel / 100;
        if (educationLevels != null && educationLevels.Length > discipline)
        {
            int levelFromPlayer = educationLevels[discipline];
            return levelFromPlayer == level - 1;
        }
        return false;
    }

    public double Money 
    {
        get 
        {
            return money;
        }
        set
        {
            this.money = value;
        }
    }

    /// <summary>
    /// Also truncates the stored balance to cents as a side effect, then shows whole units only:
    /// 12.999 is stored as 12.99 and shown as "12".
    /// </summary>
    public string MoneyString()
    {
        int tmpMoney = (int)(money * 100);
        money = tmpMoney / 100.0;
        return "" + (int)money;
    }

    public double RemainingCredit 
    {
        get 
        {
            return remainingCredit;
        }
        set
        {
            this.remainingCredit = value;
        }
    }

    public List<BonusAction> AccomplishedBonusActions 
    {
        get
        {
            return accomplishedBonusActions;
        }
        set
        {
            accomplishedBonusActions = value;
        }
    }

    public List<BonusAction> OpenBonusActions 
    {
        get
        {
            return openBonusActions;
        }
        set
        {
            openBonusActions = value;
        }
    }

    public List<String> WorkOutfitList
    {
        get
        {
            return workOutfitList;
        }
        set
        {
            this.workOutfitList = value;
        }
    }

    public List<String> OneTimeItems
    {
        get
        {
            return oneTimeItems;
        }
        set
        {
            this.oneTimeItems = value;
        }
    }

    public List<String> OneTurnTimeItems
    {
        get
        {
            return oneTurnTimeItems;
        }
        set
        {
            this.oneTurnTimeItems = value;
        }
    }

    /// <summary>
    /// Duplicates are allowed here, unlike the outfit and discount lists; a null list or name is
    /// ignored.
    /// </summary>
    public void AddOneTimeItem(String itemName)
    {
        if(oneTimeItems != null && itemName != null)
        {
            oneTimeItems.Add(itemName);
        }
    }

    public bool HasOneTimeItem(String itemName)
    {
        if(oneTimeItems != null && itemName != null)
        {
            return oneTimeItems.Contains(itemName);
        }
        return false;
    }

    public void AddOneTurnTimeItem(String itemName)
    {
        if(oneTurnTimeItems != null && itemName != null)
        {
            oneTurnTimeItems.Add(itemName);
        }
    }

    /// <summary>
    /// Reports false when the list is null, as after the parameterless constructor until OpenTurn
    /// runs.
    /// </summary>
    public bool HasOneTurnTimeItem(String itemName)
    {
        if(oneTurnTimeItems != null && itemName != null)
        {
            return oneTurnTimeItems.Contains(itemName);
        }
        return false;
    }

    /// <summary>
    /// Two-step matching. An item used by an accomplished action gives false. An item matching the
    /// second task of an open action completes it, moving it to the accomplished list and handing
    /// it to PanelOpenStatic.achievement. An item matching the first task of an already open action
    /// gives false, so it is not opened twice. Otherwise the first global action whose first task
    /// matches is opened. True means an action was opened or completed.
    /// </summary>
    public bool CheckItemForBonusAction(Item item)
    {
        if(accomplishedBonusActions != null)
        {
            foreach (BonusAction action in accomplishedBonusActions)
            {
                if(action.IsUsedAction(item))
                {
                    return false;
                }
            }
        }

        if(openBonusActions != null)
        {
            foreach (BonusAction action in openBonusActions)
            {
                if(action.IsTask2(item))
                {
                    accomplishedBonusActions.Add(action);
                    // The method returns right after this removal, so the loop over
                    // openBonusActions does not continue.
                    openBonusActions.Remove(action);
                    PanelOpenStatic.achievement = action;
                    return true;
                }
                else if (action.IsTask1(item))
                {
                    return false;
                }
            }
        }

        if(Game.BonusActions != null)
        {
            foreach (BonusAction action in Game.BonusActions.actions)
            {
                if(action.IsTask1(item))
                {
                    openBonusActions.Add(action);
                    return true;
				}
            }
        }
        return false;
    }

    private void ResetOpenBonusActions()
    {
        openBonusActions = new List<BonusAction>();
    }

    /// <summary>
    /// Returns the children the player qualifies for; those needing no skill are a fallback,
    /// returned only when no skilled job qualifies. With qualifying jobs needing 0 and 101, only
    /// the 101 job comes back.
    /// </summary>
    public List<Item> FilterJobs(Item parent)
    {
        List<Item> items = new List<Item>();
        List<Item> fixItems = new List<Item>();

        foreach (Item item in parent.children)
        {
            if (HasSkill(item.skillNeeded, item.skillNeededAdditional))
            {
                if(item.skillNeeded == 0)
                {
                    fixItems.Add(item);
                }
                else
                {
                    items.Add(item);
                }
            }
        }

        if(items.Count == 0)
        {
            return fixItems;
        }
        return items;
    }

    /// <summary>
    /// A second requirement of 0 means none.
    /// </summary>
    private bool HasSkill(int skillLevel, int skillLevel2) 
    {
        return HasSkill(skillLevel) && (skillLevel2 == 0 || HasSkill(skillLevel2));
    }

    /// <summary>
    /// Here the hundreds part minus one picks the discipline, unlike HasEducationLevel: 301 checks
    /// educationLevels[2] &gt;= 1. A 99xx value accepts disciplines 1 to 3 but not 0. A zero
    /// requirement passes while all four levels are non-negative and needs at least four entries.
    /// </summary>
    private bool HasSkill(int skillLevel)
    {
        if(skillLevel == 0)
        {
            return educationLevels[0] >= 0 && educationLevels[1] >= 0 && educationLevels[2] >= 0 && educationLevels[3] >= 0;
        }
        int level = skillLevel % 100;
        int discipline = skillLevel / 100 - 1;
        if (discipline == 98)
        {
            return educationLevels[1] >= level || educationLevels [2] >= level || educationLevels [3] >= level;
        } 
        else if (educationLevels.Length > discipline)
        {
            return educationLevels[discipline] >= level;
        }

        return false;
    }

    /// <summary>
    /// A home with pleasureGain above 2 counts as a house, otherwise as an apartment; the HUD picks
    /// its sprites by this.
    /// </summary>
    public bool IsCurrentHomeHouse()
    {
        return currentHome != null && currentHome.pleasureGain > 2;
    }

}
