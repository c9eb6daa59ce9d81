/*
 * Builds the whole scene in code. Build creates each object by name, adds its components and fills
 * in the fields the scripts read; Program.Main calls it before Host.Load. The helpers nest objects
 * by name under a parent (Child, Add, Screen), give each UI screen its dialog points and close
 * button, and make prefab templates (Cell, Row) that go to Host.RegisterPrefab. Scripts that read
 * a prefab's labels by child index depend on the order the names are passed to Row. Nothing is
 * kept between calls, and each call of Build makes a fresh set of objects.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The program's start, in place of the editor's scene and prefabs: creates the game's objects
/// from their classes, wires their fields and registers the prefabs. Loading the scene then wakes
/// them all, as Unity does.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // The local reference is used below because Parameters.inst is set only in Awake, which
        // has not run yet while Build works.
        Parameters parameters = new GameObject("Parameters").AddComponent<Parameters>();

        GameObject mainCamera = new GameObject("MainCamera");
        // Camera.main finds the camera by this tag, and Parameters.GetCameraGroups reads its
        // orthographicSize and position to pick the groups in view.
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0f, 0f, -10f);
        mainCamera.AddComponent<Camera>().orthographic = true;
        parameters.nguiCam = new GameObject("UICamera").AddComponent<Camera>();

        Ngui ngui = new GameObject("Ngui").AddComponent<Ngui>();

        GameController game = new GameObject("GameController").AddComponent<GameController>();
        // The board is a child of the GameController's object, so it moves with that object.
        game.board = Add<SpriteRenderer>("Board", game.transform).gameObject;

        // Program looks this object up by the name Joystick to send OnJoystick each frame of a run
        // command, so the name must stay as it is.
        new GameObject("Joystick").AddComponent<JoysticController>();

        Cell("PlayerJelly", "Player", true);
        Cell("PlayerPart", "Player", true);
        // Only the virus prefab sets isVirus; the two player prefabs keep the default.
        Cell("VirusPrefab", "Virus", true).GetComponent<NetworkJelly>().isVirus = true;

        PhotonController photon = new GameObject("PhotonController").AddComponent<PhotonController>();
        // The controller's PhotonView gets a fixed viewID of 1.
        photon.gameObject.AddComponent<PhotonView>().viewID = 1;
        // Food is made with networked false, so its prefab has no PhotonView or NetworkJelly, only
        // Player, a collider and a sprite.
        photon.foodPref = Cell("Food", "Food", false);

        // The score label is made under Ngui but handed on to the news ticker as its labelScore.
        BuildUI(parameters.nguiCam.gameObject, Add<UILabel>("ScoreLabel", ngui.transform), photon);

        new GameObject("Circle1").AddComponent<CircleRotate1>();
        new GameObject("Circle2").AddComponent<CircleRotate2>();
        new GameObject("Halo").AddComponent<haloEffect>().rotating = true;
        // Three seconds until the DeadTime object is destroyed.
        new GameObject("DeadTime").AddComponent<DeadTime>().deadTime = 3f;
    }

    /// <summary>
    /// A cell prefab: Player, a circle collider and a sprite child; networked ones have their
    /// PhotonView and NetworkJelly, food has neither.
    /// </summary>
    static GameObject Cell(string name, string tag, bool networked)
    {
        // Each call registers a new prefab, and the object handed back is that same registered
        // template.
        GameObject cell = new GameObject(name);
        cell.tag = tag;
        if (networked)
        {
            cell.AddComponent<PhotonView>();
            cell.AddComponent<NetworkJelly>();
        }
        cell.AddComponent<Player>();
        cell.AddComponent<CircleCollider2D>();
        Add<SpriteRenderer>("Sprite", cell.transform);
        Host.RegisterPrefab(cell);
        return cell;
    }

    static void BuildUI(GameObject uiCamera, UILabel scoreLabel, PhotonController photon)
    {
        UIController ui = new GameObject("UIController").AddComponent<UIController>();
        Transform root = ui.transform;
        // One UISampleData on the controller is shared by the main menu, statistics, leaderboards
        // and credits screens.
        UISampleData data = ui.interfaceData = ui.gameObject.AddComponent<UISampleData>();

        UIMainMenu menu = ui.mainMenu = Screen<UIMainMenu>("MainMenu", root);
        menu.interfaceControl = ui;
        menu.sampleData = data;
        menu.interfaceCamera = uiCamera;
        menu.tickerContainer = Child("TickerContainer", menu.transform);
        menu.statsContainer = Child("StatsContainer", menu.transform);
        menu.optionsContainer = Child("OptionsContainer", menu.transform);
        menu.storeContainer = Child("StoreContainer", menu.transform);
        menu.playContainer = Child("PlayContainer", menu.transform);
        menu.upgradesContainer = Child("UpgradesContainer", menu.transform);
        menu.missionsContainer = Child("MissionsContainer", menu.transform);
        menu.creditsContainer = Child("CreditsContainer", menu.transform);
        menu.cheevosContainer = Child("CheevosContainer", menu.transform);
        menu.leaderboardsContainer = Child("LeaderboardsContainer", menu.transform);
        menu.newsTicker = menu.tickerContainer.AddComponent<UINewsTicker>();
        menu.newsTicker.labelTicker = Add<UILabel>("Ticker", menu.tickerContainer.transform);
        menu.newsTicker.labelScore = scoreLabel;
        // A screen's close button is built last, because Button replaces the screen's interface
        // button and collider lists.
        Button(menu, "MainMenuClose", menu.CloseUI);

        // Play keeps the name, closes the dialog and spawns the cell.
        UIStartDialog start = ui.startDialog = Screen<UIStartDialog>("StartDialog", root);
        // Dialog writes the screen's close and open points through the out parameters and hands
        // back the dialog object to slide.
        start.mainDialog = Dialog(start, out start.closePoint, out start.openPoint);
        start.inputNameLabel = Add<UILabel>("NameInput", start.mainDialog.transform);
        start.Ads = Child("Ads", start.mainDialog.transform).transform;
        start.NoAds = Child("NoAds", start.mainDialog.transform).transform;
        // The callbacks are added in this order and run in this order: keep the name, close the
        // dialog, then spawn.
        Button(start, "Play", start.InitPlayerName, start.CloseUI, delegate { photon.SpawnPlayers(); });

        // The one UIStatistics is stored in both statsMenu and statistic.
        UIStatistics stats = ui.statsMenu = ui.statistic = Screen<UIStatistics>("Statistics", root);
        stats.sampleData = data;
        stats.mainDialog = Dialog(stats, out stats.closePoint, out stats.openPoint);
        stats.resizeFrame = Child("ResizeFrame", stats.mainDialog.transform);
        stats.windowLeft = Add<UIPanel>("WindowLeft", stats.resizeFrame.transform).gameObject;
        stats.windowRight = Add<UIPanel>("WindowRight", stats.resizeFrame.transform).gameObject;
        stats.killChart = Add<UIPieWidget>("KillChart", stats.windowLeft.transform);
        // UIPieWidget reads a slice's percent label with GetComponentInChildren and its fill from
        // the root UITexture.
        stats.killChart.slicePrefab = Row<UITexture>("PieSlice", "Percent").gameObject;
        stats.scoreBox = Add<UIStatsBox>("ScoreBox", stats.windowRight.transform);
        // UIStatsBox reads child 0 as the stat's name and child 1 as its value, which matches the
        // order Name, Value given here.
        stats.scoreBox.rowPrefab = Row<UIWidget>("StatRow", "Name", "Value").gameObject;
        Button(stats, "StatisticsClose", stats.CloseUI);

        // The listing's labels are picked by child index, so indexes 0 to 4 below follow the names
        // in this call: Position, Name, Multiplier, Time, Score.
        UILeaderBoardListing listing = Row<UISprite>("LeaderboardListing", "Position", "Name", "Multiplier", "Time", "Score").gameObject.AddComponent<UILeaderBoardListing>();
        listing.listingFrame = listing.GetComponent<UISprite>();
        listing.positionLabel = Label(listing, 0);
        listing.nameLabel = Label(listing, 1);
        listing.multiplierLabel = Label(listing, 2);
        listing.timeLabel = Label(listing, 3);
        listing.scoreLabel = Label(listing, 4);
        listing.highlightText = new Color(1f, 0.8f, 0f);
        listing.normalText = new Color(1f, 1f, 1f);
        UILeaderboards boards = Screen<UILeaderboards>("Leaderboards", root);
        boards.dialogBox = Dialog(boards, out boards.closePoint, out boards.openPoint);
        boards.sampleData = data;
        boards.theList = Add<UIGrid>("List", boards.dialogBox.transform).gameObject;
        // The list object starts inactive.
        boards.theList.SetActive(false);
        boards.entryPrefab = listing.gameObject;
        Button(boards, "LeaderboardsClose", boards.CloseUI);

        UICreditsEntry entry = Row<UIWidget>("CreditsEntry", "Title", "Name").gameObject.AddComponent<UICreditsEntry>();
        entry.titleLabel = Label(entry, 0);
        entry.nameLabel = Label(entry, 1);
        UICredits credits = Screen<UICredits>("Credits", root);
        credits.buttonBar = Child("ButtonBar", credits.transform);
        // The credits' button bar sits 430 units below the screen's origin.
        credits.buttonBar.transform.localPosition = new Vector3(0f, -430f, 0f);
        credits.creditsContainer = Child("CreditsList", credits.transform);
        credits.entryPrefab = entry.gameObject;
        credits.dataSource = data;
        Button(credits, "CreditsClose", credits.CloseUI);

        UIAchievements cheevos = Screen<UIAchievements>("Achievements", root);
        cheevos.dialogBox = Dialog(cheevos, out cheevos.closePoint, out cheevos.openPoint);
        Button(cheevos, "AchievementsClose", cheevos.CloseUI);

        UIMissions missions = Screen<UIMissions>("Missions", root);
        missions.dialogBox = Dialog(missions, out missions.closePoint, out missions.openPoint);
        Button(missions, "MissionsClose", missions.CloseUI);

        UIOptions options = Screen<UIOptions>("Options", root);
        options.dialogBox = Dialog(options, out options.closePoint, out options.openPoint);
        Button(options, "OptionsClose", options.CloseUI);

        UIConfirmDialog confirm = Screen<UIConfirmDialog>("ConfirmDialog", root);
        confirm.mainDialog = Dialog(confirm, out confirm.closePoint, out confirm.openPoint);
        Button(confirm, "ConfirmDialogClose", confirm.CloseUI);

        UIStore store = Screen<UIStore>("Store", root);
        store.mainDialog = Dialog(store, out store.closePoint, out store.openPoint);
        store.resizeFrame = Child("ResizeFrame", store.mainDialog.transform);
        store.bundlesLeft = Add<UIPanel>("BundlesLeft", store.resizeFrame.transform).gameObject;
        store.bundlesRight = Add<UIPanel>("BundlesRight", store.resizeFrame.transform).gameObject;
        Button(store, "StoreClose", store.CloseUI);

        UIUpgrades upgrades = Screen<UIUpgrades>("Upgrades", root);
        upgrades.mainDialog = Dialog(upgrades, out upgrades.closePoint, out upgrades.openPoint);
        upgrades.resizeFrame = Child("ResizeFrame", upgrades.mainDialog.transform);
        upgrades.listDialog = Add<UIPanel>("ListDialog", upgrades.resizeFrame.transform).gameObject;
        upgrades.purchaseDialog = Add<UIPanel>("PurchaseDialog", upgrades.resizeFrame.transform).gameObject;
        Button(upgrades, "UpgradesClose", upgrades.CloseUI);

        UIFXShutters shutters = ui.shutters = Add<UIFXShutters>("Shutters", root);
        shutters.topShutter = Add<UIWidget>("TopShutter", shutters.transform);
        shutters.lowerShutter = Add<UIWidget>("LowerShutter", shutters.transform);
        // Both shutters start at zero height.
        shutters.topShutter.height = shutters.lowerShutter.height = 0;

        UICustomSlider slider = Add<UICustomSlider>("Slider", root);
        // The UISlider sits on the same Slider object, so Program's set command, which looks it up
        // with GetComponent, finds it there.
        slider.targetSlider = slider.gameObject.AddComponent<UISlider>();
        slider.valueLabel = Add<UILabel>("Value", slider.transform);

        UILabelButton labelButton = Add<UILabelButton>("LabelButton", root);
        labelButton.buttonLabel = Add<UILabel>("Label", labelButton.transform);
        labelButton.pressedOutline = new Color(1f, 0.5f, 0f);
        labelButton.idleOutline = new Color(0f, 0f, 0f);

        // Toggle gives the object both a UIToggle and a UIButton before the toggle button's own
        // script is added.
        UIToggleButton toggleButton = Toggle("ToggleButton", root).AddComponent<UIToggleButton>();
        toggleButton.frameSprite = Add<UISprite>("Frame", toggleButton.transform);
        toggleButton.frameSprite.spriteName = "UI-SPR_Button05_Idle";
        toggleButton.lightSprite = Child("Light", toggleButton.transform);
        // The light starts off, and the upgrade item's selection sprite below starts fully
        // transparent.
        toggleButton.lightSprite.SetActive(false);

        UIUpgradeItem upgradeItem = Toggle("UpgradeItem", root).AddComponent<UIUpgradeItem>();
        upgradeItem.selectionSprite = Add<UISprite>("Selection", upgradeItem.transform);
        upgradeItem.selectionSprite.alpha = 0f;

        Add<UITexture>("RadialUnderlay", root).gameObject.AddComponent<UIFXRadialUnderlay>();
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Each screen is a UIPanel object under the root, and the UIManager subclass is added to that
    /// same object.
    /// </summary>
    static T Screen<T>(string name, Transform parent) where T : UIManager
    {
        return Add<UIPanel>(name, parent).gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The screen's dialog, which slides between a close point below the screen and an open point.
    /// </summary>
    static GameObject Dialog(UIManager screen, out Transform closePoint, out Transform openPoint)
    {
        closePoint = Child("ClosePoint", screen.transform).transform;
        // The close point is 1200 units below the screen's origin, while the open point is left at
        // the origin.
        closePoint.localPosition = new Vector3(0f, -1200f, 0f);
        openPoint = Child("OpenPoint", screen.transform).transform;
        // The dialog is made at local zero, the same place as the open point.
        return Child("Dialog", screen.transform);
    }

    /// <summary>
    /// A button with its collider, among the screen's interface buttons, running onClick.
    /// </summary>
    static void Button(UIManager screen, string name, params EventDelegate.Callback[] onClick)
    {
        UIButton button = Add<UIButton>(name, screen.transform);
        foreach (EventDelegate.Callback callback in onClick)
        {
            // EventDelegate.Add skips a callback equal to one already in the list, so a duplicate
            // passed in runs only once.
            EventDelegate.Add(button.onClick, callback);
        }
        // Each call replaces these arrays with one-element arrays, so a screen keeps only the
        // button made last.
        screen.interfaceButtons = new GameObject[] { button.gameObject };
        screen.interfaceColliders = new BoxCollider[] { button.gameObject.AddComponent<BoxCollider>() };
    }

    static GameObject Toggle(string name, Transform parent)
    {
        GameObject go = Add<UIToggle>(name, parent).gameObject;
        go.AddComponent<UIButton>();
        return go;
    }

    /// <summary>
    /// A prefab: a widget with a label child for each name given.
    /// </summary>
    static T Row<T>(string name, params string[] labels) where T : Component
    {
        // The row's root has no parent; its labels are its children, in the order the names are
        // given.
        T row = new GameObject(name).AddComponent<T>();
        foreach (string label in labels)
        {
            Add<UILabel>(label, row.transform);
        }
        Host.RegisterPrefab(row.gameObject);
        return row;
    }

    static UILabel Label(Component row, int index)
    {
        // The index counts children in creation order, which for a Row is the order of its label
        // names.
        return row.transform.GetChild(index).GetComponent<UILabel>();
    }
}
