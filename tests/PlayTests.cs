/*
 * Checks a run from the player's side: starting from a saved checkpoint, restarting, steering by
 * touch, and the distance count and label. It also covers how pause, settings, Escape, lost focus
 * and app pause move between play and the menus. State is read from the controllers' static
 * instances, Time.timeScale, animator bools and which music plays, after Click, Key, Send or
 * Engine.Touch and some frames.
 */
using UnityEngine;
using Xunit;
using static Game;

public class PlayTests
{
    [Fact]
    public void PlayStartsARunFromTheSavedCheckpoint()
    {
        LaunchWithSave(("StartDist", 0.5f), ("Level", 2), ("carShield0", 1));
        Click("Play");

        Assert.False(StopController.instance.Stop || StopController.instance.End || StopController.instance.menu);
        Assert.False(BackController.instance.MainMenu);
        // The saved carShield0 adds 100 to the base 300 health.
        Assert.Equal(300 + 100, HealthController.instance.health);
        Assert.Equal(1, Get<UnityEngine.UI.Image>("HealthBar").fillAmount);
        Assert.Equal(0.5f, ScoreController.instance.distance);
        Assert.Equal(0.5f, ScoreController.instance.startDistance);
        Assert.True(PlayerPrefs.HasKey("QuestCars"));
        Assert.Equal("Level 2", Text("LevelText"));
        Assert.True(Shows("LevelText", "ShowLvl"));
    }

    [Fact]
    public void RestartPutsTheRunBackToItsStart()
    {
        Play();
        // NextCar waits for traffic so Restart has cars to clear. The 2.5 km distance brings Boss1
        // in the next frame, so the restart also has a boss to send back.
        NextCar();
        Find("Car1").transform.position = new Vector3(5, -4);
        ScoreController.instance.KilledCars = 4;
        ScoreController.instance.KilledBosses = 1;
        ScoreController.instance.distance = 2.5f;
        Send("PowerUpController", "StartMagnet");
        HealthController.instance.substractHealth(100);
        Step();
        Assert.True(Find("Boss1").activeSelf);

        Click("Restart");
        Assert.Equal(new Vector3(3, -4).ToString(), Find("Car1").transform.position.ToString());
        Assert.Equal(300, HealthController.instance.health);
        // Restart puts the car back at x 3 and health back to 300. It also resets the counters and
        // the magnet to zero and the distance to the run's start, which is 0 on a fresh launch.
        Assert.Equal(0, ScoreController.instance.KilledCars + ScoreController.instance.KilledBosses);
        Assert.Equal(0, PowerUpController.instance.magnetTime);
        Assert.Empty(Traffic());
        Assert.False(Find("Boss1").activeSelf);
        Assert.Equal(new Vector3(3, 18).ToString(), Find("Boss1").transform.position.ToString());
        Assert.True(EnemySpawner.instance.canSpawn);
        Assert.Equal(0, ScoreController.instance.distance);
        // SpawnHole's carsDestroyed is expected back at 35.
        Assert.Equal(35, SpawnHole.instance.carsDestroyed);
        Assert.True(PlayerPrefs.HasKey("Money"));
    }

    [Fact]
    public void ATouchSteersTheCarWithATiltUntilLifted()
    {
        Play();
        Transform car = Find("Car1").transform;
        Engine.Touch(TouchPhase.Began, new Vector2(6, 0));
        // A touch to the right of the car at x 3 pulls it right within 10 frames, keeps its y
        // fixed and tilts its sprite clockwise.
        Step(10);
        Assert.True(car.position.x > 3.2f);
        Assert.Equal(-4, car.position.y, 3);
        Assert.True(Angle(car.Find("carSprite").rotation) < -5);

        Engine.Touch(TouchPhase.Ended, new Vector2(6, 0));
        // After the lift and one frame, the car holds its x through 10 more frames and its tilt is
        // back at zero.
        Step();
        float x = car.position.x;
        Step(10);
        Assert.Equal(x, car.position.x);
        Assert.Equal(0, Angle(car.Find("carSprite").rotation), 3);
    }

    [Fact]
    public void ATouchOnTheInterfaceDoesNotSteerAndAStoppedCarIsHeldAtItsStart()
    {
        Play();
        Transform car = Find("Car1").transform;
        // The EventSystem stub reports this flag as a pointer over the UI, so the touch is ignored
        // and the car stays at x 3.
        Engine.pointerOverUI = true;
        Engine.Touch(TouchPhase.Began, new Vector2(6, 0));
        Step(10);
        Assert.Equal(3, car.position.x);

        Launch();
        car = Find("Car1").transform;
        // Outside a run, the car is put back at x 3 on the next frame.
        car.position = new Vector3(5, -4);
        Step();
        Assert.Equal(3, car.position.x);
    }

