/*
 * Checks the traffic cars. The tests cover which lanes and kinds spawn, how bullets, side bullets,
 * the laser and ramming wear a car down, and how a death counts once and spreads to nearby cars.
 * They also cover how a new car's health scales, how debris times out, and how the object pool
 * cycles its copies. Cars come from ObjectPooler and get fresh stats from SetNewCar. A fixed
 * Random seed with many Steps makes the spawning checks repeatable.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class TrafficTests
{
    /// <summary>Puts a car of that kind on a lane as SpawnCars does.</summary>
    static TrafficCarHealth Spawn(string kind, int lane)
    {
        GameObject clone = ObjectPooler.instance.SpawnFromPool(kind, SpawnCars.instance.placePosition[lane].position, Quaternion.identity);
        clone.transform.parent = SpawnCars.instance.transform;
        // SetNewCar gives the clone its health from the current level and kill count, as the
        // health test below checks.
        clone.GetComponent<TrafficCarHealth>().SetNewCar();
        return clone.GetComponent<TrafficCarHealth>();
    }

    static string[] Kinds(int kills, int level)
    {
        // Seeds Random and turns off enemy spawning before running 4000 steps. The result is the
        // sorted distinct clone names, so it lists kinds, not counts.
        Random.InitState(7);
        Play();
        EnemySpawner.instance.canSpawn = false;
        ScoreController.instance.KilledCars = kills;
        ScoreController.instance.level = level;
        Step(4000);
        return Traffic().Select(car => car.name).Distinct().OrderBy(name => name).ToArray();
    }

    [Fact]
    public void CarsComeOnLanesNeverOnEitherOfTheLastTwoUsed()
    {
        // Past 5 kills every lane drawn gets a car (a plain or a special one).
        Random.InitState(3);
        Play();
        ScoreController.instance.KilledCars = 6;
        for (int i = 0; i < 2000 && Traffic().Length < 8; i++)
        {
            Step();
        }
        // Every car's x must equal one of the lane positions. No car may share a lane with either
        // of the two cars spawned just before it.
        float[] lanes = SpawnCars.instance.placePosition.Select(lane => lane.position.x).ToArray();
        float[] xs = Traffic().Select(car => car.transform.position.x).ToArray();
        Assert.Equal(8, xs.Length);
        Assert.All(xs, x => Assert.Contains(x, lanes));
        for (int i = 1; i < xs.Length; i++)
        {
            Assert.NotEqual(xs[i - 1], xs[i]);
            Assert.True(i < 2 || xs[i - 2] != xs[i]);
        }
    }

    [Fact]
    public void TheKindOfTrafficFollowsKillsAndLevel()
    {
        // At level 1, zero kills gives only plain cars and 300 kills adds Police and SpecialCar.
        // Level 2 adds Truck on top of those.
        Assert.Equal(new[] { "Car(Clone)" }, Kinds(kills: 0, level: 1));
        Assert.Equal(new[] { "Car(Clone)", "Police(Clone)", "SpecialCar(Clone)" }, Kinds(kills: 300, level: 1));
        Assert.Equal(new[] { "Car(Clone)", "Police(Clone)", "SpecialCar(Clone)", "Truck(Clone)" }, Kinds(kills: 300, level: 2));
    }

    [Fact]
    public void NoTrafficComesInABossFightAndAllGoesWhenPlayStops()
    {
        Play();
        NextCar();
        // While BossFight is set, the car count stays fixed over 500 steps. Opening the shop then
        // clears all traffic within a single step.
        StopController.instance.BossFight = true;
        int cars = Traffic().Length;
        Step(500);
        Assert.Equal(cars, Traffic().Length);

        Click("Shop");
        Step();
        Assert.Empty(Traffic());
    }

    [Fact]
    public void BulletsSideBulletsAndTheLaserWearACarDown()
    {
        Play();
        ShopController.instance.gun = 1;
        ShopController.instance.doubleGun = 1;
        CarChangeController.instance.actualCar = 2;
        TrafficCarHealth car = NextCar();
        Transform bar = car.transform.Find("Bar");
        // Car index 2 raises the health to 100 + 300. The bar's x scale is the current health over
        // that 400, e.g. 335/400 after the first bullet, and the bullet is hidden on impact.
        Assert.Equal(100 + 300, car.health);

        Hit(car, "Bullet");
        Assert.Equal(400 - (50 + 5 * 3), car.health);
        Assert.False(Find("Bullet").activeSelf);
        Assert.Equal(335 / 400f, bar.localScale.x, 4);
        Hit(car, "BulletSide");
        // The side bullet removes 30 (25 + 5), and the laser removes 2 per overlap and sets the
        // Hit flag on the car's animator.
        Assert.Equal(335 - (25 + 5), car.health);
        Send("PowerUpController", "StartLaser");
        Overlap(car, "Laser");
        Assert.Equal(305 - 2, car.health);
        Assert.True(car.GetComponent<Animator>().GetBool("Hit"));
        Assert.Equal(1, bar.GetComponent<SpriteRenderer>().color.g);

        // Two more bullets of 65 each take 303 down to 173. At 173 the bar's red channel is 1,
        // while at 303 it was the green channel.
        Hit(car, "Bullet");
        Hit(car, "Bullet");
        Assert.Equal(173, car.health);
        Assert.Equal(1, bar.GetComponent<SpriteRenderer>().color.r);
    }

    [Fact]
    public void RammingCostsATenthAndADeathCountsOnce()
    {
        Play();
        TrafficCarHealth car = NextCar();
        // Ramming takes 40 from the player's 300 and kills the car at once. It counts the kill in
        // both totals and plays the explosion. It also puts out one coin and one debris clone.
        Hit(car, "Car1");
        Assert.Equal(300 - 40, HealthController.instance.health);
        Assert.True(Get<Animator>("Car1").GetBool("Hit"));
        Assert.Equal(1, ScoreController.instance.KilledCars);
        Assert.Equal(1, ScoreController.instance.OverallKilledCars);
        Assert.True(car.GetComponent<Animator>().GetBool("Death"));
        Assert.True(Playing("ExplosionSource"));
        Assert.Equal(1, Active("Coin(Clone)"));
        Assert.Equal(1, Active("TrafficParticle(Clone)"));
        // The ripple amount must be positive right after the crash and must drop on the next step.
        float ripple = RipplePostProcessor.instance.amount;
        Assert.True(ripple > 0);
        Step();
        Assert.True(RipplePostProcessor.instance.amount < ripple);

        // Further hits on the dead car change neither the kill count nor the number of active
        // coins.
        Hit(car, "Bullet");
        Hit(car, "Car1");
        Assert.Equal(1, ScoreController.instance.KilledCars);
        Assert.Equal(1, Active("Coin(Clone)"));
    }

    [Fact]
    public void AnExplodingCarTakesTheOthersWithItAndPoliceCount()
    {
        Play();
        TrafficCarHealth police = Spawn("Police", 0);
        Spawn("Car", 1);
        TrafficCarHealth special = Spawn("SpecialCar", 2);
        // Shooting only the SpecialCar until it dies also kills the other two cars. Of the three,
        // only the police car raises policeCars.
        while (!special.death)
        {
            Hit(special, "Bullet");
        }
        Assert.Equal(3, ScoreController.instance.KilledCars);
        Assert.True(police.death);
        Assert.Equal(1, ScoreController.instance.policeCars);
    }

    [Fact]
    public void ANewCarsHealthGrowsWithLevelAndKills()
    {
        Play();
        ScoreController.instance.level = 2;
        ScoreController.instance.KilledCars = 40;
        // At level 2 with 40 kills, the expected new-car health is the sum 100 + 600 + 200.
        Assert.Equal(100 + 600 + 200, Spawn("Car", 0).health);
    }

    [Fact]
    public void DebrisScattersAndHidesAfterThreeSeconds()
    {
        Play();
        GameObject particle = ObjectPooler.instance.SpawnFromPool("TrafficParticle", new Vector3(2, 5), Quaternion.identity);
        particle.GetComponent<TrafficCarParticle>().DropParticles();
        Assert.Equal(1, Active("Piece1(Clone)"));
        Assert.Equal(1, Active("Piece2(Clone)"));
        // After 145 steps the particle is still active, and its pieces have moved and turned. Ten
        // more steps hide it.
        Step(145);
        Assert.True(particle.activeSelf);
        Assert.NotEqual(2, Find("Piece1(Clone)").transform.position.x);
        Assert.NotEqual(0, Angle(Find("Piece2(Clone)").transform.rotation));
        Step(10);
        Assert.False(particle.activeSelf);
    }

    [Fact]
    public void ThePoolHandsOutItsCopiesInTurnAndNothingForAnUnknownTag()
    {
        Launch();
        GameObject first = ObjectPooler.instance.SpawnFromPool("Coin", Vector3.zero, Quaternion.identity);
        // The next five calls return other objects and the sixth returns the first again, so the
        // Coin pool hands out six copies in turn. An unknown tag returns null.
        for (int i = 1; i < 6; i++)
        {
            Assert.NotSame(first, ObjectPooler.instance.SpawnFromPool("Coin", Vector3.zero, Quaternion.identity));
        }
        Assert.Same(first, ObjectPooler.instance.SpawnFromPool("Coin", Vector3.zero, Quaternion.identity));
        Assert.Null(ObjectPooler.instance.SpawnFromPool("NoSuchTag", Vector3.zero, Quaternion.identity));
    }
}
