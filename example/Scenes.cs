/*
 * Builds the objects of each scene when Engine loads it. Register maps five scene names to builder
 * methods, and Engine.LoadScene calls the matching one while it holds back Awake, so every field a
 * builder sets is in place before any script wakes. The helpers Make, Label, Press and Sound each
 * create a GameObject, which joins the scene being built, and add the usual components to it.
 * Names matter: Program taps and presses objects by exact name, and each scene-name field must
 * equal a name given to Register. Objects that are inactive, or are children of an inactive
 * object, stay hidden from Find and from touches.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's five scenes, built as the Unity editor would have saved them: their objects, their
/// components, the fields set in the Inspector and the buttons' clicks.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first Engine.LoadScene, because Engine checks each scene name against
    /// these entries and throws ArgumentException for one it lacks; registering a name again
    /// replaces its builder.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("MainMenu", MainMenuScene);
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("Game", Game);
        Engine.AddScene("Store", Store);
    }

    static void Splash()
    {
        // The fields are set right after AddComponent and before the builder returns, because
        // LoadScene sends Awake only once the builder has finished.
        NewSplatch splash = Make("Splash").AddComponent<NewSplatch>();
        splash.waitTime = 3;
        splash.nextScene = "MainMenu";
    }

    static void MainMenuScene()
    {
        Make("Main Camera").AddComponent<Camera>();
        // Sound gives the clip a length of 90 seconds, and the stub AudioSource reports isPlaying
        // as false once that much real time has passed, unless loop is set.
        AudioManager menuMusic = Sound("Menu Music", "Menu Tune", 90);
        MainMenu mainMenu = Make("Main Menu").AddComponent<MainMenu>();
        mainMenu.theAudioManager = menuMusic;
        mainMenu.loadScreen = "Loading";
        mainMenu.store = "Store";
        // Each Press makes an object of that name with a Button whose onClick is the given method,
        // so the console command "press Play" calls PlayGame.
        Press("Play", mainMenu.PlayGame);
        Press("Store", mainMenu.StoreScene);
        Make("Achievement Handler").AddComponent<AchievementHandler>();
    }

    static void Loading()
    {
        SceneLoader sceneLoader = Make("Scene Loader").AddComponent<SceneLoader>();
        // These fields are private, so they are set by reflection; the field name must match
        // exactly, or SetSerialized fails at SetValue.
        SetSerialized(sceneLoader, "playLevel", "Game");
        SetSerialized(sceneLoader, "loadingText", Label("Loading Text", ""));
    }

    static void Game()
    {
        Make("Main Camera").AddComponent<Camera>();
        GameObject background = Make("Background");
        CanvasRenderer backgroundRenderer = background.AddComponent<CanvasRenderer>();
        BackGroundColor backGroundColor = background.AddComponent<BackGroundColor>();
        Text call = Label("Call", "");
        Text timer = Label("Timer", "5");
        Text score = Label("Score", "0");

        // The order fixes each pool's index in the poolers array, and ObjectClick's button numbers
        // below (red 0 through yellow 5) follow the same order.
        string[] colours = { "Red", "Blue", "Green", "Orange", "Purple", "Yellow" };
        ObjectPooler[] poolers = new ObjectPooler[colours.Length];
        for (int i = 0; i < colours.Length; i++)
        {
            GameObject template = Make(colours[i] + " Button");
            // The collider lets Physics2D.Raycast hit the copies that the pool makes, because
            // copying carries every component except Transform over to the clone.
            template.AddComponent<Collider2D>();
            // The template stays inactive, so Find, Raycast and Show all skip it; its copies start
            // inactive too, since copying keeps activeSelf.
            template.SetActive(false);
            poolers[i] = Make(colours[i] + " Pool").AddComponent<ObjectPooler>();
            poolers[i].pooledObject = template;
            // Each colour's pool is given one copy to hold.
            poolers[i].pooledAmount = 1;
        }
        GameObject buttons = Make("Buttons");
        Spawner spawner = buttons.AddComponent<Spawner>();
        spawner.theObjectPoolers = poolers;
        // Six places, one for each colour button, so Spawner always finds a free place for every
        // pool.
        spawner.spawnPoints = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            spawner.spawnPoints[i] = Make("Place " + (i + 1), buttons).transform;
            // x is i % 3 * 2 - 2 and y is i / 3 * -2, giving two rows of three spaced 2 apart:
            // Place 1 at (-2,0), Place 3 at (2,0), Place 4 at (-2,-2), Place 6 at (2,-2). With the
            // default 1 by 1 collider the boxes never overlap.
            spawner.spawnPoints[i].position = new Vector2(i % 3 * 2 - 2, i / 3 * -2);
        }

        AudioManager beep = Sound("Beep", "Beep", 0.2f);
        GameObject countDown = Make("Count Down");
        // The tag lets GameObject.FindWithTag("InitialCountDown") return this object while it is
        // active.
        countDown.tag = "InitialCountDown";
        CountDownController countDownController = countDown.AddComponent<CountDownController>();
        // The count text sits on the Count Down object itself rather than on a separate label.
        countDownController.countText = countDown.AddComponent<Text>();
        GameObject checkMark = Label("Check Mark", "✓").gameObject;
        GameObject xMark = Label("X Mark", "X").gameObject;
        AudioManager click = Sound("Click", "Click", 0.1f);
        ObjectClick objectClick = Make("Object Click").AddComponent<ObjectClick>();
        LevelManager levelManager = Make("Level Manager").AddComponent<LevelManager>();
        ScoreManager scoreManager = Make("Score Manager").AddComponent<ScoreManager>();
        GameObject heart = Make("Heart");
        // The heart is only a template: being inactive, it is neither shown nor found by name.
        heart.SetActive(false);
        LifeManager lifeManager = Make("Life Manager").AddComponent<LifeManager>();
        BoostsManager boostsManager = Make("Boosts Manager").AddComponent<BoostsManager>();
        GameObject playlistHolder = Make("Playlist");
        playlistHolder.AddComponent<AudioSource>();
        Playlist playlist = playlistHolder.AddComponent<Playlist>();
        GameObject adHolder = Make("Ad Handler");
        AdHandler adHandler = adHolder.AddComponent<AdHandler>();
        Text rewardDisplay = Label("Reward Display", "", adHolder);
        // The reward display is a child of Ad Handler and starts hidden.
        rewardDisplay.gameObject.SetActive(false);
        GameObject deathHolder = Make("Death Menu");
        DeathMenu deathMenu = deathHolder.AddComponent<DeathMenu>();
        // Restart, Main Menu, Watch Ad and Coins Won are children of Death Menu, so they are
        // active in the hierarchy, and can be pressed, only while Death Menu is active.
        Press("Restart", deathMenu.RestartGame, deathHolder);
        Press("Main Menu", deathMenu.QuitToMain, deathHolder);
        Text watchAd = Label("Watch Ad", "", deathHolder);
        // Watch Ad is a label that can also be clicked, so it gets its Button directly rather than
        // through Press.
        watchAd.gameObject.AddComponent<Button>().onClick = adHandler.ShowRewardedAd;

        // The links are set only after every object exists, because several of them point to
        // objects made later in this method, such as the score and level managers.
        backGroundColor.rend = backgroundRenderer;
        backGroundColor.textColor = call;
        backGroundColor.theScoreManager = scoreManager;
        backGroundColor.theLevelManager = levelManager;

        countDownController.theCount = 6;
        countDownController.spawner = spawner;
        countDownController.levelManager = levelManager;
        countDownController.thePlaylist = playlist;
        countDownController.theAudioManager = beep;

        objectClick.theAudioManager = click;
        objectClick.theLevelManager = levelManager;
        // Each number is that colour's index in the colours array and in poolers.
        objectClick.redButtonNumber = 0;
        objectClick.blueButtonNumber = 1;
        objectClick.greenButtonNumber = 2;
        objectClick.orangeButtonNumber = 3;
        objectClick.purpleButtonNumber = 4;
        objectClick.yellowButtonNumber = 5;

        levelManager.checkMark = checkMark;
        levelManager.xMark = xMark;
        levelManager.theDeathMenu = deathHolder;
        levelManager.theButtons = buttons;
        levelManager.buttonMasterSays = call;
        levelManager.timer = timer;
        levelManager.timerCount = 5;
        levelManager.amountToGive = 1;
        levelManager.maxClicks = 4;
        levelManager.threshold = 20;
        levelManager.round2Threshold = 60;
        levelManager.round3Threshold = 30;
        levelManager.spawner = spawner;
        levelManager.theScoreManager = scoreManager;
        levelManager.theLifeManager = lifeManager;
        levelManager.theBackgroundColor = backGroundColor;
        levelManager.objectClickScript = objectClick;

        scoreManager.scoreText = score;
        // The coins-won label is a child of Death Menu, so it shows only with that menu.
        scoreManager.adRewardText = Label("Coins Won", "", deathHolder);

        lifeManager.theLevelManger = levelManager;
        lifeManager.theDeathMenu = deathMenu;
        lifeManager.theScoreManager = scoreManager;
        lifeManager.heartSymbol = heart;
        // The heart list starts empty rather than null.
        lifeManager.heartSymbols = new List<GameObject>();
        lifeManager.health = 3;
        lifeManager.lifeCount = 2;
        lifeManager.posX = 3;
        lifeManager.posY = 4;

        boostsManager.theScoreManager = scoreManager;
        // Press returns the button's GameObject, so the boosts manager holds the objects and not
        // the Button components.
        boostsManager.doubleXpObject = Press("Double XP", boostsManager.DoubleXP);
        boostsManager.freezeTimeObject = Press("Freeze Time", boostsManager.FreezeTime);
        boostsManager.addTimeObject = Press("Add Time", boostsManager.AddTime);
        boostsManager.extraLifeObject = Press("Extra Life", boostsManager.ExtraLife);
        boostsManager.doubleXpCount = 1;
        boostsManager.freezeTimeCount = 1;
        boostsManager.addTimeCount = 1;
        boostsManager.extraLifeCount = 1;

        // Three clips of 40, 50 and 60 seconds.
        playlist.songList = new[] { new AudioClip("Song 1", 40), new AudioClip("Song 2", 50), new AudioClip("Song 3", 60) };

        adHandler.RewardDisplay = rewardDisplay.gameObject;
        adHandler.theScoreManager = scoreManager;
        adHandler.rewardDisplayText = rewardDisplay;
        adHandler.rewardText = watchAd;

        // Both scene names must be registered, or Engine throws when one of them is loaded.
        deathMenu.mainMenu = "MainMenu";
        deathMenu.currentLevel = "Game";
        deathMenu.displayCount = 3;
        deathMenu.theAdHandler = adHandler;
        deathMenu.thePlayslist = playlist;
        deathMenu.objectClickScript = objectClick;
    }

    static void Store()
    {
        StoreManager storeManager = Make("Store Manager").AddComponent<StoreManager>();
        storeManager.mainMenu = "MainMenu";
        storeManager.doubleXpPrice = 100;
        storeManager.freezeTimePrice = 75;
        storeManager.addTimePrice = 50;
        storeManager.extraLifePrice = 150;
        storeManager.coinTotalText = Label("Coin Total", "");
        storeManager.doubleXpText = Label("Double XP Count", "");
        storeManager.freezeTimeText = Label("Freeze Time Count", "");
        storeManager.addTimeText = Label("Add Time Count", "");
        storeManager.extraLifeText = Label("Extra Life Count", "");

        // ConfirmPurchase and StoreManager refer to each other, so both links are set after both
        // exist.
        ConfirmPurchase confirmPurchase = Make("Confirm Purchase").AddComponent<ConfirmPurchase>();
        confirmPurchase.theStoreManager = storeManager;
        storeManager.theConfirmPurchase = confirmPurchase;
        confirmPurchase.confirmPurchaseText = Label("Purchase Dialog", "");
        // The dialog is the label's own object; Yes and No are made as its children, so hiding it
        // below hides them too.
        confirmPurchase.confirmPurchaseObject = confirmPurchase.confirmPurchaseText.gameObject;
        Press("Yes", confirmPurchase.yes, confirmPurchase.confirmPurchaseObject);
        Press("No", confirmPurchase.no, confirmPurchase.confirmPurchaseObject);
        // The dialog is hidden only after its children exist; SetActive(false) sends no message.
        confirmPurchase.confirmPurchaseObject.SetActive(false);
        confirmPurchase.insufficientFundsObject = Label("Insufficient Funds", "INSUFFICIENT FUNDS").gameObject;
        Press("OK", confirmPurchase.ok, confirmPurchase.insufficientFundsObject);
        confirmPurchase.insufficientFundsObject.SetActive(false);

        string[] boosts = { "Double XP", "Freeze Time", "Add Time", "Extra Life" };
        // Prices come from the store manager, so the buy labels show the same amounts that
        // Purchase takes, such as "100 COINS" for Double XP.
        int[] prices = { storeManager.doubleXpPrice, storeManager.freezeTimePrice, storeManager.addTimePrice, storeManager.extraLifePrice };
        for (int i = 0; i < boosts.Length; i++)
        {
            // The loop variable is copied because the lambda captures a variable and not its
            // value: without the copy every Buy button would see i after the loop, which is 4.
            int type = i;
            Text buy = Label("Buy " + boosts[i], prices[i] + " COINS");
            buy.gameObject.AddComponent<Button>().onClick = () => confirmPurchase.confirmPurchase(type);
        }
        Press("Back", storeManager.QuitToMain);
    }

    /// <summary>
    /// The new object adds itself to the scene under construction; a parent only sets
    /// transform.parent and does not offset the position.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        if (parent != null) made.transform.SetParent(parent.transform);
        return made;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Returns the GameObject rather than the Button, which suits fields that hold the boost
    /// buttons' objects.
    /// </summary>
    static GameObject Press(string name, Action onClick, GameObject parent = null)
    {
        GameObject made = Make(name, parent);
        made.AddComponent<Button>().onClick = onClick;
        return made;
    }

    /// <summary>
    /// The AudioSource is added before the AudioManager, and the clip gets its length at
    /// construction, since the stub AudioClip's length is readonly.
    /// </summary>
    static AudioManager Sound(string name, string clip, float length)
    {
        GameObject made = Make(name);
        made.AddComponent<AudioSource>().clip = new AudioClip(clip, length);
        return made.AddComponent<AudioManager>();
    }

    /// <summary>A private [SerializeField] field, set as the Inspector sets it.</summary>
    static void SetSerialized(object script, string field, object value)
    {
        // GetField returns null for a missing name or for a private field declared on a base
        // class, and SetValue on that null throws NullReferenceException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