    [Fact]
    public void DistanceGrowsOnlyWhilePlaying()
    {
        Launch();
        // Fifty frames in the menu add no distance, 1400 frames of play reach 1 km to two places,
        // and while paused the distance stays still.
        Step(50);
        Assert.Equal(0, ScoreController.instance.distance);
        Click("BackHelp");
        Click("Play");
        Step(1400);
        Assert.Equal(1, ScoreController.instance.distance, 2);

        Click("PauseButton");
        float distance = ScoreController.instance.distance;
        Step(50);
        Assert.Equal(distance, ScoreController.instance.distance);
    }

    [Fact]
    public void DistanceLabelReadsMetresThenKilometres()
    {
        Play();
        ScoreController.instance.distance = 0.25f;
        Step();
        // The label is written after that frame's travel, so 0.25 km reads 251 m. At 2.5 km it
        // reads in kilometres with two decimals.
        Assert.Equal("251 m", Text("DistanceText"));
        ScoreController.instance.distance = 2.5f;
        Step();
        Assert.Equal("2.50 km", Text("DistanceText"));
    }

    [Fact]
    public void PauseAndSettingsFreezeARunAndResumeIt()
    {
        Play();
        Click("PauseButton");
        Assert.True(Shows("PauseUI", "isPause"));
        // Pausing sets End, stops time and hides the pause and settings buttons until Resume.
        Assert.True(StopController.instance.End);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("PauseButton").activeSelf || Find("SettingsButton").activeSelf);
        Click("Resume");
        Assert.False(Shows("PauseUI", "isPause"));
        Assert.False(StopController.instance.End);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("PauseButton").activeSelf && Find("SettingsButton").activeSelf);

        Click("SettingsButton");
        Assert.True(Shows("SettingsUI", "Show"));
        Assert.True(StopController.instance.End);
        Assert.Equal(0, Time.timeScale);
        Click("BackSettingsGame");
        Assert.False(Shows("SettingsUI", "Show"));
        Assert.False(StopController.instance.End);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MenuSettingsCloseWithoutStartingPlay()
    {
        Launch();
        Click("BackHelp");
        Click("MenuSettings");
        Assert.True(Shows("SettingsUI", "Show"));
        Click("BackSettings");
        Assert.False(Shows("SettingsUI", "Show"));
        // Closing settings from the menu leaves End set, since no run has started, and time stays
        // at 1.
        Assert.True(StopController.instance.End);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapeLostFocusAndAppPausePauseARunningGameOnce()
    {
        Play();
        Assert.True(Playing("GameMusic"));
        Assert.False(Playing("MenuMusic"));
        Key(KeyCode.Escape);
        Assert.True(Shows("PauseUI", "isPause"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Playing("MenuMusic"));
        Assert.False(Playing("GameMusic"));

        Get<AudioSource>("MenuMusic").Stop();
        // Losing focus while already paused changes nothing, so the menu music stopped by hand
        // stays stopped. After each Resume, Escape and focus loss pause again, and so does app
        // pause, even though it is sent with false.
        Send("StopController", "OnApplicationFocus", false);
        Assert.False(Playing("MenuMusic"));

        Click("Resume");
        Assert.True(Playing("GameMusic"));
        Key(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Click("Resume");
        Send("StopController", "OnApplicationFocus", false);
        Assert.True(Playing("MenuMusic"));
        Assert.Equal(0, Time.timeScale);

        Click("Resume");
        Send("StopController", "OnApplicationPause", false);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EscapePressesTheBackButtonOfTheOpenMenuPanelAndQuitsFromTheMenu()
    {
        Launch();
        // Escape first closes the help that the launch left open, then the settings, then the
        // shop. Only on the bare menu does it quit.
        Click("MenuSettings");
        Assert.False(Quits(() => Key(KeyCode.Escape)));
        Assert.False(Find("HelpUI").activeSelf);
        Assert.False(BackController.instance.MenuHelp);
        Assert.True(BackController.instance.MenuSettings);

        Assert.False(Quits(() => Key(KeyCode.Escape)));
        Assert.False(Shows("SettingsUI", "Show"));
        Assert.False(BackController.instance.MenuSettings);

        Click("Shop");
        Assert.True(BackController.instance.MenuShop);
        Assert.False(Quits(() => Key(KeyCode.Escape)));
        Assert.False(Shows("ShopUI1", "Show"));
        Assert.False(BackController.instance.MenuShop);

        Assert.True(Quits(() => Key(KeyCode.Escape)));
    }

    [Fact]
    public void EscapeClosesThePanelsOfARunAndDoesNotQuit()
    {
        Play();
        Click("SettingsButton");
        // In a run, Escape closes settings and resumes play, closes help opened from pause, and
        // never quits.
        Key(KeyCode.Escape);
        Assert.False(Shows("SettingsUI", "Show"));
        Assert.False(StopController.instance.End);

        Click("PauseButton");
        Click("PauseHelp");
        Key(KeyCode.Escape);
        Assert.False(Find("HelpUI").activeSelf);
        Assert.False(BackController.instance.MenuHelp);
        Assert.False(Quits(() => Key(KeyCode.Escape)));
    }
}
