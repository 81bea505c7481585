// The engine's part: the scenes Splash, MainMenu and Gameplay, made in code with the objects that the
// scripts look up and the values a scene would set on them. Art and sound are blank named placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // The hold controls of the open scene: true when pressed, false when let go.
    public static Dictionary<string, Action<bool>> holds = new Dictionary<string, Action<bool>>();
    // What every button of the open scene plays when clicked.
    static Action click;
    // One asset for both scenes, as in the build.
    static Material bikeMaterial = new Material { name = "BikeMaterial" };
    static Color[] bikeColors = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0) };

    public static void Register()
    {
        Add("Splash", Splash);
        Add(GameConstants.MainMenuScene, MainMenuScene);
        Add(GameConstants.GamePlayScene, GameplayScene);
    }

    static void Add(string name, Action make)
    {
        SceneManager.scenes[name] = () =>
        {
            Debug.Log("[scene " + name + " opens]");
            holds.Clear();
            make();
        };
    }

    static void Splash()
    {
        Obj("Splash", null).AddComponent<GameSplash>().videoName = "SplashIntro.mp4";
    }

    static void MainMenuScene()
    {
        MainMenuSoundManager sound = Obj("MenuSound", null).AddComponent<MainMenuSoundManager>();
        sound.buttonClickSound = Clip("click");
        sound.menuMusic = Clip("menuMusic");
        sound.Bell = Clip("bell");
        sound.SoundAudioSource = Source("SoundSource", sound.gameObject);
        sound.MusicAudioSource = Source("MusicSource", sound.gameObject);
        click = () => sound.PlaySound(0);

        GameObject prefabs = Obj("Prefabs", null);
        prefabs.SetActive(false);
        GameObject[] bikes = new GameObject[4];
        for (int i = 0; i < bikes.Length; i++)
        {
            bikes[i] = Obj("DisplayBike" + (i + 1), prefabs);
        }
        Obj("MenuBikeHub", null).AddComponent<controlHub>();
        Obj("BikeSpawner", null).AddComponent<BicycleAI>().bikes = bikes;

        PELDERIXInAppPurchases store = Obj("Store", null).AddComponent<PELDERIXInAppPurchases>();
        string[] ids = { GameConstants.RemoveAds, GameConstants.UnlockAll, GameConstants.UnlockallRiders, "YOUR_UNLOCK_IMPOSSIBLE_LEVELS_PRODUCT_ID", GameConstants.UnlockEverything };
        store.SKUS = Array.ConvertAll(ids, id => new PELDERIXInAppPurchases.SKU { ID = id });

        GameObject scripts = Obj("MainMenu", null);
        MainMenu menu = scripts.AddComponent<MainMenu>();
        Cycle_Selection cycles = scripts.AddComponent<Cycle_Selection>();
        menu.pelderixInApp = store;
        menu.bikeColors = bikeColors;
        menu.bikeMaterial = bikeMaterial;
        cycles.Bicylces = bikes;
        cycles.xps = new int[] { 0, 2000, 4000, 6000 };

        GameObject canvas = Ui("Canvas", null);
        GameObject main = Ui("Main", canvas);
        menu.Total_Xp_MM = cycles.XPText = Label("XP", main);
        Btn("Play", main, menu.PlayGame);
        menu.RemoveAdsObj = Btn("RemoveAds", main, () => menu.InAppButtonClicked(0));
        menu.UnlockAllObj = Btn("UnlockAllLevels", main, () => menu.InAppButtonClicked(1));
        menu.UnlockAllObj_imp = Btn("UnlockImpossibleLevels", main, () => menu.InAppButtonClicked(3));
        menu.UnlockEverything = Btn("UnlockEverything", main, () => menu.InAppButtonClicked(4));
        Btn("Restore", main, menu.RestorePurchases);
        Btn("FreeXP", main, cycles.showRewardedAd);
        Btn("Rate", main, menu.RateUsDialog);
        Btn("About", main, menu.AboutUsDialog);
        Btn("MoreApps", main, menu.MoreApps);
        Btn("PrivacyPolicy", main, menu.PrivacyPolicy);
        menu.rateUsDialogObj = Ui("RateUsDialog", canvas, false);
        Btn("RateNow", menu.rateUsDialogObj, menu.RateUs);
        Btn("Later", menu.rateUsDialogObj, menu.RateUsDialog);
        menu.aboutUsDialogObj = Ui("AboutUsDialog", canvas, false);
        Btn("CloseAbout", menu.aboutUsDialogObj, menu.AboutUsDialog);

        menu.Mode_selection = Ui("ModeSelection", canvas, false);
        Btn("Stunts", menu.Mode_selection, menu.PlayLevels_Stunts);
        Btn("Impossible", menu.Mode_selection, menu.PlayLevels_Impossible);
        Btn("BackToMenu", menu.Mode_selection, menu.back_Mode_sel);

        menu.levelSelectionObj = Ui("StuntLevels", canvas, false);
        menu.levels = Cards("Levels", menu.levelSelectionObj, "Level", 0, menu);
        menu.LeftButton = Btn("Left", menu.levelSelectionObj, menu.Left);
        menu.RightButton = Btn("Right", menu.levelSelectionObj, menu.Right);
        Btn("Back", menu.levelSelectionObj, menu.Back);
        menu.Impossible_levelsObj = Ui("ImpossibleLevels", canvas, false);
        menu.Levels_Imp = Cards("LevelsImp", menu.Impossible_levelsObj, "ImpLevel", 10, menu);
        menu.LeftButtonImp = Btn("LeftImp", menu.Impossible_levelsObj, menu.LeftImp);
        menu.RightButtonImp = Btn("RightImp", menu.Impossible_levelsObj, menu.RightImp);
        Btn("BackImp", menu.Impossible_levelsObj, menu.Back_impossible);

        // The arrows move both the colour and the lock, so the lock follows the bike shown.
        GameObject bikePanel = menu.vehicleSelectionObj = Ui("BikePanel", canvas, false);
        menu.PreviousBikeButton = cycles.left = Btn("PreviousBike", bikePanel, () => { menu.PreviousBike(); cycles.OnBackButton(); });
        menu.NextBikeButton = cycles.right = Btn("NextBike", bikePanel, () => { menu.NextBike(); cycles.OnNextButton(); });
        Btn("BackToLevels", bikePanel, menu.BackToLevelSelection);
        menu.Play_btn = Btn("SelectBike", bikePanel, menu.BikeSelected);
        cycles.Lockeddialoge = Ui("Locked", bikePanel);
        cycles.buyText = Label("Price", cycles.Lockeddialoge);
        cycles.unlockButton_cycle = Btn("Buy", bikePanel, cycles.BuyButtonClicked);
        cycles.unlockButton_cycle_Inapp = Btn("UnlockAllBikes", bikePanel, cycles.Buyallrobots).GetComponent<Button>();
        cycles.notEnoughCash = Label("NotEnoughXP", bikePanel, "Not enough XP").gameObject;
        cycles.notEnoughCash.SetActive(false);

        menu.riderSelectionObj = Ui("RiderPanel", canvas, false);
        menu.riders = Ui("Riders", menu.riderSelectionObj);
        for (int i = 1; i <= 3; i++)
        {
            Picture("Rider" + i, menu.riders, "Rider" + i).gameObject.SetActive(i == 1);
        }
        menu.PreviousRiderButton = Btn("PreviousRider", menu.riderSelectionObj, menu.PreviousRider);
        menu.NextRiderButton = Btn("NextRider", menu.riderSelectionObj, menu.NextRider);
        Btn("BackToBikes", menu.riderSelectionObj, menu.BackToBicycleSelection);
        Btn("SelectRider", menu.riderSelectionObj, menu.RiderSelected);
        menu.loadingScreenObj = Ui("Loading", canvas, false);
        menu.imageLoader = Picture("Bar", menu.loadingScreenObj, null);
        menu.imageLoader.fillAmount = 0;
    }

    // Ten level cards, the first shown; each has its lock as child 0.
    static GameObject Cards(string name, GameObject parent, string card, int first, MainMenu menu)
    {
        GameObject cards = Ui(name, parent);
        for (int i = 0; i < 10; i++)
        {
            int level = first + i;
            GameObject button = Btn(card + (i + 1), cards, () => menu.LevelSelected(level));
            Picture("Lock", button, "Lock");
            button.SetActive(i == 0);
        }
        return cards;
    }

    static void GameplayScene()
    {
        SoundManager sound = Obj("SoundManager", null).AddComponent<SoundManager>();
        sound.buttonClickSound = Clip("click");
        sound.chainSound = Clip("chain");
        sound.raceSound = Clip("race");
        sound.levelSuccessMusic = Clip("levelSuccessMusic");
        sound.levelFailMusic = Clip("levelFailMusic");
        sound.menuMusic = Clip("menuMusic");
        sound.gamePlayMusic = Clip("gamePlayMusic");
        sound.gotHitSounds = new AudioClip[] { Clip("grunt1"), Clip("grunt2") };
        sound.voiceOverSounds = new AudioClip[] { Clip("voiceAwesome"), Clip("voiceWellDone") };
        sound.biCycleAudioSource = Source("BicycleSource", sound.gameObject);
        sound.SoundAudioSource = Source("SoundSource", sound.gameObject);
        sound.MusicAudioSource = Source("MusicSource", sound.gameObject);
        sound.VoiceOverAudioSource = Source("VoiceOverSource", sound.gameObject);
        click = () => sound.PlaySound(0);

        GameObject kit = Obj("BikeKit", null);
        kit.AddComponent<controlHub>();
        kit.AddComponent<keyboardControls>();

        GameObject player = Obj("Player", null);
        Gameplay gameplay = player.AddComponent<Gameplay>();
        gameplay.Bike = Obj("Bike", player, typeof(Collider));
        gameplay.bikeColors = bikeColors;
        gameplay.bikeMaterial = bikeMaterial;
        gameplay.levels = new Gameplay.Level[GameConstants.NumberOfLevels];
        for (int i = 0; i < gameplay.levels.Length; i++)
        {
            // Every other level starts high enough for the 360 flip.
            GameObject level = Obj("Level" + (i + 1), null);
            GameObject start = Obj("Start", level);
            start.transform.position = new Vector3(100 * i, i % 2 * 3, 0);
            GameObject checkPoints = Obj("Checkpoints", level);
            for (int c = 1; c <= 3; c++)
            {
                Obj("Checkpoint" + c, checkPoints, typeof(Collider), typeof(Checkpoint)).transform.position = new Vector3(100 * i + 20 * c, 0, 0);
            }
            gameplay.levels[i] = new Gameplay.Level { startingLocation = start.transform, levelObject = level, checkPoints = checkPoints };
        }
        gameplay.Envoirnment_stunts = Obj("StuntEnvironment", null);
        Obj("StuntsTrigger", gameplay.Envoirnment_stunts, typeof(Collider), typeof(Stunts));

        GameObject map = Ui("MapCanvas", null);
        map.tag = GameConstants.MapTag;
        map.AddComponent<MapManager>();
        GameObject mapRect = Ui("Map", map);
        mapRect.transform.position = new Vector3(150, 100, 0);
        ((RectTransform)mapRect.transform).rect = new Rect(0, 0, 200, 100);
        Picture("PlayerIcon", map, "PlayerIcon").gameObject.tag = "PlayerIcon";
        GameObject mapCamera = Obj("MapCamera", null, typeof(Camera));
        mapCamera.tag = GameConstants.MapCamera;
        mapCamera.GetComponent<Camera>().orthographicSize = 100;

        GameObject canvas = Ui("Canvas", null);
        GameObject bikeButtons = gameplay.BikeButtons = Ui("BikeButtons", canvas);
        Hold("Gas", bikeButtons, on => gameplay.Accelerate(on ? 1 : 0));
        Hold("Brake", bikeButtons, on => gameplay.Brake(on));
        Hold("SteerLeft", bikeButtons, on => gameplay.Steer(on ? -1 : 0));
        Hold("SteerRight", bikeButtons, on => gameplay.Steer(on ? 1 : 0));
        Btn("Pause", bikeButtons, gameplay.PauseButtonPressed);
        GameObject stuntButtons = gameplay.StuntsButtons = Ui("StuntsButtons", canvas);
        gameplay.stunts = new Gameplay.Stunts
        {
            Flip360 = Btn("Flip360", stuntButtons, gameplay.DoAFlip360),
            Flip180 = Btn("Flip180", stuntButtons, gameplay.DoAFlip180),
            BunnyHop = Btn("BunnyHop", stuntButtons, gameplay.DoABunnyHop)
        };

        Gameplay.Dialogs dialogs = gameplay.dialogs = new Gameplay.Dialogs();
        dialogs.levelObjective = Ui("Objective", canvas, false);
        gameplay.objectiveText = Label("ObjectiveText", dialogs.levelObjective);
        Btn("OK", dialogs.levelObjective, gameplay.HideObjectiveDialog);
        dialogs.PauseMenu = Ui("PauseMenu", canvas, false);
        Btn("Resume", dialogs.PauseMenu, gameplay.ResumeButtonPressed);
        Btn("Settings", dialogs.PauseMenu, gameplay.SettingsClicked);
        Leave(dialogs.PauseMenu, gameplay, false);
        GameObject settings = Ui("SettingsDialog", canvas, false);
        dialogs.settings = new Gameplay.Dialogs.SettingsClass { Settings = settings, ON = Art("ON"), OFF = Art("OFF") };
        dialogs.settings.musicImage = Btn("Music", settings, gameplay.toggleMusic).AddComponent<Image>();
        dialogs.settings.soundImage = Btn("Sound", settings, gameplay.toggleSound).AddComponent<Image>();
        Btn("CloseSettings", settings, gameplay.HideSettings);
        dialogs.levelComplete = Ui("LevelComplete", canvas, false);
        gameplay.Total_cash_text = Label("XP", dialogs.levelComplete);
        Leave(dialogs.levelComplete, gameplay, true);
        dialogs.levelFailed = Ui("LevelFailed", canvas, false);
        Leave(dialogs.levelFailed, gameplay, false);
        dialogs.loadingScreen = Ui("Loading", canvas, false);
        gameplay.imageLoader = Picture("Bar", dialogs.loadingScreen, null);
        gameplay.imageLoader.fillAmount = 0;
        AppreciationText appreciation = Picture("Appreciation", canvas, null).gameObject.AddComponent<AppreciationText>();
        appreciation.Good = new Sprite[] { Art("Good1"), Art("Good2") };
        appreciation.Bad = new Sprite[] { Art("Bad1"), Art("Bad2") };
        gameplay.AppreciationTextObj = appreciation.gameObject;
        gameplay.AppreciationTextObj.SetActive(false);
    }

    static void Leave(GameObject dialog, Gameplay gameplay, bool next)
    {
        Btn("Home", dialog, gameplay.HomeClicked);
        Btn("Restart", dialog, gameplay.RestartClicked);
        if (next)
        {
            Btn("Next", dialog, gameplay.NextLevelClicked);
        }
    }

    static GameObject Obj(string name, GameObject parent, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.SetParent(parent == null ? null : parent.transform);
        return g;
    }

    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject g = Obj(name, parent, typeof(RectTransform));
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, string sprite)
    {
        Image image = Ui(name, parent).AddComponent<Image>();
        image.sprite = sprite == null ? null : Art(sprite);
        return image;
    }

    static GameObject Btn(string name, GameObject parent, Action onClick)
    {
        GameObject g = Ui(name, parent);
        g.AddComponent<Button>().onClick = () =>
        {
            click();
            onClick();
        };
        return g;
    }

    static void Hold(string name, GameObject parent, Action<bool> press)
    {
        Picture(name, parent, name);
        holds[name] = press;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static AudioSource Source(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<AudioSource>();
    }
}
