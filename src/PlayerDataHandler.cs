/*
 * Keeps the HUD for the player whose turn it is: portrait, name, seat colour, document icons, home
 * sprite, maintenance reminder buttons, and the info and bonus panels. Each handler is created
 * once in Awake, subscribed in OnEnable and removed in OnDisable, and each reads
 * Game.CurrentTurn.Player afresh. The bonus panel, also used for the credit-paid notice, closes
 * itself through a timestamp that LateUpdate checks each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerDataHandler : MonoBehaviour
{

    public Image playerImage;

    public Text playerNameText;

    public GameObject playerColorPanel;

    public GameObject playerNamePanel;

    public GameObject playerInfoPanel;

    public GameObject bonusPanel;

    public GameObject apartmentSprite;

    public GameObject houseSprite;

    public Image driversLicenceImage;

    public Image passportImage;

    public Image bankAccountImage;

    public Image carInsuranceImage;

    public Button carWashRequired;
    public Button taxCheckRequired;
    public Button dentalCheckRequired;
    public Button workshopCheckRequired;

    public Text infoText;

    public Text bonusText;

    public Text bonusFixedText;

    private UnityAction<object> playerChangedListener;

    private UnityAction<object> infoPanelListener;

    private UnityAction<object> bonusListener;

    private UnityAction<object> creditListener;

    private UnityAction<object> homeChangedListener;

    private UnityAction<object> iconsChangedListener;

    private UnityAction<object> buttonsChangedListener;

    /// <summary>
    /// Millisecond time the bonus panel was shown; 0 means no close timer is running.
    /// </summary>
    private long bonusPanelShowTime;

    /// <summary>
    /// True once the close animation has started, which moves LateUpdate to its second phase.
    /// </summary>
    private bool bonusPanelClosing;

    private Animator bonusPanelAnimator;

    private Color blue;
    private Color red;
    private Color green;
    private Color yellow;
    public Image infoImage;
    public Image homeTableImage;

    void Start()
    {
        // Colours are set before the first redraw, which uses them for the seat panel; channels
        // are 0 to 255 values divided by 256.
        yellow = new Color(244.0f / 256, 244.0f / 256, 138.0f / 256, 1);
        blue = new Color(124.0f / 256, 191.0f / 256, 248.0f / 256, 1);
        red = new Color(248.0f / 256, 95.0f / 256, 95.0f / 256, 1);
        green = new Color(139.0f / 256, 231.0f / 256, 162.0f / 256, 1);
        SetPlayerDependentGraphics(null);
        if (bonusPanel != null) 
        {
            bonusPanelAnimator = bonusPanel.GetComponent<Animator>();
        }
    }

    void Awake()
    {
        playerChangedListener = new UnityAction<object>(SetPlayerDependentGraphics);
        infoPanelListener = new UnityAction<object>(ShowInfoPanel);
        bonusListener = new UnityAction<object>(ShowBonusPanel);
        creditListener = new UnityAction<object>(ShowCreditDonePanel);
        homeChangedListener = new UnityAction<object>(HomeChanged);
        iconsChangedListener = new UnityAction<object>(SetIcons);
        buttonsChangedListener = new UnityAction<object>(SetButtons);
    }

    void OnDisable()
    {
        EventManager.StopListening("playerChanged", playerChangedListener);
        EventManager.StopListening("hunger", infoPanelListener);
        EventManager.StopListening("bonusAchieved", bonusListener);
        EventManager.StopListening("creditPaid", creditListener);
        EventManager.StopListening("homeChanged", homeChangedListener);
        EventManager.StopListening("iconsChanged", iconsChangedListener);
        EventManager.StopListening("requiredActionsButtonsChanged", buttonsChangedListener);
    }

    void OnEnable()
    {
        EventManager.StartListening("playerChanged", playerChangedListener);
        EventManager.StartListening("hunger", infoPanelListener);
        EventManager.StartListening("bonusAchieved", bonusListener);
        EventManager.StartListening("creditPaid", creditListener);
        EventManager.StartListening("homeChanged", homeChangedListener);
        EventManager.StartListening("iconsChanged", iconsChangedListener);
        EventManager.StartListening("requiredActionsButtonsChanged", buttonsChangedListener);
    }

    /// <summary>
    /// Full redraw on "playerChanged", also run once from Start.
    /// </summary>
    void SetPlayerDependentGraphics(object ob)
    {
        SetPlayerImage();
        SetIcons(null);
        HomeChanged(null);
        SetButtons(null);
    }

    void SetPlayerImage()
    {
        // An avatar portrait is shown once the human player has chosen one (id above 0) or when
        // the computer is on turn; otherwise a plain seat-colour figure.
        if (Game.CurrentTurn.Player.SpriteImageId > 0 || Game.IsComputerOnTurn())
        {
            double money = Game.CurrentTurn.Player.Money;
            double business = Game.CurrentTurn.Player.Business;
            double pleasure = Game.CurrentTurn.Player.Pleasure;
            int money_add = 1;
            int id = Game.CurrentTurn.Player.SpriteImageId;
            // Prosperity tier needs all three stats above its bounds: money 500, business 20 and
            // pleasure 150 give tier 2; any stat at or below the lower bounds keeps tier 1.
            if (money > 3000 && business > 100 && pleasure > 600)
            {
                money_add = 3;
            }
            else if (money > 300 && business > 10 && pleasure > 100)
            {
                money_add = 2;
            }   
            // Computer players get their own portrait by tier and a grey panel.
            if(Game.IsComputerOnTurn())
            {
                playerImage.sprite = Resources.Load<Sprite>("Sprites/avatar_computer" + money_add);
                playerColorPanel.GetComponent<Image>().color = Color.gray;
            } 
            else
            {
                // Ids below 4 map to male sprites as they are; higher ids wrap to female sprites 1
                // to 4 (4 becomes 1, 7 becomes 4). The tier is appended, so id 2 at tier 3 loads
                // "Sprites/avatar_male23".
                int idAfterAdjustment = id < 4 ? id : id % 4 + 1;
                playerImage.sprite = Resources.Load<Sprite>((id < 4 ? "Sprites/avatar_male" : "Sprites/avatar_female") + idAfterAdjustment + "" + money_add);
                // Colour follows seat position 0 to 3; any other position keeps the previous
                // colour.
                if (Game.currentPlayerPositionInList == 0)
                {
                    playerColorPanel.GetComponent<Image>().color = blue;
                }
                else if (Game.currentPlayerPositionInList == 1)
                {
                    playerColorPanel.GetComponent<Image>().color = red;
                }
                else if (Game.currentPlayerPositionInList == 2)
                {
                    playerColorPanel.GetComponent<Image>().color = green;
                }
                else if (Game.currentPlayerPositionInList == 3)
                {
                    playerColorPanel.GetComponent<Image>().color = yellow;
                }
            }
        }
        else
        {
            if (Game.currentPlayerPositionInList == 0)
            {
                playerImage.sprite = Resources.Load<Sprite>("Sprites/blue_player");
                playerColorPanel.GetComponent<Image>().color = blue;
            }
            else if (Game.currentPlayerPositionInList == 1)
            {
                playerImage.sprite = Resources.Load<Sprite>("Sprites/red_player");
                playerColorPanel.GetComponent<Image>().color = red;
            }
            else if (Game.currentPlayerPositionInList == 2)
            {
                playerImage.sprite = Resources.Load<Sprite>("Sprites/green_player");
                playerColorPanel.GetComponent<Image>().color = green;
            }
            else if (Game.currentPlayerPositionInList == 3)
            {
                playerImage.sprite = Resources.Load<Sprite>("Sprites/yellow_player");
                playerColorPanel.GetComponent<Image>().color = yellow;
            }
            // A human with no name yet gets the name panel, flagged in the shared open-panel flag.
            if(Game.CurrentTurn.Player.Name == null)
            {
                PanelOpenStatic.InfoPanelOpen = true;
                playerNamePanel.SetActive(true);
            }
        }
        if (Game.CurrentTurn.Player.Name == null)
        {
            // Fallback label built from the player id.
            playerNameText.text = "Spieler " + Game.CurrentTurn.Player.Id;
        }
        else
        {
            playerNameText.text = Game.CurrentTurn.Player.Name;
        }
    }

    void SetButtons(object ob)
    {
        // Reminder thresholds are one lower than the penalty thresholds in Player.OpenTurn: car 3
        // vs 4, tax 2 vs 3, workshop 14 vs 15, dental 4 vs 5.
        carWashRequired.gameObject.SetActive(Game.CurrentTurn.Player.CurrentCar != null && Game.TurnsElapsed(Game.CurrentTurn.Player.LastCarWashTurnNumber, 3));
        taxCheckRequired.gameObject.SetActive(Game.TurnsElapsed(Game.CurrentTurn.Player.LastTaxCheckTurnNumber, 2));
        workshopCheckRequired.gameObject.SetActive(Game.TurnsElapsed(Game.CurrentTurn.Player.LastWorkShopTurnNumber, 14));
        dentalCheckRequired.gameObject.SetActive(Game.TurnsElapsed(Game.CurrentTurn.Player.LastDentalCheckTurnNumber, 4));
    }

    void SetIcons(object ob)
    {
        bool driversLicence = Game.CurrentTurn.Player.HasDriversLicence;
        bool passport = Game.CurrentTurn.Player.HasPassport;
        bool bankAccount = Game.CurrentTurn.Player.HasBankAccount;
        bool carInsurance = Game.CurrentTurn.Player.HasCarInsurance;

        // Each document icon loads the "_active" or "_inactive" variant of its sprite.
        driversLicenceImage.sprite = Resources.Load<Sprite>("Sprites/drivers_licence_" + (driversLicence ? "active" : "inactive"));
        passportImage.sprite = Resources.Load<Sprite>("Sprites/passport_icon_" + (passport ? "active" : "inactive"));
        bankAccountImage.sprite = Resources.Load<Sprite>("Sprites/bank_account_" + (bankAccount ? "active" : "inactive"));
        carInsuranceImage.sprite = Resources.Load<Sprite>("Sprites/car_insurance_" + (carInsurance ? "active" : "inactive"));
    }

    /// <summary>
    /// Expects "state|text": state "0" shows the sad image, any other state the info image. The
    /// payload must contain a bar, and text after a second bar is dropped.
    /// </summary>
    void ShowInfoPanel(object ob)
    {
        if (playerInfoPanel)
        {
            string msg = (string)ob;
            string msgText = msg.Split('|')[1];
            string state = msg.Split('|')[0];
            PanelOpenStatic.InfoPanelOpen = true;
            infoImage.sprite = Resources.Load<Sprite>(state.Equals("0") ? "Sprites/sad_player" : "Sprites/info");
            infoText.text = msgText;
            playerInfoPanel.SetActive(true);
        }
    }

    void HomeChanged(object ob)
    {
        Player player = Game.CurrentTurn.Player;
        bool isHouse = player.IsCurrentHomeHouse();
        // The home's skillLevel picks the sprite number; without a home it is 1 and the apartment
        // sprite is shown.
        short skillLevel = player.CurrentHome != null ? player.CurrentHome.skillLevel : (short)1;
        if (isHouse)
        {
            houseSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/house" + skillLevel);
            houseSprite.SetActive(true);
            apartmentSprite.SetActive(false);
        }
        else
        {
            apartmentSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/apartments" + skillLevel);
            houseSprite.SetActive(false);
            apartmentSprite.SetActive(true);
        }
        if(homeTableImage != null)
        {
            // House interiors are numbered after the three apartment ones: apartment level 2 uses
            // home_interior2, house level 2 uses home_interior5.
            homeTableImage.sprite = Resources.Load<Sprite>("Sprites/home_interior" + (skillLevel + (isHouse ? 3 : 0)));
        }
    }

    void ShowBonusPanel(object ob)
    {
        // Only a BonusAction payload is handled; its pleasureGain is added here and "statusChange"
        // tells other views to refresh.
        if (bonusPanel && ob.GetType().Equals(typeof(BonusAction)))
        {
            PanelOpenStatic.InfoPanelOpen = true;
            BonusAction action = (BonusAction)ob;
            bonusText.text = action.accomplishText;
            bonusFixedText.text = "Tatttaaaaa!! Sie haben eine von 8 Abhängigkeiten gefunden :)";
            Game.CurrentTurn.Player.addPleasure(action.pleasureGain);
            EventManager.TriggerEvent("statusChange", null);
            EventManager.TriggerEvent("playTadaSound", null);
            // A panel still closing from an earlier message opens anew.
            bonusPanelClosing = false;
            bonusPanel.SetActive(false);
            bonusPanel.SetActive(true);
            // Starts the close timer LateUpdate checks.
            bonusPanelShowTime = ArtificialInteligence2.GetCurrentTimeInMillis();
        }
    }

    /// <summary>
    /// Uses the bonus panel with the fixed line blanked and the same close timer.
    /// </summary>
    void ShowCreditDonePanel(object ob)
    {
        PanelOpenStatic.InfoPanelOpen = true;
        bonusFixedText.text = string.Empty;
        bonusText.text = "Kredit ist abbezahlt!";
        bonusPanelShowTime = ArtificialInteligence2.GetCurrentTimeInMillis();
        bonusPanelClosing = false;
        bonusPanel.SetActive(false);
        bonusPanel.SetActive(true);
    }

    void LateUpdate()
    {
        // Two phases from the show time: after 3 s the animator gets PanelState 2 and closing is
        // marked; after 10 s the panel is hidden, the open-panel flag cleared and the timer
        // stopped. Shown at 0, closing starts at 3001 ms and the panel disappears at 10001 ms.
        if (bonusPanel != null && bonusPanelShowTime > 0 &&
            ArtificialInteligence2.GetCurrentTimeInMillis() - bonusPanelShowTime > 3000 && !bonusPanelClosing)
        {
            bonusPanelAnimator.SetInteger("PanelState", 2);
            bonusPanelClosing = true;
        }
        else if (bonusPanel != null && bonusPanelShowTime > 0 && 
                 ArtificialInteligence2.GetCurrentTimeInMillis() - bonusPanelShowTime > 10000 && bonusPanelClosing)
        {
            bonusPanelClosing = false;
            bonusPanel.SetActive(false);
            PanelOpenStatic.InfoPanelOpen = false;
            bonusPanelShowTime = 0;
        }
    }
}
