/*
 * Builds the object tree of either the Menu or the Town scene whenever the engine loads a scene by
 * name. Small helpers create named objects under a parent and add components, so a caller gets a
 * component back and sets its fields at once. BuildTown reads the running game: Game.Entities for
 * the panels, cars and buildings, and the current player for the start position. Game.NewGame or
 * Game.LoadGame must therefore have run before the town is loaded. Each root is created inactive,
 * filled, and then switched on as its last step.
 */
using System.Collections.Generic;
using System.Reflection;
using ProgressBar;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes as their scene files would: the game's own components on their
/// objects, with the fields a scene sets. A scene is built inactive and then switched on, so Unity's
/// Awake and OnEnable find every field set.
/// </summary>
public static class Scenes
{
    /// <summary>The menu's settings, taken from the command line.</summary>
    public static int humanPlayers = 1;
    /// <summary>
    /// With a computer player the menu's grid gets one slot more than the human players.
    /// </summary>
    public static bool computerPlayer = true;
    public static double moneyGoal = 5000;
    public static int businessGoal = 100;
    public static int pleasureGoal = 100;

    /// <summary>Where the buildings stand: at the computer's destinations first, then the others.</summary>
    public static readonly Dictionary<string, Vector3> Doors = new Dictionary<string, Vector3>
    {
        { "Valnebex", new Vector3(3.42f, 0, -6.29f) }, { "Zenrafen", new Vector3(8.41f, 0, -12.89f) },
        { "Clever Clean Waschstraße", new Vector3(-13.51f, 0, -10.82f) }, { "Restaurant", new Vector3(-3.6f, 0, -11.32f) },
        { "Velriza", new Vector3(-4.25f, 0, -6.65f) }, { "Wirtschaftsförderung Kreis Kleve", new Vector3(20.31f, 0, -14.61f) },
        { "Quartier", new Vector3(-3.45f, 0, -18.23f) }, { "Teleservice", new Vector3(10.17f, 0, -7.15f) },
        { "Kino", new Vector3(-10.81f, 0, -15.48f) }, { "Hochschule", new Vector3(-9.44f, 0, -8.28f) },
        { "Paessens", new Vector3(2.71f, 0, -15.01f) }, { "Weezee", new Vector3(6.85f, 0, -17.76f) },
        { "Bestax", new Vector3(16.49f, 0, -6.52f) }, { "FC Kleve", new Vector3(-18.72f, 0, -13.01f) },
        { "Schwannenburg", new Vector3(14f, 0, -20f) }, { "Aldavel", new Vector3(20f, 0, -10f) },
        { "Dr. Morlin", new Vector3(0f, 0, -2f) }, { "Sparkasse", new Vector3(-8f, 0, -2f) },
        { "KKH", new Vector3(10f, 0, -2f) }, { "Haushaltgeschäft", new Vector3(-2f, 0, -22f) },
        { "Teamsports Hasselt", new Vector3(-14f, 0, -20f) },
        { "Apartment", new Vector3(-15.5f, 0, -4.5f) }, { "House", new Vector3(-20.5f, 0, -6.5f) },
    };

    /// <summary>
    /// Only panels whose entity name matches one of these exactly get a Work button.
    /// </summary>
    private static readonly string[] Employers = { "Clever Clean Waschstraße", "Teleservice", "Bestax", "Wirtschaftsförderung Kreis Kleve" };

