/*
 * Holds one player's turn: remaining time starting at 100, a weekend flag and the weekend items
 * bought. The two useItem overloads check an item against the player's state, then charge time and
 * apply money, business, pleasure and type-specific effects, reporting each outcome through
 * EventManager events such as "baloonChange", sound names and "statusChange". spendTime is the
 * only place here that raises "weekend", and it does so once per turn, when time first reaches
 * zero.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Turn
{    
    private double time;
    /// <summary>
    /// Set once time hits zero and never cleared in this class except through the IsWeekend setter.
    /// </summary>
    private bool isWeekend;

    private Player player;
    /// <summary>
    /// Items bought this turn whose weekendItem flag is set, each added at most once as judged by
    /// List.Contains.
    /// </summary>
    public List<Item> weekendItems;
    public Item currentItem;

    /// <summary>
    /// Leaves time at 0, isWeekend false and weekendItems null; the fields have to be set
    /// afterwards.
    /// </summary>
    public Turn()
    { }

    public Turn(Player player)
    {
        this.player = player;
        this.weekendItems = new List<Item>();
        this.currentItem = null;
        this.isWeekend = false;
        this.time = 100;
    }

    

    /// <summary>
    /// Example: with 7 left, spending 3 leaves 4, while spending 7 or 10 clamps to 0 and starts the
    /// weekend. "weekend" is raised before isWeekend is set, so listeners reading IsWeekend still
    /// see false.
    /// </summary>
    public void spendTime(double time)
    {
        if (this.time - time <= 0)
        {
            this.time = 0;
            if (!isWeekend)
            {
                EventManager.TriggerEvent("weekend", null);
            }
            isWeekend = true;
        }
        else
        {
            this.time -= time;
        }
    }

    /// <summary>
    /// Checks run in a fixed order: an already used one-time or one-turn item returns silently,
    /// lack of time comes next, then the item type picks the branch.
    /// </summary>
    public void useItem(Item item)
    {
        // && binds tighter than ||, so either a one-time item already owned or a one-turn item
        // already used this turn blocks use.
        if (item.isOneTimeItem && player.HasOneTimeItem(item.name) 
            || item.isOneTurnTimeItem && player.HasOneTurnTimeItem(item.name))
        { // one time item is not useable
            return;
        }
        // Equal time is enough: with 10 left, an item costing 10 is allowed and spendTime then
        // starts the weekend.
        if (time < item.timeConsumed)
        {
            EventManager.TriggerEvent("baloonChange", "Leider hast du nicht genug Zeit :(");
            
                EventManager.TriggerEvent("playDisappointedSound", null);
           

        }
        else
        {
            // Costs are negative values, so the money test adds them: 50 money and a value of -80
            // give -30 and fail. The test uses the undiscounted value, so a discount cannot make
            // an item pass it.
            if (item.type.StartsWith("studieren"))
            {
                // The baloon text below checks the conditions in a different order than this test.
                // If item.available is false and nothing else fails, the item's unavailable text is shown.
                if (item.available == false || player.CurrentEducation != null || player.HasEducationLevel(item.skillLevel)
                    || player.Money + item.value < 0 || !player.IsNextLevel(item.skillLevel))
                {
                    string baloonString = item.unavailableText;
                    if (player.CurrentEducation != null)
                    {
                        baloonString = "Du studierst schon!";
                    }
                    else if (player.HasEducationLevel(item.skillLevel))
                    {
                        baloonString = "Du hast schon diese Stufe beendet!";
                    }
                    else if (!player.IsNextLevel(item.skillLevel))
                    {
                        baloonString = "Nicht so schnell! :)";
                    }
                    else if (player.Money + item.value < 0)
                    {
                        baloonString = "Nicht genug Geld!";
                    }
                    EventManager.TriggerEvent("playDisappointedSound", null);
                    EventManager.TriggerEvent("baloonChange", baloonString);
                    
                }
                else if (player.addMoney(item.value, item.discountName))
                {
                    spendTime(item.timeConsumed);
                    player.addBusiness(item.businessGain);
                    player.addPleasure(item.pleasureGain);
                    // Setting CurrentEducation marks the player as studying, which fails the next
                    // study attempt with "Du studierst schon!".
                    player.CurrentEducation = item;
                    if (item.sound != string.Empty)
                    {
                        EventManager.TriggerEvent(item.sound, null);
                    }
                    // consumedText needs at least one entry on this path.
                    EventManager.TriggerEvent("baloonChange", item.consumedText[0]);
                    EventManager.TriggerEvent("showActionButton", true);
                    EventManager.TriggerEvent("statusChange", null);
                    player.CheckItemForBonusAction(item);
                }
                else
                {
                    // Reached when the money test passed but addMoney still refused the charge.
                    EventManager.TriggerEvent("baloonChange", "Nicht genug Geld!");
                    
                    EventManager.TriggerEvent("playDisappointedSound", null);
                }
            }
            else if (item.type.Equals("info"))
            {
                EventManager.TriggerEvent("baloonChange", item.unavailableText);
            }
            else if (item.type.Equals("leisure") && !player.HasPassport)
            {
                EventManager.TriggerEvent("baloonChange", "Leider hast du keinen Reisepass. In der Schwanenburg kannst du diesen erhalten.");
                
                    EventManager.TriggerEvent("playDisappointedSound", null);
               
            }
            else if (item.type.Equals("car") && !player.HasDriversLicence)
            {
                EventManager.TriggerEvent("baloonChange", "Leider hast du keinen Führerschein. In der Schwanenburg kannst du ihn bekommen..");
                
                    EventManager.TriggerEvent("playDisappointedSound", null);
                
            }
            else if (item.type.Equals("car") && !player.HasCarInsurance)
            {
                // Only reached with a licence, since the licence check comes first; a player
                // lacking both sees only the licence message.
                EventManager.TriggerEvent("baloonChange", "Ohne Autoversicherung kannst du kein Auto mieten. Bei Aldavel kannst du sie bekommen.");
                
                EventManager.TriggerEvent("playDisappointedSound", null);

            }
            else if ((item.type.Equals("carwash") || item.type.Equals("carRequired" )) && player.CurrentCar == null)
            {
                EventManager.TriggerEvent("baloonChange", "Du hast kein Auto.");
                
                    EventManager.TriggerEvent("playDisappointedSound", null);
                
            }
            else if (item.type.Equals("credit") && player.Position == null)
            {
                EventManager.TriggerEvent("baloonChange", "Ohne Job kannst du leider keinen Kredit bei uns bekommen.");
                
                    EventManager.TriggerEvent("playDisappointedSound", null);
                
            }
            else if (player.addMoney(item.value, item.discountName))
            {
                spendTime(item.timeConsumed);

                player.addBusiness(item.businessGain);
                player.addPleasure(item.pleasureGain);

                // r.Next(n) returns 0 to n-1, such as 0, 1 or 2 for three texts; for an empty
                // array it returns 0 and the length check below skips the balloon.
                System.Random r = new System.Random();
                int consumedTextId = r.Next(item.consumedText.Length);
                if (item.animation != string.Empty)
                {
                    EventManager.TriggerEvent(item.animation, null);
                }
                if (item.sound != string.Empty)
                {
                    EventManager.TriggerEvent(item.sound, null);
                }
                if (item.customEvent != string.Empty)
                {
                    EventManager.TriggerEvent(item.customEvent, null);
                }
                // Outside studying, available == false does not stop the purchase; it only swaps
                // the balloon text.
                if (!item.available)
                {
                    EventManager.TriggerEvent("baloonChange", item.unavailableText);
                }
                else
                {                    
                    if (item.consumedText.Length > consumedTextId)
                    {
                        EventManager.TriggerEvent("baloonChange", item.consumedText[consumedTextId]);
                    }
                }
                if (item.weekendItem && !weekendItems.Contains(item))
                {
                    weekendItems.Add(item);
                }
                if (item.type.Equals("discount"))
                {
                    player.addDiscount(item.discountName);
                }
                else if (item.type.Equals("car"))
                {
                    // Buying a car stamps the current turn as the last car wash and sends the car
                    // name as a non-null sprite payload, which PlayerMoveScript takes as switching
                    // off the walking figure.
                    player.CurrentCar = item;
                    player.LastCarWashTurnNumber = Game.CurrentTurnNumber;
                    EventManager.TriggerEvent("playerSpriteChanged", item.name);

                }
                else if (item.type.Equals("carwash"))
                {
                    // These four types stamp the current turn number for their recurring check and
                    // ask the required-action buttons to refresh.
                    player.LastCarWashTurnNumber = Game.CurrentTurnNumber;
                    EventManager.TriggerEvent("requiredActionsButtonsChanged", null);
                }
                else if (item.type.Equals("dentalcheck"))
                {
                    player.LastDentalCheckTurnNumber = Game.CurrentTurnNumber;
                    EventManager.TriggerEvent("requiredActionsButtonsChanged", null);
                }
                else if (item.type.Equals("taxCheck"))
                {
                    player.LastTaxCheckTurnNumber = Game.CurrentTurnNumber;
                    EventManager.TriggerEvent("requiredActionsButtonsChanged", null);
                }
                else if (item.type.Equals("workshop"))
                {
                    player.LastWorkShopTurnNumber = Game.CurrentTurnNumber;
                    EventManager.TriggerEvent("requiredActionsButtonsChanged", null);
                }
                else if (item.type.Equals("home"))
                {
                    player.CurrentHome = item;
                    EventManager.TriggerEvent("homeChanged", null);
                }
                else if (item.type.Equals("meal"))
                {
                    // These branches change Game.CurrentTurn.Player, which is the same as player
                    // only while this Turn is the current one.
                    Game.CurrentTurn.Player.TurnMealDone = true;
                }
                else if (item.type.Equals("workOutfit"))
                {
                    Game.CurrentTurn.Player.AddWorkOutfit(item.name);
                }
                else if (item.type.Equals("credit"))
                {
                    // The credit amount replaces RemainingCredit rather than adding to it.
                    Game.CurrentTurn.Player.RemainingCredit = item.value;
                }
                else if (item.type.Equals("passport"))
                {
                    Game.CurrentTurn.Player.HasPassport = true;                    
                    EventManager.TriggerEvent("iconsChanged", null);
                }
                else if (item.type.Equals("driverslicence"))
                {
                    Game.CurrentTurn.Player.HasDriversLicence = true;
                    EventManager.TriggerEvent("iconsChanged", null);
                }
                else if (item.type.Equals("bankaccount"))
                {
                    Game.CurrentTurn.Player.HasBankAccount = true;
                    EventManager.TriggerEvent("iconsChanged", null);
                }
                else if (item.type.Equals("carinsurance"))
                {
                    Game.CurrentTurn.Player.HasCarInsurance = true;
                    EventManager.TriggerEvent("iconsChanged", null);
                }
                // Recording one-time and one-turn items after success is what makes the first
                // check reject the next use.
                if (item.isOneTimeItem)
                {
                    player.AddOneTimeItem(item.name);
                }
                if (item.isOneTurnTimeItem)
                {
                    player.AddOneTurnTimeItem(item.name);

                }
                EventManager.TriggerEvent("statusChange", null);
                player.CheckItemForBonusAction(item);
                
            }
            else
            {
                EventManager.TriggerEvent("baloonChange", "Leider haben Sie nicht genug Geld, aber Valnebex hat immer einen Job anzubieten.");
                
                    EventManager.TriggerEvent("playDisappointedSound", null);
                
            }
        }
    }

    /// <summary>
    /// The overload with a second item: for jobs subItem supplies the employer name, so it must not
    /// be null there. Unlike the first overload it plays no disappointed sound, sends no
    /// "statusChange", and charges money only for studying.
    /// </summary>
    public void useItem(Item item, Item subItem)
    {
        if (item.isOneTimeItem && player.HasOneTimeItem(item.name) 
            || item.isOneTurnTimeItem && player.HasOneTurnTimeItem(item.name))
        { // one time item is not useable
            return;
        }
        // Any type starting with "relax" is always turned away here with the lack-of-time message,
        // whatever time is left.
        if (time < item.timeConsumed || item.type.StartsWith("relax"))
        {
            EventManager.TriggerEvent("baloonChange", "Leider hast du nicht genug Zeit :(");
        }
        else
        {
            bool success = false;
            if (item.type.StartsWith("job"))
            {
                if (!item.available)
                {
                    EventManager.TriggerEvent("baloonChange", item.unavailableText);
                    
                }
                else if (item.carRequired && player.CurrentCar == null)
                {
                    EventManager.TriggerEvent("baloonChange", "Für diesen Job benötigst du ein Auto.");
                    
                }
                else if (!player.HasWorkOutfit(item.workOutfit))
                {
                    EventManager.TriggerEvent("baloonChange", "Dir fehlt die Arbeitskleidung für diesen Job. Bitte gehe zu Zenrafen und besorge dir das passende Outfit. ");
                }
                else if(!player.HasBankAccount)
                {
                    EventManager.TriggerEvent("baloonChange", "Zuerst must du ein Konto eröffnen. Geh zur Velriza.");
                }
                else if (player.Position != null && item.name.Equals(Game.CurrentTurn.Player.Position.name))
                {//Logic is limited to one job at the moment
                    EventManager.TriggerEvent("baloonChange", "Diesen Job hast du schon.");
                }
                else
                {
                    // Reached only when the item is available, any required car, work outfit and
                    // bank account exist, and it is not already the current job; it replaces any
                    // job held before.
                    success = true;
                    player.Employer = subItem.name;
                    player.Position = item;

                    // Both branches show the first text, so an empty consumedText array shows
                    // nothing.
                    if (item.consumedText.Length == 1)
                    {
                        EventManager.TriggerEvent("baloonChange", item.consumedText[0]);
                    }
                    else if (item.consumedText.Length > 1)
                    {
                        EventManager.TriggerEvent("baloonChange", item.consumedText[0]);
                    }
                }
            }
            else if (item.type.StartsWith("studieren"))
            {
                if (item.available == false || player.CurrentEducation != null || player.HasEducationLevel(item.skillLevel)
                    || player.Money + item.value < 0 || !player.IsNextLevel(item.skillLevel))
                {
                    string baloonString = item.unavailableText;
                    if (player.CurrentEducation != null)
                    {
                        baloonString = "Du studierst schon!";
                    }
                    else if (player.HasEducationLevel(item.skillLevel))
                    {
                        baloonString = "Du hast schon diese Stufe beendet!";
                    }
                    else if (!player.IsNextLevel(item.skillLevel))
                    {
                        baloonString = "Nicht so schnell! :)";
                    }
                    else if (player.Money + item.value < 0)
                    {
                        baloonString = "Nicht genug Geld!";
                    }
                    EventManager.TriggerEvent("baloonChange", baloonString);
                }
                else
                {
                    success = true;
                    player.CurrentEducation = item;
                    // Affordability is decided by the test above; addMoney's return value plays no
                    // part here.
                    player.addMoney(item.value, item.discountName);

                    EventManager.TriggerEvent("baloonChange", item.consumedText[0]);
                    // Raises "showLearnButton", where the first overload raises
                    // "showActionButton".
                    EventManager.TriggerEvent("showLearnButton", true);
                }
            }
            else if (item.type.Equals("info"))
            {
                EventManager.TriggerEvent("baloonChange", item.unavailableText);
            }
            else
            {
                // Any other type always succeeds and shows a text only when there is exactly one
                // non-empty entry.
                if ((item.consumedText.Length == 1 && item.consumedText[0] != string.Empty))
                {
                    EventManager.TriggerEvent("baloonChange", item.consumedText[0]);
                }
                success = true;
            }
            if (success) // only for a successfull use time should be spend
            {
                spendTime(item.timeConsumed);

                player.addBusiness(item.businessGain);
                player.addPleasure(item.pleasureGain);
                if (item.animation != string.Empty)
                {
                    EventManager.TriggerEvent(item.animation, null);
                }
                if (item.sound != string.Empty)
                {
                    EventManager.TriggerEvent(item.sound, null);
                }
                if (item.customEvent != string.Empty)
                {
                    EventManager.TriggerEvent(item.customEvent, null);
                }
                if (item.isOneTimeItem)
                {
                    player.AddOneTimeItem(item.name);
                }
                if (item.isOneTurnTimeItem)
                {
                    player.AddOneTurnTimeItem(item.name);

                }
                player.CheckItemForBonusAction(item);
            }
        }

    }

    /// <summary>
    /// Applies the weekend item's money, business and pleasure without any checks and without using
    /// time.
    /// </summary>
    public void useWeekendItem(WeekendItem item)
    {
        player.addMoney(item.value);
        player.addBusiness(item.businessGain);
        player.addPleasure(item.pleasureGain);
    }

    public Player Player
    {
        set { player = value; }
        get { return player; }
    }
    public double Time
    {
        // Setting Time directly skips spendTime, so there is no clamping and no weekend event.
        set { time = value; }
        get { return time; }
    }
    public bool IsWeekend
    {
        get { return isWeekend; }
        // Resetting this to false lets spendTime raise "weekend" again.
        set { isWeekend = value; }
    }
}
