/*
 * Drives the game through the static Game helpers and checks the shop. Opening the shop freezes
 * play and shows the first car's panel. Buying an upgrade spends money and saves the new level.
 * The arrows cycle through three cars, and a paid car plays with its own health. The mute flags
 * silence the audio sources. Each test sets fields on singleton instances to build its case, then
 * clicks or sends a message.
 */
using UnityEngine;
using Xunit;
using static Game;

public class ShopTests
{
    [Fact]
    public void TheShopFreezesPlayAndShowsTheCarsPanel()
    {
        Play();
        // The gun level is set before the shop opens, so the GunLevel text checked below shows
        // that the panel reads this field when it opens.
        ShopController.instance.gun = 2;
        Click("Shop");
        Assert.True(StopController.instance.Stop && StopController.instance.End);
        Assert.True(EnemySpawner.instance.canSpawn);
        Assert.True(Shows("ShopUI1", "Show"));
        Assert.True(BackController.instance.MenuShop);
        Assert.Equal("2", Text("GunLevel"));
    }

    [Fact]
    public void BuyingSpendsMoneyRaisesTheLevelAndSavesOrIsRefused()
    {
        LaunchWithSave(("Money", 150));
        Click("BuyShield");
        // 150 falling to 50 means the first shield level costs 100, and both the level and the
        // remaining money are written to PlayerPrefs.
        Assert.Equal(50, MoneyController.instance.money);
        Assert.Equal(1, ShopController.instance.shield);
        Assert.Equal("1", Text("ShieldLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("carShield0"));
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));

        // With 50 left the gun purchase is refused: the level and the money both stay the same,
        // and CanBuy reports false.
        Click("BuyGun");
        Assert.Equal(0, ShopController.instance.gun);
        Assert.Equal(50, MoneyController.instance.money);
        Assert.False(ShopController.instance.CanBuy());

        // With 10000 money, a nitro already at 5 stays at 5 and nothing is spent, yet CanBuy still
        // reports true.
        MoneyController.instance.money = 10000;
        ShopController.instance.nitro = 5;
        Click("BuyNitro");
        Assert.Equal(5, ShopController.instance.nitro);
        Assert.Equal(10000, MoneyController.instance.money);
        Assert.True(ShopController.instance.CanBuy());
    }

    [Fact]
    public void ArrowsWrapAroundCarryEachCarsUpgradesAndLockUnpaidCars()
    {
        LaunchWithSave();
        Click("Shop");
        // The shield set here on car 0 must be kept on Car1's CarStats when the arrow switches
        // cars, and the shop field then shows the new car's 0.
        ShopController.instance.shield = 2;
        Click("RightArrow");
        Assert.Equal(1, CarChangeController.instance.actualCar);
        Assert.Same(Find("Car2"), PowerUpController.instance.actualPlayer);
        Assert.True(Shows("Car1", "FadeAway") && Shows("Car2", "FadeIn"));
        Assert.Equal(2, Get<CarStats>("Car1").shield);
        Assert.Equal(0, ShopController.instance.shield);
        Assert.Same(Find("ShopUI2"), ShopController.instance.actualUI);
        Assert.True(Shows("ShopUI2", "ComeRight"));
        Assert.False(Find("Play").activeSelf);
        Assert.True(Find("ShopPlayLocked").activeSelf);
        // After leaving the shop, the unpaid car still shows the locked play button instead of
        // Play.
        Click("BackShop");
        Assert.False(Find("Play").activeInHierarchy);
        Assert.True(Find("ShopPlayLocked").activeInHierarchy);

        Click("Shop");
        // Returning to car 0 brings its shield of 2 back into the shop field and its text. Then
        // left from index 0 wraps to 2, and right from 2 wraps back to 0.
        Click("LeftArrow");
        Assert.Equal(0, CarChangeController.instance.actualCar);
        Assert.Equal(2, ShopController.instance.shield);
        Assert.Equal("2", Text("ShieldLevel"));
        Assert.True(Find("Play").activeSelf);
        Click("LeftArrow");
        Assert.Equal(2, CarChangeController.instance.actualCar);
        Assert.True(Find("ShopPlayLocked").activeSelf);
        Click("RightArrow");
        Assert.Equal(0, CarChangeController.instance.actualCar);
    }

    [Fact]
    public void APaidCarPlaysWithItsOwnHealthAndShowsItsSideGuns()
    {
        // With car2 saved as 1, the second car counts as paid, so one step after switching its
        // Play button shows and it starts with 400 health.
        LaunchWithSave(("car2", 1));
        Click("Shop");
        Click("RightArrow");
        Step();
        Assert.True(Find("Play").activeSelf);
        Click("Play");
        Assert.Equal(400, HealthController.instance.health);

        // CheckForDoubleGuns is sent again after each change, so the side guns follow the
        // doubleGun field each time it runs.
        ShopController.instance.doubleGun = 1;
        Send("Car2", "CheckForDoubleGuns");
        Assert.True(Find("Car2").transform.Find("DoubleGun").gameObject.activeSelf);
        ShopController.instance.doubleGun = 0;
        Send("Car2", "CheckForDoubleGuns");
        Assert.False(Find("Car2").transform.Find("DoubleGun").gameObject.activeSelf);
    }

    [Fact]
    public void MuteFlagsMuteTheMusicAndTheSounds()
    {
        // Both flags mute all four sources, and clearing only the music flag unmutes the music
        // while the effect sources stay muted.
        LaunchWithSave(("audioMute", 1), ("soundMute", 1));
        Assert.True(Get<AudioSource>("MenuMusic").mute && Get<AudioSource>("GameMusic").mute);
        Assert.True(Get<AudioSource>("ExplosionSource").mute && Get<AudioSource>("EnemyGunShotSource").mute);

        AudioCotroller.instance.SetAudioMusicMute(false);
        Assert.False(Get<AudioSource>("MenuMusic").mute);
        Assert.True(Get<AudioSource>("ExplosionSource").mute);
    }
}
