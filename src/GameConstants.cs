/// <summary>
/// Holds static values shared across scripts, for example GameSplash reads MainMenuScene to start
/// loading the menu. The fields are static but neither const nor readonly, so any script can
/// reassign them while the game runs, and every reader sees the change.
/// </summary>
public static class GameConstants
{

    /// <summary>
    /// LoadSceneAsync looks this name up, so it must match a scene included in the build.
    /// </summary>
    public static string MainMenuScene = "MainMenu";
    public static string GamePlayScene = "Gameplay";
    public static string MapTag = "MapCanvas";
    public static string RateUsCounter = "RateUsCounter";
    public static string UserHasRatedBefore = "UserRated";
    public static string PlayerTag = "Player";
    public static string LevelSelected = "LevelSelected";
    public static string BunnyHop = "bunnyhop";
    public static string BackFlip360 = "backflip360";
    public static string BikeRiderTag = "Rider";
    public static string Sound = "Sound";
    public static string Music = "Music";
    public static string MapCamera = "MapCamera";
    public static string VehicleSelected = "VehicleSelected";
    public static string RiderSelected = "RiderSelected";
    public static string LevelsUnlocked = "LevelsUnlocked";
    public static string LevelsUnlocked_imp = "LevelsUnlockedimp";
    public static string UnlockAll = "YOUR_UNLOCK_ALL_LEVELS_PRODUCT_ID";
    public static string RemoveAds = "YOUR_REMOVE_ADS_PRODUCT_ID";
    public static string UnlockallRiders = "YOUR_UNLOCK_ALL_BIKES_PRODUCT_ID";
    public static string UnlockEverything = "YOUR_UNLOCK_EVERYTHING_PRODUCT_ID";
    public static string RateUs = "RateUs";
    public static string RollingIn = "LevelCardRollingIn";
    public static string RollingOut = "LevelCardRollingOut";
    /// <summary>
    /// Stored as a plain int rather than a string, unlike the other values here.
    /// </summary>
    public static int NumberOfLevels = 20;
}
