/*
 * Opens the main menu or the splash scene with chosen preferences and clicks through it with Do.
 * The tests then check shown panels, locked level cards, saved counts, logged ads and purchases,
 * and audio clips. Host.Run and Engine.Frame move time, so timed steps such as the banner, the
 * loading bar and the XP notice are seen at set moments.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    static bool Locked(string card)
    {
        GameObject g = GameObject.Find(card);
        // A card counts as locked when its button cannot be clicked and its first child is active.
        return !g.GetComponent<Button>().interactable && g.transform.GetChild(0).gameObject.activeSelf;
    }

    // The idle bikes that BicycleAI has spawned.
    static GameObject[] Clones()
    {
        // FindObjectsOfType returns only objects active in the hierarchy, so bikes that are
        // deactivated or destroyed drop out of the count.
        return Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name.EndsWith("(Clone)")).Select(t => t.gameObject).ToArray();
    }

    [Fact]
    public void SplashPlaysTheMovieAndOpensTheMenu()
    {
        Open("Splash");
        Host.Run(1);
        Assert.Contains("plays movie SplashIntro.mp4", log.ToString());
        Assert.NotNull(Find<MainMenu>());
    }

    [Fact]
    public void MenuOpeningShowsXpHidesBoughtAndOpensCardsBelowTheCounts()
    {
        Open(GameConstants.MainMenuScene, ("XP", 1234), (GameConstants.RateUsCounter, 2), (GameConstants.RemoveAds, 1),
            (GameConstants.LevelsUnlocked, 3), (GameConstants.LevelsUnlocked_imp, 12));
        // The banner ad appears between 1.9 and 2.1 s after opening, and XP is written with a
        // thousands separator after three spaces.
        Host.Run(1.9f);
        Assert.Equal("   1,234", Text("XP"));
        Assert.DoesNotContain("[ad: banner]", log.ToString());
        Host.Run(0.2f);
        Assert.Contains("[ad: banner]", log.ToString());
        Assert.False(Shown("RemoveAds"));
        Assert.True(Shown("UnlockAllLevels") && Shown("UnlockEverything"));
        // LevelsUnlocked 3 opens Level1 to Level3, so two Rights reach Level3 and a third shows
        // the locked Level4.
        Do("click Play", "click Stunts", "click Right", "click Right");
        Assert.False(Locked("Level3"));
        Do("click Right");
        Assert.True(Locked("Level4"));
        // ImpLevel1 stands for level 10, as the bike colour test shows, so LevelsUnlocked_imp 12
        // opens ImpLevel1 to ImpLevel3.
        Do("click Back", "click Impossible", "click RightImp", "click RightImp");
        Assert.False(Locked("ImpLevel3"));
        Do("click RightImp");
        Assert.True(Locked("ImpLevel4"));
    }

    [Fact]
    public void DefaultCountsOpenOneCardEachAndRatingStopsTheBanner()
    {
        // RateUs 1 keeps the banner off even past 2 s, and with no counts saved only the first
        // card of each mode is open.
        Open(GameConstants.MainMenuScene, (GameConstants.RateUsCounter, 2), (GameConstants.RateUs, 1));
        Host.Run(3);
        Assert.DoesNotContain("[ad: banner]", log.ToString());
        Do("click Play", "click Stunts");
        Assert.False(Locked("Level1"));
        Do("click Right");
        Assert.True(Locked("Level2"));
        Do("click Back", "click Impossible");
        Assert.False(Locked("ImpLevel1"));
        Do("click RightImp");
        Assert.True(Locked("ImpLevel2"));
    }

    [Fact]
    public void IdleBikesSpawnAtMostFiveAndEachGoes()
    {
        Open(GameConstants.MainMenuScene);
        // The first idle bike is spawned within 0.1 s, and 3 s later the controlHub input is 0.6.
        Host.Run(0.1f);
        Assert.Single(Clones());
        GameObject first = Clones()[0];
        Host.Run(3);
        Assert.Equal(0.6f, Find<controlHub>().Vertical);
        int most = 0;
        // 9000 frames of 1/30 s make 300 s of play, in which no more than five bikes exist at once
        // and the first one has gone.
        for (int i = 0; i < 9000; i++)
        {
            Engine.Frame(1f / 30);
            most = System.Math.Max(most, Clones().Length);
        }
        Assert.Equal(5, most);
        Assert.False(first);
    }

    [Fact]
    public void ModeAndLevelChoiceBrowsesCardsAndPausesTheIdleBikes()
    {
        Open(GameConstants.MainMenuScene);
        Do("click Play", "click Stunts");
        Assert.False(Find<BicycleAI>().enabled);
        Assert.False(Shown("Left"));
        // Nine Rights step from Level1 to Level10, the card where Right hides.
        for (int i = 0; i < 9; i++)
        {
            Do("click Right");
        }
        Assert.True(Shown("Level10") && Shown("Left") && !Shown("Right") && !Shown("Level9"));
        Do("click Left", "click Back", "click Impossible");
        Assert.True(Shown("ImpLevel1") && Shown("RightImp") && !Shown("LeftImp"));
        Do("click RightImp", "click LeftImp");
        Assert.True(Shown("ImpLevel1") && !Shown("ImpLevel2"));
        // Leaving a mode and entering it again resets it to its first card.
        Do("click RightImp", "click BackImp");
        Assert.True(Shown("Impossible") && !Shown("ImpossibleLevels"));
        Do("click Impossible");
        Assert.True(Shown("ImpLevel1") && !Shown("ImpLevel2"));
        Do("click BackImp", "click Stunts");
        Assert.True(Shown("Level1") && !Shown("Level9") && !Shown("Left"));
        Do("click Back", "click BackToMenu");
        Assert.True(Find<BicycleAI>().enabled && !Shown("Stunts"));
        Do("key Escape");
        Assert.Contains("[ad: interstitial]", log.ToString());
    }

    [Fact]
    public void BikeColourCardStoresTheLevelAndTheChosenBike()
    {
        Open(GameConstants.MainMenuScene, ("unlockcycle2", 1), (GameConstants.LevelsUnlocked, 2));
        // ImpLevel1 stores LevelSelected 10 and opens the bike panel without PreviousBike.
        Do("click Play", "click Impossible", "click ImpLevel1");
        Assert.Equal(10, PlayerPrefs.GetInt(GameConstants.LevelSelected));
        Assert.True(Shown("BikePanel") && !Shown("PreviousBike") && !Shown("ImpossibleLevels"));
        // Three NextBike clicks reach bikeColors[3], where NextBike hides.
        Do("click NextBike", "click NextBike", "click NextBike");
        Material bike = Find<MainMenu>().bikeMaterial;
        Assert.Equal(Find<MainMenu>().bikeColors[3], bike.color);
        Assert.False(Shown("NextBike"));
        Do("click PreviousBike", "click PreviousBike", "click BackToLevels");
        Assert.True(Shown("StuntLevels") && !Shown("BikePanel"));
        // Going back from the bike panel returns the stunt levels to Level1.
        Do("click Right", "click Level2", "click BackToLevels");
        Assert.True(Shown("Level1") && !Shown("Level2") && !Shown("Left"));
        Do("click Level1", "click NextBike", "click SelectBike");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.VehicleSelected));
        Assert.True(Shown("RiderPanel") && Shown("Rider1") && !Shown("BikePanel"));
    }

    [Fact]
    public void RiderChoiceLoadsTheGameplayBehindTheBar()
    {
        Open(GameConstants.MainMenuScene);
        Do("click Play", "click Stunts", "click Level1", "click SelectBike", "click NextRider", "click NextRider");
        Assert.True(Shown("Rider3") && !Shown("NextRider"));
        Do("click PreviousRider", "click BackToBikes");
        Assert.True(Shown("BikePanel") && !Shown("RiderPanel"));
        Do("click SelectBike", "click NextRider");
        Host.Do("click SelectRider");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.RiderSelected));
        Assert.NotNull(Find<Gameplay>());
    }

    [Fact]
    public void LoadingBarFillsBeforeTheGameplayOpens()
    {
        Open(GameConstants.MainMenuScene);
        Find<MainMenu>().RiderSelected();
        // Two frames of 0.03 s leave the bar between 0.3 and 0.7 full, and 0.2 s more opens the
        // gameplay.
        Engine.Frame(0.03f);
        Engine.Frame(0.03f);
        Assert.True(Shown("Loading"));
        Assert.InRange(Find<MainMenu>().imageLoader.fillAmount, 0.3f, 0.7f);
        Host.Run(0.2f);
        Assert.NotNull(Find<Gameplay>());
    }

    [Fact]
    public void BikeBoughtWithExactlyItsPriceUnlocks()
    {
        Open(GameConstants.MainMenuScene, ("XP", 2000));
        Do("click Play", "click Stunts", "click Level1");
        Assert.False(Shown("Locked"));
        Do("click NextBike");
        Assert.Equal("2000", Text("Price"));
        Assert.True(Shown("Locked") && !Shown("SelectBike"));
        // Exactly 2000 XP pays the 2000 price, so XP drops to 0 and unlockcycle2 is saved as 1.
        Do("click Buy");
        Assert.Equal(0, PlayerPrefs.GetInt("XP"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockcycle2"));
        Assert.True(Shown("SelectBike") && !Shown("Locked") && !Shown("Buy"));
    }

    [Fact]
    public void BikeWithOneXpTooFewStaysLockedAndShowsTheNotice()
    {
        Open(GameConstants.MainMenuScene, ("XP", 1999));
        // 1999 XP is one short, so nothing is spent and the notice hides again within 2 s.
        Do("click Play", "click Stunts", "click Level1", "click NextBike", "click Buy");
        Assert.True(Shown("NotEnoughXP") && Shown("Locked"));
        Assert.Equal(1999, PlayerPrefs.GetInt("XP"));
        Host.Run(2);
        Assert.False(Shown("NotEnoughXP"));
    }

    [Fact]
    public void RewardedVideoGivesFiveHundredXp()
    {
        Open(GameConstants.MainMenuScene, ("XP", 100));
        // The rewarded video adds 500, so 100 becomes 600 in both the prefs and the label.
        Do("click FreeXP");
        Assert.Equal(600, PlayerPrefs.GetInt("XP"));
        Assert.Equal("   600", Text("XP"));
    }

    [Fact]
    public void UnpaidStoreUnlocksNothing()
    {
        Open(GameConstants.MainMenuScene);
        Do("click RemoveAds", "click UnlockAllLevels", "click UnlockImpossibleLevels", "click UnlockEverything", "click Play", "click Stunts", "click Level1", "click UnlockAllBikes", "click Restore");
        Assert.Contains("Remove Ads InApp Canceled", log.ToString());
        Assert.Contains("Unlock All(Levels) InApp Canceled", log.ToString());
        Assert.Contains("impossible levels InApp Canceled", log.ToString());
        Assert.True(Shown("RemoveAds") && Shown("UnlockAllLevels") && Shown("UnlockImpossibleLevels") && Shown("UnlockEverything"));
        // The default of 1 passes both when LevelsUnlocked is unset and when it is 1.
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1));
        Assert.Equal(0, PlayerPrefs.GetInt("unlockcycle2"));
    }

    [Fact]
    public void PayingStoreUnlocksEachPurchase()
    {
        Open(GameConstants.MainMenuScene);
        PELDERIXInAppPurchases.paying = true;
        Do("click RemoveAds", "click UnlockAllLevels", "click UnlockImpossibleLevels");
        Assert.False(Shown("RemoveAds") || Shown("UnlockAllLevels") || Shown("UnlockImpossibleLevels"));
        // Unlocking all levels saves 10 as the stunt count and 20 as the impossible count.
        Assert.Equal(10, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
        Assert.Equal(20, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked_imp));
        Do("key Escape");
        // With ads removed, Escape logs no interstitial.
        Assert.DoesNotContain("[ad: interstitial]", log.ToString());
        Do("click Play", "click Stunts", "click Level1", "click UnlockAllBikes");
        Assert.Equal(1, PlayerPrefs.GetInt("unlockcycle4"));
        // DeleteAll clears the earlier purchases, so the next checks see only what
        // UnlockEverything and then Restore write.
        PlayerPrefs.DeleteAll();
        Do("click UnlockEverything");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.UnlockEverything));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.RemoveAds));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockcycle3"));
        PlayerPrefs.DeleteAll();
        Do("click Restore");
        Assert.Equal(10, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
    }

    [Fact]
    public void RateAndLinksOpenPagesAndToggleDialogs()
    {
        Open(GameConstants.MainMenuScene);
        // RateNow opens the rate page and saves RateUs 1, while the rate and about dialogs stay
        // open until Later and CloseAbout.
        Do("click Rate", "click RateNow", "click About");
        Assert.Contains("[opens " + ConsoliAds.Instance.RateUsURL() + "]", log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.RateUs));
        Assert.True(Shown("RateUsDialog") && Shown("AboutUsDialog"));
        Do("click Later", "click CloseAbout", "click MoreApps", "click PrivacyPolicy");
        Assert.False(Shown("RateUsDialog") || Shown("AboutUsDialog"));
        Assert.Contains("[opens https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID]", log.ToString());
        Assert.Contains("[opens http://golf.example/privacy-policy/]", log.ToString());
    }

    [Fact]
    public void MenuSoundLoopsMusicPlaysClicksAndMutes()
    {
        Open(GameConstants.MainMenuScene);
        Host.Run(0.1f);
        MainMenuSoundManager sound = Find<MainMenuSoundManager>();
        Assert.True(sound.MusicAudioSource.clip == sound.menuMusic && sound.MusicAudioSource.loop);
        sound.PlaySound(1);
        Host.Run(0.1f);
        Assert.Equal(sound.Bell, sound.SoundAudioSource.clip);
        Do("click Play");
        // Any button click sets the click sound, replacing the Bell that PlaySound(1) set.
        Assert.Equal(sound.buttonClickSound, sound.SoundAudioSource.clip);
        PlayerPrefs.SetInt(GameConstants.Music, 0);
        PlayerPrefs.SetInt(GameConstants.Sound, 0);
        // Within 0.1 s of the preferences going to 0, both sources are muted with no further call.
        Host.Run(0.1f);
        Assert.True(sound.MusicAudioSource.mute && sound.SoundAudioSource.mute);
    }
}
