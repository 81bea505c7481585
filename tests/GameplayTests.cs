/*
 * Plays the gameplay scene through Open, Do and Host.Run, with saved preferences set first. The
 * tests then check the time scale, shown objects, label texts, saved counts and chosen audio
 * clips. Ride and Complete are the shared steps that most tests start from.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameplayTests
{
    // Opens the level and closes its objective dialog.
    static Gameplay Ride(params (string key, int value)[] prefs)
    {
        Open(GameConstants.GamePlayScene, prefs);
        // The objective dialog appears only after 1 s of play, as the level-start test shows, so
        // 1.1 s leaves it open for the OK click.
        Host.Run(1.1f);
        Do("click OK");
        return Find<Gameplay>();
    }

    static void Complete()
    {
        // The 4 s wait after the third checkpoint is what brings up the LevelComplete screen.
        Do("enter Checkpoint1", "enter Checkpoint2", "enter Checkpoint3", "wait 4");
    }

    [Fact]
    public void LevelStartShowsTheSavedLevelBikeAndObjective()
    {
        // LevelSelected is zero-based, so 9 shows the object named Level10, and VehicleSelected 2
        // picks bikeColors[2].
        Open(GameConstants.GamePlayScene, (GameConstants.LevelSelected, 9), (GameConstants.VehicleSelected, 2));
        Host.Run(0.1f);
        Gameplay g = Find<Gameplay>();
        Assert.True(Shown("Level10") && !Shown("Level9") && !Shown("Level11") && Shown("StuntEnvironment"));
        Assert.Equal(g.bikeColors[2], g.bikeMaterial.color);
        Assert.Equal(g.levels[9].startingLocation.position, g.Bike.transform.position);
        Assert.True(Shown("Checkpoint1") && !Shown("Checkpoint2"));
        Assert.Equal("gamePlayMusic", Find<SoundManager>().MusicAudioSource.clip.name);
        Host.Run(1);
        Assert.Equal("Go to the location shown in map", Text("ObjectiveText"));
        // While the objective dialog is open, time runs at 0.00001, and the banner ad is logged
        // only once OK is clicked.
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.DoesNotContain("[ad: banner]", log.ToString());
        Do("click OK");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[ad: banner]", log.ToString());
        Open(GameConstants.GamePlayScene, (GameConstants.LevelSelected, 10));
        Assert.True(Shown("Level11") && !Shown("StuntEnvironment"));
    }

    [Fact]
    public void ControlsSteerAccelerateAndBrakeIntoReverseOnlyAtAStand()
    {
        Gameplay g = Ride();
        controlHub hub = g.hub;
        Do("down Gas", "down SteerLeft");
        Assert.Equal(1 / 1.112f, hub.Vertical);
        Assert.Equal(-1, hub.Horizontal);
        g.Accelerate(-0.5f);
        Assert.Equal(-0.5f, hub.Vertical);
        hub.bikeSpeed = 5;
        // At speed 5 the brake is only a rear brake, and one frame after the speed reaches 0 it
        // turns into reverse.
        Do("down Brake");
        Assert.True(hub.rearBrakeOn && !hub.reverse);
        hub.bikeSpeed = 0;
        Host.Run(0.1f);
        Assert.True(hub.reverse && !hub.rearBrakeOn);
        // 0.8992806 is 1 / 1.112 as a float, the same value the held gas gave.
        Assert.Equal(0.8992806f, hub.Vertical);
        Do("up Brake");
        Assert.False(hub.reverse);
        Assert.Equal(0, hub.Vertical);
    }

    [Fact]
    public void CheckpointsLeadToTheLevelComplete()
    {
        Gameplay g = Ride(("XP", 500));
        Do("enter Checkpoint1");
        Assert.True(Shown("Checkpoint2") && !Shown("Checkpoint1"));
        Do("enter Checkpoint2", "enter Checkpoint3");
        // Passing the last checkpoint slows time to 0.25 and hides the bike buttons and the map
        // until the 4 s wait ends.
        Assert.Equal(0.25f, Time.timeScale);
        Assert.False(Shown("BikeButtons") || Shown("MapCanvas"));
        Do("wait 4");
        Assert.Equal("levelSuccessMusic", g.soundManager.MusicAudioSource.clip.name);
        Assert.True(Shown("LevelComplete"));
        // Starting from 500 XP, the finished level adds 2000, which is shown as "   2500" and
        // saved, and LevelsUnlocked goes to 2.
        Assert.Equal("   2500", Text("XP"));
        Assert.Equal(2500, PlayerPrefs.GetInt("XP"));
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
        Assert.Equal(0.00001f, Time.timeScale);
    }

    [Fact]
    public void ReplayingAnOlderLevelUnlocksNone()
    {
        // Level 0 is below the 3 already unlocked, so finishing it leaves the count at 3.
        Ride((GameConstants.LevelSelected, 0), (GameConstants.LevelsUnlocked, 3));
        Complete();
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.LevelsUnlocked));
    }

    [Fact]
    public void CrashAndFailcallFailTheLevel()
    {
        Gameplay g = Ride();
        // Entering StuntsTrigger crashes the bike, but the failure screen waits 4 s; failcall
        // alone brings it up within 7 s.
        Do("enter StuntsTrigger");
        Assert.True(g.hub.crashed);
        Assert.False(Shown("LevelFailed"));
        Do("wait 4");
        Assert.True(Shown("LevelFailed"));
        Assert.Equal("levelFailMusic", g.soundManager.MusicAudioSource.clip.name);
        g = Ride();
        g.failcall();
        Host.Run(7);
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void PauseFreezesAndSettingsMute()
    {
        Gameplay g = Ride();
        Do("click Pause");
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.False(Shown("BikeButtons") || Shown("StuntsButtons"));
        // The settings sprites are named ON and OFF, and one click each on Music and Sound mutes
        // both audio sources.
        Do("click Settings");
        Assert.Equal("ON", GameObject.Find("Music").GetComponent<Image>().sprite.name);
        Do("click Music", "click Sound");
        Assert.Equal("OFF", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
        Assert.True(g.soundManager.MusicAudioSource.mute && g.soundManager.SoundAudioSource.mute);
        Do("click CloseSettings", "click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("BikeButtons") && Shown("StuntsButtons"));
    }

    [Fact]
    public void HomeRestartAndNextLeaveBehindTheLoadingBar()
    {
        Gameplay g = Ride();
        // Restart shows the Loading bar, and 2 s later a fresh Gameplay replaces g.
        Do("click Pause", "click Restart");
        Assert.True(Shown("Loading"));
        Do("wait 2");
        Assert.NotSame(g, Find<Gameplay>());
        Ride();
        Do("click Pause", "click Home", "wait 2");
        Assert.NotNull(Find<MainMenu>());
        Ride();
        Complete();
        Do("click Next", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.LevelSelected));
        Assert.NotNull(Find<MainMenu>());
    }

    [Theory]
    [InlineData(8, 9)]
    [InlineData(9, 0)]
    [InlineData(18, 19)]
    [InlineData(19, 20)]
    public void NextWrapsTheStuntLevelsAndCapsTheImpossibleCount(int before, int after)
    {
        // Below level 10 Next steps LevelSelected; from 10 on, the impossible count.
        string key = before < 10 ? GameConstants.LevelSelected : GameConstants.LevelsUnlocked_imp;
        // Min keeps LevelSelected at 12 for the rows 18 and 19, so those rows open an impossible
        // level, while rows 8 and 9 open the level they name; row 9 shows the wrap to 0.
        Open(GameConstants.GamePlayScene, (GameConstants.LevelSelected, System.Math.Min(before, 12)), (key, before));
        Find<Gameplay>().NextLevelClicked();
        Assert.Equal(after, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void StuntsCountWhenNotCrashedAndShowTheirAppreciation()
    {
        Gameplay g = Ride();
        Do("click Flip180");
        Assert.Equal(1, g.Flip180Count);
        Assert.StartsWith("Good", GameObject.Find("Appreciation").GetComponent<Image>().sprite.name);
        // Within 0.3 s the Good sprite hides and a voice-over clip plays, while the count stays at
        // 1.
        Do("wait 0.3");
        Assert.Equal(1, g.Flip180Count);
        Assert.StartsWith("voice", g.soundManager.VoiceOverAudioSource.clip.name);
        Assert.False(Shown("Appreciation"));
        // While inStunt is set, the BunnyHop button stays hidden; one frame after it clears, the
        // button shows again and the hop has been counted once.
        g.hub.inStunt = true;
        Do("click BunnyHop", "wait 1");
        Assert.False(Shown("BunnyHop"));
        g.hub.inStunt = false;
        Do("wait 0");
        Assert.True(Shown("BunnyHop"));
        Assert.Equal(1, g.BunnyHopCount);
        // A crashed bike counts no flip and gets a sprite whose name starts with Bad instead.
        g.hub.crashed = true;
        g.DoAFlip180();
        Host.Run(3);
        Assert.Equal(1, g.Flip180Count);
        Assert.StartsWith("Bad", GameObject.Find("Appreciation").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void FlipButtonAndControlsFollowHeightAndTime()
    {
        Gameplay g = Ride();
        Assert.False(Shown("Flip360"));
        g.Bike.transform.position = new Vector3(0, 2.6f, 0);
        Host.Run(0.1f);
        Assert.True(Shown("Flip360"));
        Do("click Flip360", "wait 1");
        Assert.Equal(1, g.Flip360Count);
        // 0.49 and 0.5 bracket the cut: below a time scale of 0.5, the map and both button sets
        // hide.
        Time.timeScale = 0.49f;
        Host.Run(0.1f);
        Assert.False(Shown("MapCanvas") || Shown("BikeButtons") || Shown("StuntsButtons"));
        Time.timeScale = 0.5f;
        Host.Run(0.1f);
        Assert.True(Shown("MapCanvas") && Shown("BikeButtons") && Shown("StuntsButtons"));
    }

    [Fact]
    public void GameplaySoundPlaysEachIdAndMutes()
    {
        Gameplay g = Ride();
        SoundManager s = g.soundManager;
        // Each id picks its clip: 2 a hit sound, 0 the button click, 4 the looping race sound on
        // the bike source, and 5 the chain sound with that source muted.
        s.PlaySound(2);
        Host.Run(0.1f);
        Assert.Contains(s.SoundAudioSource.clip, s.gotHitSounds);
        s.PlaySound(0);
        s.PlaySound(4);
        Host.Run(0.1f);
        Assert.True(s.SoundAudioSource.clip == s.buttonClickSound && s.biCycleAudioSource.clip == s.raceSound && s.biCycleAudioSource.loop);
        s.PlaySound(5);
        Host.Run(1f / 30);
        Assert.Equal(s.chainSound, s.biCycleAudioSource.clip);
        Assert.True(s.biCycleAudioSource.mute && !s.SoundAudioSource.mute);
        // The first two music ids loop, while the fail and success music play once.
        string[] music = { "menuMusic", "gamePlayMusic", "levelFailMusic", "levelSuccessMusic" };
        for (int i = 0; i < 4; i++)
        {
            s.PlayMusic(i);
            Assert.Equal(music[i], s.MusicAudioSource.clip.name);
            Assert.Equal(i < 2, s.MusicAudioSource.loop);
        }
        s.PlayVoiceOverSound();
        // The voice-over clip is set between 1.2 and 1.3 s after the call.
        Host.Run(1.2f);
        Assert.Null(s.VoiceOverAudioSource.clip);
        Host.Run(0.1f);
        Assert.Contains(s.VoiceOverAudioSource.clip, s.voiceOverSounds);
        // With both preferences off, PlaySound(4) and PlayMusic(0) leave the previous clips in
        // place, and all four sources are muted.
        PlayerPrefs.SetInt(GameConstants.Sound, 0);
        PlayerPrefs.SetInt(GameConstants.Music, 0);
        s.PlaySound(4);
        s.PlayMusic(0);
        Host.Run(0.1f);
        Assert.Equal(s.chainSound, s.biCycleAudioSource.clip);
        Assert.Equal("levelSuccessMusic", s.MusicAudioSource.clip.name);
        Assert.True(s.MusicAudioSource.mute && s.SoundAudioSource.mute && s.biCycleAudioSource.mute && s.VoiceOverAudioSource.mute);
    }
}