    /// <summary>
    /// Any name other than "Menu" builds the town, so an unknown scene name also gives the town.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "Menu") BuildMenu(); else BuildTown();
    }

    /// <summary>
    /// With a null parent the object stays at the top of the tree. Host.Screen keys each object as
    /// parent name/name, so these names are what the text output shows.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Returns the component, not the object; callers reach the object through its gameObject.
    /// </summary>
    private static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Only offsetMax is set: the width given (300 by default) and a height of 40. Host.Screen
    /// reads offsets only for children of a ScrollableList.
    /// </summary>
    private static Text Label(string name, GameObject parent, string text = "", float width = 300)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        ((RectTransform)label.transform).offsetMax = new Vector2(width, 40);
        return label;
    }

    /// <summary>
    /// The caption is a child Text named "Label". Host.Press matches a button by its own name or by
    /// that child's text.
    /// </summary>
    private static Button ButtonOf(string name, GameObject parent, string text)
    {
        Button button = Add<Button>(name, parent);
        Label("Label", button.gameObject, text);
        return button;
    }

    private static Image ImageOf(string name, GameObject parent)
    {
        return Add<Image>(name, parent);
    }

    /// <summary>
    /// valueStates holds pairs of an int value and a state name. For example, the airplane's 1,
    /// "AirplaneFlyby", 2, "AirplaneIdle" maps FlyBy 1 to the flyby and 2 back to idle. An odd
    /// count throws at i + 1, and a non-int value throws on the cast.
    /// </summary>
    private static Animator AnimatorOn(GameObject go, string defaultState, string parameter, params object[] valueStates)
    {
        Animator animator = go.AddComponent<Animator>();
        animator.defaultState = defaultState;
        for (int i = 0; i < valueStates.Length; i += 2) animator.SetState(parameter, (int)valueStates[i], (string)valueStates[i + 1]);
        return animator;
    }

    /// <summary>A private field the scene file sets, as [SerializeField] does.</summary>
    private static void Serialized(object target, string field, object value)
    {
        // GetField with these flags finds only a non-public instance field declared on the
        // target's own type. When none has that name, GetField returns null and the SetValue call
        // throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static void BuildMenu()
    {
        GameObject root = new GameObject("Menu");
        root.SetActive(false);
        Label("Title", root, "Hauptmenü");
        MainMenu menu = root.AddComponent<MainMenu>();
        menu.humanPlayers = humanPlayers;
        menu.computerPlayer = computerPlayer;
        menu.moneyGoal = moneyGoal;
        menu.businessGoal = businessGoal;
        menu.pleasureGoal = pleasureGoal;
        ButtonOf("NewGame", root, "Neues Spiel").onClick.AddListener(menu.NewGameEvent);
        ButtonOf("Continue", root, "Weiter").onClick.AddListener(menu.ContinueGameEvent);
        GameObject slot = Obj("PlayerSlot", root);
        ((RectTransform)slot.transform).offsetMax = new Vector2(100, 50);
        GameObject grid = Obj("PlayerGrid", root);
        ((RectTransform)grid.transform).offsetMax = new Vector2(400, 100);
        ScrollableList list = grid.AddComponent<ScrollableList>();
        list.itemPrefab = slot;
        // For example, 2 humans with the computer give 3 slots in 2 columns.
        list.itemCount = humanPlayers + (computerPlayer ? 1 : 0);
        list.columnCount = 2;
        root.SetActive(true);
    }

    private static void BuildTown()
    {
        GameObject root = new GameObject("Town");
        root.SetActive(false);
        Camera camera = Add<Camera>("Main Camera", root);
        camera.transform.position = new Vector3(0, 20, 0);
        // Host.Click turns a building's position into a screen point with the first Camera it
        // finds, which is this one.
        Add<BackgroundClick>("Background", root).cam = camera;

        GameObject sounds = Obj("Sounds", root);
        PlaySounds playSounds = sounds.AddComponent<PlaySounds>();
        // Every public field of PlaySounds gets its own AudioSource child, named after the field.
        // A public field of another type would make SetValue throw.
        foreach (FieldInfo field in typeof(PlaySounds).GetFields())
        {
            field.SetValue(playSounds, Add<AudioSource>(field.Name, sounds));
        }
        Add<CustomEventHandler>("CustomEvents", root);
        GameObject airplane = Obj("Airplane", root);
        // FlyBy 1 starts the flyby and 2 returns to idle. FlightPurchased gets this object to
        // drive it.
        AnimatorOn(airplane, "AirplaneIdle", "FlyBy", 1, "AirplaneFlyby", 2, "AirplaneIdle");
        Add<FlightPurchased>("Flight", root).airplane = airplane;
        Add<ArtificialInteligence2>("Computer", root);

        // One agent walks the town; the figure, or the player's car, follows it.
        GameObject target = Obj("PlayerTarget", root);
        // GetHomeDestination reads CurrentTurn.Player, so the figure starts at the current
        // player's house or apartment door.
        target.transform.position = Game.GetHomeDestination();
        NavMeshAgent agent = target.AddComponent<NavMeshAgent>();
        GameObject figure = Obj("Player", root);
        // Direction 9999 hides the figure and 10000 makes it appear. Host.Screen reports the
        // figure only while its clip name does not end in "Hidden".
        AnimatorOn(figure, "PlayerIdle", "Direction", 9999, "PlayerHidden", 10000, "PlayerAppear");
        PlayerMoveScript move = figure.AddComponent<PlayerMoveScript>();
        move.target = target.transform;
        move.myAgent = agent;
        // One car object is made for each item of type "car" across all entities. All of them
        // share the single target and agent with the figure.
        foreach (Entity entity in Game.Entities.entities)
        {
            foreach (Item item in entity.items.FindAll(i => i.type == "car"))
            {
                GameObject car = Obj("Car " + item.name, root);
                // Cars start in CarHidden, so Host.Screen leaves them out until a Direction of
                // 10000 makes one appear.
                AnimatorOn(car, "CarHidden", "Direction", 9999, "CarHidden", 10000, "CarAppear");
                CarScript carScript = car.AddComponent<CarScript>();
                carScript.target = target.transform;
                carScript.myAgent = agent;
                carScript.playerCarName = item.name;
            }
        }

        GameObject hud = Obj("HUD", root);
        GameObject finishPanel = Obj("FinishPanel", hud);
        Label("FinishText", finishPanel, "Glückwunsch! Du hast alle Ziele erreicht.");
        // The finish panel starts hidden and is handed to every entity panel's ClosePanel.
        finishPanel.SetActive(false);

        GameObject homePanel = Obj("PanelHome", root);
        GameObject newsImage = null;
        Image homeTable = null;
        GameObject apartment = null, house = null;
        foreach (Entity entity in Game.Entities.entities)
        {
            // The entity "Zuhause" uses the PanelHome object. It gets two buildings, Apartment and
            // House, both carrying the entity name "Zuhause".
            bool home = entity.name == "Zuhause";
            GameObject panel = home ? homePanel : Obj("Panel " + entity.name, root);
            BuildPanel(panel, entity.name, finishPanel, home);
            if (home)
            {
                Image news = ImageOf("News", panel);
                news.sprite = Resources.Load<Sprite>("Sprites/news");
                newsImage = news.gameObject;
                newsImage.SetActive(false);
                homeTable = ImageOf("HomeTable", panel);
                // The weekend label is a child of the News image, so it is shown only while the
                // news is.
                panel.AddComponent<WeekendScript>().text = Label("WeekendItems", newsImage);
                apartment = Building("Apartment", entity.name, root, panel, homePanel, agent, newsImage);
                house = Building("House", entity.name, root, panel, homePanel, agent, newsImage);
            }
            else
            {
                // The building takes the entity's name, so every entity name other than "Zuhause"
                // must be a key of Doors.
                Building(entity.name, entity.name, root, panel, homePanel, agent, null);
            }
            // Panels are deactivated only after all their components and fields are set.
            panel.SetActive(false);
        }
        BuildHud(hud, apartment, house, homeTable, agent);
        root.SetActive(true);
    }

    private static GameObject Building(string name, string entity, GameObject root, GameObject panel, GameObject homePanel,
        NavMeshAgent agent, GameObject newsImage)
    {
        GameObject building = Obj(name, root);
        // A name missing from Doors throws KeyNotFoundException.
        Vector3 door = Doors[name];
        building.transform.position = door;
        // Host.Click refuses objects without a Collider, so this is what makes a building
        // clickable.
        building.AddComponent<Collider>().size = new Vector3(2, 1, 2);
        building.AddComponent<SpriteRenderer>();
        AnimatorOn(building, "BuildingIdle", "BuildingState", 1, "BuildingSelected", 2, "BuildingIdle");
        BuildingClick3 click = building.AddComponent<BuildingClick3>();
        click.gameObjectPanel = panel;
        click.homePanel = homePanel;
        click.playerAgent = agent;
        // The door coordinates are copied as three floats. y is 0 for every entry of Doors.
        click.x = door.x;
        click.y = door.y;
        click.z = door.z;
        click.building = building;
        click.entityName = entity;
        click.newsImage = newsImage;
        return building;
    }

    private static void BuildPanel(GameObject panel, string entity, GameObject finishPanel, bool home)
    {
        // Every panel opens in PanelOpen, and a PanelState of 2 plays ValnebexPanelClose, whatever
        // the entity.
        AnimatorOn(panel, "PanelOpen", "PanelState", 2, "ValnebexPanelClose");
        Image portrait = ImageOf("Portrait", panel);
        panel.AddComponent<AvatarSetter>().image = portrait;
        Text baloon = Label("Baloon", panel);
        panel.AddComponent<DynamicPanelBaloonScript>().baloon = baloon;
        // The offer button is an inactive template that PanelItemList is given for its list
        // entries. It has no listener of its own.
        GameObject prefab = Obj("OfferButton", panel);
        prefab.AddComponent<Button>();
        Label("Label", prefab);
        prefab.SetActive(false);
        PanelItemList list = panel.AddComponent<PanelItemList>();
        list.itemButtonPrefab = prefab;
        list.listContent = Obj("Offers", panel).transform;
        // Exact match, so "Bestax" gets a Work button and "Bestax GmbH" would not.
        if (System.Array.IndexOf(Employers, entity) >= 0)
        {
            Add<ActionButton>("Work", panel).actionButton = ButtonOf("WorkButton", panel, "Arbeiten");
        }
        if (entity == "Hochschule")
        {
            ActionButton learn = Add<ActionButton>("Learn", panel);
            learn.isEducationButton = true;
            learn.actionButton = ButtonOf("LearnButton", panel, "Lernen");
        }
        if (entity == "FC Kleve")
        {
            Add<TrainingButton>("Training", panel).button = ButtonOf("TrainingButton", panel, "Trainieren");
        }
        ClosePanel close = panel.AddComponent<ClosePanel>();
        close.gameObjectPanel = panel;
        close.myText = baloon;
        close.personImage = portrait.gameObject;
        close.finishPanel = finishPanel;
        // Only closing the home panel has finishTurnOnClose set.
        close.finishTurnOnClose = home;
        ButtonOf("CloseButton", panel, "Schließen").onClick.AddListener(close.ClosePanelEvent);
    }

    /// <summary>
    /// Links the HUD's display objects to PlayerDataHandler and adds the name, info and bonus
    /// panels as hidden children of the HUD.
    /// </summary>
    private static void BuildHud(GameObject hud, GameObject apartment, GameObject house, Image homeTable, NavMeshAgent agent)
    {
        PlayerDataHandler data = hud.AddComponent<PlayerDataHandler>();
        data.playerImage = ImageOf("PlayerImage", hud);
        data.playerNameText = Label("PlayerName", hud);
        data.playerColorPanel = ImageOf("PlayerColor", hud).gameObject;
        data.apartmentSprite = apartment;
        data.houseSprite = house;
        data.homeTableImage = homeTable;
        data.driversLicenceImage = ImageOf("DriversLicence", hud);
        data.passportImage = ImageOf("Passport", hud);
        data.bankAccountImage = ImageOf("BankAccount", hud);
        data.carInsuranceImage = ImageOf("CarInsurance", hud);
        data.carWashRequired = Reminder("CarWashReminder", hud, "Autowäsche fällig", "Dein Auto muss bald zu Clever Clean.");
        data.taxCheckRequired = Reminder("TaxCheckReminder", hud, "Steuererklärung fällig", "Die Steuererklärung bei Bestax ist bald fällig.");
        data.dentalCheckRequired = Reminder("DentalCheckReminder", hud, "Zahnarzt fällig", "Die Routineuntersuchung bei Dr. Morlin ist bald fällig.");
        data.workshopCheckRequired = Reminder("WorkshopReminder", hud, "Workshop fällig", "Der Workshop bei Bestax ist bald fällig.");

        // Each Status shows one value named by its valueType string, with its own Text child.
        string[] values = { "money", "business", "pleasure", "time" };
        foreach (string value in values)
        {
            Status status = Add<Status>("Status " + value, hud);
            status.valueType = value;
            status.textField = Label("Text", status.gameObject);
        }
        StatusEducation education = Add<StatusEducation>("Education", hud);
        education.valueType = "education";
        education.schoolStar = ImageOf("School", education.gameObject);
        education.eduStar1 = ImageOf("Star1", education.gameObject);
        education.eduStar2 = ImageOf("Star2", education.gameObject);
        education.eduStar3 = ImageOf("Star3", education.gameObject);
        GameObject dial = Obj("TimeDial", hud);
        dial.AddComponent<Image>();
        ProgressRadialBehaviour progress = dial.AddComponent<ProgressRadialBehaviour>();
        progress.ProgressSpeed = 0.5f;
        // m_AttachedText is a private field, so it is set through reflection rather than by
        // assignment.
        Serialized(progress, "m_AttachedText", Label("Percent", dial));

        ShowInfo info = Add<ShowInfo>("Info", hud);
        info.InfoText = "Erreiche die Ziele für Geld, Business und Gefühl, bevor es die anderen tun!";
        ButtonOf("InfoButton", info.gameObject, "Info").onClick.AddListener(info.ShowInfoPanel);
        BackToMenu back = Add<BackToMenu>("Back", hud);
        back.agent = agent;
        ButtonOf("MenuButton", back.gameObject, "Menü").onClick.AddListener(back.BackToMenuEvent);

        GameObject namePanel = Obj("NamePanel", hud);
        PlayerNamePanel names = namePanel.AddComponent<PlayerNamePanel>();
        names.playerLabel = Label("NameLabel", namePanel);
        names.playerNameInput = Add<InputField>("NameInput", namePanel);
        names.playerNameInput.textComponent = Label("Text", names.playerNameInput.gameObject);
        names.playerNamePanel = namePanel;
        ButtonOf("NameOk", namePanel, "OK").onClick.AddListener(names.SetValue);
        // Seven avatars with ids 1 to 7, the same range that Game.GetFirstUnusedAvatarId searches.
        for (int id = 1; id <= 7; id++)
        {
            PlayerAvatarSelection avatar = Add<PlayerAvatarSelection>("Avatar" + id, namePanel);
            avatar.avatarId = id;
            avatar.avatarImage = avatar.gameObject.AddComponent<Image>();
            avatar.avatarImage.sprite = Resources.Load<Sprite>("Sprites/avatar" + id);
            avatar.avatarSelectionImage = ImageOf("Selected", avatar.gameObject);
            avatar.avatarSelectionImage.sprite = Resources.Load<Sprite>("Sprites/avatar_selected");
            avatar.gameObject.AddComponent<Button>().onClick.AddListener(avatar.SetValue);
        }
        data.playerNamePanel = namePanel;
        // The name panel is hidden at start; PlayerDataHandler holds it as playerNamePanel.
        namePanel.SetActive(false);

        GameObject infoPanel = Obj("InfoPanel", hud);
        data.playerInfoPanel = infoPanel;
        data.infoImage = ImageOf("InfoImage", infoPanel);
        data.infoText = Label("InfoText", infoPanel);
        // The lambda captures infoPanel, so this OK button always hides this same panel through
        // HideInfoPanel.
        ButtonOf("InfoClose", infoPanel, "OK").onClick.AddListener(() => info.HideInfoPanel(infoPanel));
        infoPanel.SetActive(false);

        GameObject bonusPanel = Obj("BonusPanel", hud);
        // Like the entity panels, the bonus panel opens by default and closes on PanelState 2.
        AnimatorOn(bonusPanel, "BonusPanelOpen", "PanelState", 2, "BonusPanelClose");
        data.bonusPanel = bonusPanel;
        data.bonusText = Label("BonusText", bonusPanel);
        data.bonusFixedText = Label("BonusFixedText", bonusPanel);
        bonusPanel.SetActive(false);
    }

    /// <summary>
    /// Makes a HUD button that opens the info panel with the reminder's infoText. The button itself
    /// is returned so PlayerDataHandler can hold it.
    /// </summary>
    private static Button Reminder(string name, GameObject hud, string text, string infoText)
    {
        Button button = ButtonOf(name, hud, text);
        ShowInfo info = button.gameObject.AddComponent<ShowInfo>();
        info.InfoText = infoText;
        button.onClick.AddListener(info.ShowInfoPanel);
        return button;
    }
}
