/*
 * Checks the player's health, death screen, run result and power-ups through HealthController,
 * ScoreController, MoneyController and PowerUpController. It reads their fields, the texts they
 * write and the bools of their animators. Damage and healing are called directly, while power-ups
 * are started by message and timed by stepping frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class PlayerTests
{
    [Fact]
    public void DamageBlinksBelowAFifthAndHealingTakesASeventhUpToFull()
    {
        Play();
        HealthController health = HealthController.instance;
        health.substractHealth(50);
        Assert.Equal(250, health.health);
        Assert.Equal(250 / 300f, Get<Image>("HealthBar").fillAmount);
        Assert.True(Shows("DamageGradient", "Blick"));
        Assert.False(Shows("DamageGradient", "Blicking"));
        // Taking 200 more brings the car to 50, a sixth of 300 and under the fifth (60), so the
        // steady blinking starts; the single Blick came with the first hit.
        health.substractHealth(200);
        Assert.True(Shows("DamageGradient", "Blicking"));

        Send("HealthController", "AddHealth", 1);
        // One heal adds 300 / 7, which is 42 in integer division, giving 92. Six more heals would
        // reach 344 but stop at full, 300.
        Assert.Equal(50 + 300 / 7, health.health);
        Assert.True(Shows("HealGradient", "Blick"));
        Assert.False(Shows("DamageGradient", "Blicking"));
        for (int i = 0; i < 6; i++)
        {
            health.AddHealth(1);
        }
        Assert.Equal(300, health.health);

        Send("PowerUpController", "StartNitro");
        Step();
        health.substractHealth(100);
        // Under nitro, damage is ignored.
        Assert.Equal(300, health.health);
    }

    [Fact]
    public void DeathEndsTheRunAndRestartClosesItsScreen()
    {
        Play();
        // Health stops at 0, not below.
        HealthController.instance.substractHealth(400);
        Assert.Equal(0, HealthController.instance.health);
        Assert.True(Playing("ExplosionSource"));
        Assert.True(Playing("MenuMusic"));
        Assert.False(Playing("GameMusic"));
        Assert.True(Shows("DeathUI", "Death"));
        Assert.True(Shows("Car1", "Death"));
        Assert.True(StopController.instance.End);
        Assert.False(Find("PauseButton").activeSelf || Find("SettingsButton").activeSelf);
        Assert.False(Shows("DamageGradient", "Blicking"));
        Assert.False(Find("CanBuyItem").activeSelf);

        Click("Restart");
        Assert.False(Shows("DeathUI", "Death"));
        Assert.True(Find("PauseButton").activeSelf && Find("SettingsButton").activeSelf);
        Assert.True(Playing("GameMusic"));
        Assert.False(Playing("MenuMusic"));

        MoneyController.instance.money = 100;
        HealthController.instance.substractHealth(400);
        // With 100 money, CanBuyItem shows on death, which it did not with none.
        Assert.True(Find("CanBuyItem").activeSelf);
    }

    [Fact]
    public void TheResultPaysTheRunAndKeepsTheBest()
    {
        Play();
        ScoreController score = ScoreController.instance;
        score.distance = 0.5f;
        score.KilledCars = 3;
        score.KilledBosses = 1;
        score.OverallKilledCars = 100;
        HealthController.instance.substractHealth(1000);
        Assert.Equal("500", Text("MetersResultText"));
        Assert.Equal("3", Text("KilledCarsText"));
        // 0.5 km pays 50, so the total is 3 cars + 50 + 1 boss = 54, written to PlayerPrefs at
        // once. KilledCarsDone shows with 100 overall kills.
        Assert.Equal("50", Text("DistanceResultText"));
        Assert.Equal("1", Text("KilledBossesText"));
        Assert.Equal("54", Text("TotalText"));
        Assert.Equal("54", Text("MoneyText"));
        Assert.True(Find("NewBestUI").activeSelf && Find("NewBestShine").activeSelf);
        Assert.True(Find("KilledCarsDone").activeSelf);
        Assert.Equal(54, PlayerPrefs.GetInt("Money"));

        Click("Restart");
        score.distance = 0.25f;
        HealthController.instance.substractHealth(1000);
        // A shorter second run pays 25 more, 79 in all, and shows no new best.
        Assert.Equal(54 + 25, MoneyController.instance.money);
        Assert.False(Find("NewBestUI").activeSelf || Find("NewBestShine").activeSelf);
    }

    [Fact]
    public void PowerUpsRunForTheirTimeStackAndDriveTheCarsAnimations()
    {
        Play();
        ShopController.instance.magnet = 2;
        Send("PowerUpController", "StartMagnet");
        Step();
        Assert.True(PowerUpController.instance.magnet);
        // At magnet level 2 the label reads 6. After 290 more frames it reads 1, and 12 frames
        // after that the magnet is over.
        Assert.Equal("6", Text("TextMagnet"));
        Step(290);
        Assert.Equal("1", Text("TextMagnet"));
        Step(12);
        Assert.False(Find("TextMagnet").activeSelf);
        Assert.False(PowerUpController.instance.magnet);

        float left = PowerUpController.instance.magnetTime;
        Send("PowerUpController", "StartMagnet");
        Send("PowerUpController", "StartMagnet");
        // Each start adds 6 seconds at this level, so two starts add 12.
        Assert.Equal(left + 12, PowerUpController.instance.magnetTime, 4);

        ScoreController.instance.level = 3;
        Send("PowerUpController", "StartLaser");
        Send("PowerUpController", "StartNitro");
        Step();
        // Laser damage is twice the level: 2 × 3 = 6.
        Assert.Equal(2 * 3, PowerUpController.instance.laserDamage);
        Assert.True(Playing("LaserSound"));
        Assert.True(Shows("Car1", "Laser"));
        Step();
        Assert.True(Shows("Car1", "Nitro"));
    }

    [Fact]
    public void PowerUpsHoldWhilePausedAndClearWhenPlayStops()
    {
        Play();
        Send("PowerUpController", "StartMagnet");
        Send("PowerUpController", "StartNitro");
        Send("PowerUpController", "StartLaser");
        Step();
        float magnet = PowerUpController.instance.magnetTime;
        Click("PauseButton");
        Assert.True(Playing("MenuMusic"));
        Assert.False(Playing("GameMusic"));
        Step(50);
        // With time stopped by the pause, the magnet timer does not run down.
        Assert.Equal(magnet, PowerUpController.instance.magnetTime);
        Click("Resume");

        Click("Shop");
        Step();
        // Going to the shop clears the timers, labels and laser sound within one frame and the
        // nitro animation a frame later. It also keeps new power-ups from starting.
        Assert.Equal(0, PowerUpController.instance.magnetTime + PowerUpController.instance.nitroTime);
        Assert.False(Find("TextMagnet").activeSelf || Find("TextNitro").activeSelf || Playing("LaserSound"));
        Step();
        Assert.False(Shows("Car1", "Nitro"));
        Send("PowerUpController", "StartMagnet");
        Assert.Equal(0, PowerUpController.instance.magnetTime);
    }
}
