/*
 * Checks what the scene shows right after launch: a first launch against one that loads a save,
 * texts in the system or a chosen language, the FPS label and the floating text. Each test starts
 * with Launch or LaunchWithSave, which clear or seed PlayerPrefs before the scene is built.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Game;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchOpensHelpShowsTheVersionAndWarmsTheText()
    {
        Launch();
        Assert.True(Find("HelpUI").activeSelf);
        Assert.True(BackController.instance.MenuHelp);
        Assert.Equal("1.0", Text("VersionText"));
        Assert.True(Playing("MenuMusic"));
        Assert.False(Playing("GameMusic") || Playing("ExplosionSource"));
        // Launch leaves one floating text clone active, holding a single space and at full alpha.
        TextMeshPro text = Get<TextMeshPro>("text(Clone)");
        Assert.True(text.gameObject.activeSelf);
        Assert.Equal(" ", text.text);
        Assert.Equal(255, text.color.a);
    }

    [Fact]
    public void ASaveBringsProgressCarsAndMuteFlagsBack()
    {
        // The gun setting with suffix 0 lands on the shop's gun, while the shield with suffix 1
        // lands on Car2. QuestDistance 12 marks the distance quest done but not the kills quest,
        // and the mute flag silences the music but not the explosion.
        LaunchWithSave(("Money", 500), ("Level", 3), ("StartDist", 1.5f), ("QuestDistance", 12f), ("car2", 1),
            ("carGun0", 2), ("carShield1", 1), ("audioMute", 1));

        Assert.False(Find("HelpUI").activeSelf);
        Assert.Equal("500", Text("MoneyText"));
        Assert.Equal(3, ScoreController.instance.level);
        Assert.Equal(1.5f, ScoreController.instance.distance);
        Assert.Equal("1.50 km", Text("DistanceText"));
        Assert.True(AchievementController.instance.car2Paid);
        Assert.False(AchievementController.instance.car3Paid);
        Assert.Equal(2, ShopController.instance.gun);
        Assert.Equal(1, Get<CarStats>("Car2").shield);
        Assert.True(Find("DistanceDone").activeSelf);
        Assert.False(Find("KilledCarsDone").activeSelf);
        Assert.True(Get<AudioSource>("GameMusic").mute);
        Assert.False(Get<AudioSource>("ExplosionSource").mute);

        // A quarter kilometre reads as 250 meters on the launch label.
        LaunchWithSave(("StartDist", 0.25f));
        Assert.Equal("250 meters", Text("DistanceText"));
    }

    [Fact]
    public void TextsFollowTheSystemLanguageAndSetLanguage()
    {
        Launch(language: "de-DE");
        Assert.Equal("SPIELEN", Text("PlayLabel"));
        // Under ja-JP the label stays in English.
        Launch(language: "ja-JP");
        Assert.Equal("PLAY", Text("PlayLabel"));

        Get<LocalizationController>("LocalizationController").SetLanguage("French");
        Click("BackHelp");
        Click("Play");
        Assert.Equal("Niveau 1", Text("LevelText"));
        // An unknown text id gives an empty string.
        Assert.Equal("", LocalizationManager.i.GetText("no_such_id"));
    }

    [Fact]
    public void EachCaseTypeShapesItsLabel()
    {
        Launch();
        // The labels come in upper, title, lower and sentence case.
        Assert.Equal("PLAY", Text("PlayLabel"));
        Assert.Equal("Upgrade Shop", Text("ShopLabel"));
        Assert.Equal("settings", Text("SettingsLabel"));
        Assert.Equal("Distance:", Text("DistanceLabel"));
        Assert.Equal("Touch to steer.\nShoot the traffic and the bosses!", Text("HelpText"));
    }

    [Fact]
    public void ASavedGameLoadsBackTheSame()
    {
        Play();
        MoneyController.instance.AddMoney(300);
        // Buying the shield takes the 300 down to 200, as the reload shows.
        Click("BuyShield");
        ScoreController.instance.level = 2;
        ScoreController.instance.OverallKilledCars = 7;
        SaveController.instance.SaveGame();

        // A launch that is not fresh keeps PlayerPrefs, so the save is read back.
        Launch(fresh: false);
        Assert.Equal(200, MoneyController.instance.money);
        Assert.Equal(2, ScoreController.instance.level);
        Assert.Equal(7, ScoreController.instance.OverallKilledCars);
        Assert.Equal(1, Get<CarStats>("Car1").shield);
        Assert.Equal(1, ShopController.instance.shield);
    }

    [Fact]
    public void FpsLabelShowsFrameTimeAndRate()
    {
        Launch();
        // The only GUI label reads 2 ms after the first frame, and 20 ms at 50 fps after 200 more
        // frames.
        Assert.Equal("2.0 ms (500 fps)", GUI.labels.Single());
        Step(200);
        Assert.Equal("20.0 ms (50 fps)", GUI.labels.Single());
    }

    [Fact]
    public void FloatingTextHidesWhenItsAnimationEnds()
    {
        Launch();
        Send("text(Clone)", "EndAnimation");
        Assert.Equal(0, Active("text(Clone)"));
    }
}
