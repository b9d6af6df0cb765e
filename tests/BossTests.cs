/*
 * Checks the bosses of a run through the Game helpers. Each test builds a fresh scene and raises
 * the level and distance so a boss comes. It then steps frames, sends trigger messages and reads
 * health, positions, gun angles and counts of active clones. Boss summons a boss and Arrive flies
 * it down on screen; damage, moving and firing all wait for that arrival.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class BossTests
{
    /// <summary>How many of that bullet are out at each frame mark after the boss's first frame on screen.</summary>
    static int[] Shots(int level, string bullet, params int[] marks)
    {
        EnemyController boss = Boss(level);
        Arrive(boss);
        // Marks are frame numbers counted from that first frame and must rise, since each step
        // runs only the gap since the previous mark. ToArray drives the lazy Select in order, so
        // the captured frame advances mark by mark.
        int frame = 0;
        return marks.Select(mark =>
        {
            Step(mark - frame);
            frame = mark;
            return Active(bullet + "(Clone)");
        }).ToArray();
    }

    [Fact]
    public void ABossComesAtItsLevelOnceTwoKilometresHavePassed()
    {
        Play();
        ScoreController.instance.distance = 1.9f;
        Step();
        Assert.False(Find("Boss1").activeSelf);
        Assert.False(StopController.instance.BossFight);

        ScoreController.instance.distance = 2;
        Step();
        Assert.True(Find("Boss1").activeSelf);
        Assert.True(StopController.instance.BossFight);
        Assert.False(EnemySpawner.instance.canSpawn);
        Assert.Equal(0, Active("EnemyRocket(Clone)"));
    }

    [Fact]
    public void RocketsComeWithTheirBossAndLevelsCyclePastTheLast()
    {
        // Levels up to 6 give Boss1 with no rockets, and level 7 gives Boss2 with one rocket.
        // Level 25 comes round to Boss1 again, with its enemyLevel expected to be 30.
        Assert.Equal("Boss1", Boss(6).name);
        Assert.Equal(0, Active("EnemyRocket(Clone)"));
        Assert.Equal("Boss2", Boss(7).name);
        Assert.Equal(1, Active("EnemyRocket(Clone)"));

        EnemyController boss = Boss(25);
        Assert.Equal("Boss1", boss.name);
        Assert.Equal(6 + 24, boss.enemyLevel);
    }

    [Fact]
    public void ABossComesDownThenTakesHitsAndDiesOnce()
    {
        EnemyController boss = Boss(1);
        Transform bar = boss.transform.Find("Bar");
        Step();
        Assert.Equal(80, boss.health);
        // A hit before arrival does nothing, and 100 more frames leave the boss at x 3 with no
        // shots.
        Hit(boss, "Bullet");
        Step(100);
        Assert.Equal(80, boss.health);
        Assert.Equal(3, boss.transform.position.x);
        Assert.Equal(0, Active("EnemyShot1(Clone)"));

        Arrive(boss);
        Assert.Equal(0, bar.GetComponent<SpriteRenderer>().color.r);
        Hit(boss, "Bullet");
        // A Bullet takes 50 from 80 and a BulletSide takes 25 more. The bar's x scale is health
        // over 80, so 30 / 80 = 0.375, and the bar turns red (r 1) once health is down to 5.
        Assert.Equal(30, boss.health);
        Assert.Equal(30 / 80f, bar.localScale.x, 4);
        Assert.True(Find("Smoke").activeSelf);
        Assert.False(Find("Furnace").activeSelf);
        Hit(boss, "BulletSide");
        Assert.Equal(5, boss.health);
        Assert.True(Find("Furnace").activeSelf);
        Assert.Equal(1, bar.GetComponent<SpriteRenderer>().color.r);
        Send("PowerUpController", "StartLaser");
        Overlap(boss, "Laser");
        // One OnTriggerStay2D tick of the laser takes 2 at level 1.
        Assert.Equal(3, boss.health);

        Hit(boss, "Bullet");
        Hit(boss, "Bullet");
        // The first of these two hits already takes health from 3 to below zero, yet the kill is
        // counted once. saveDistance takes the distance of the kill, and the next boss comes 2 km
        // past it.
        Assert.Equal(1, ScoreController.instance.KilledBosses);
        Assert.Equal(ScoreController.instance.distance, ScoreController.instance.saveDistance);
        Assert.Equal(1, Active("Coin(Clone)"));
        Assert.Equal(1, Active("TrafficParticle(Clone)"));
        Assert.True(Playing("ExplosionSource"));
        Assert.True(boss.GetComponent<Animator>().GetBool("Death"));
        Assert.False(Find("Smoke").activeSelf || Find("Furnace").activeSelf);
    }

    [Fact]
    public void TheEndOfTheDeathAnimationBringsTheNextLevel()
    {
        EnemyController boss = Boss(6);
        Step();
        // A boss that runs into the player's car deals the car 20 and is counted as killed, which
        // also sets the ripple going.
        Hit(boss, "Car1");
        Assert.Equal(300 - 20, HealthController.instance.health);
        Assert.Equal(1, ScoreController.instance.KilledBosses);
        Assert.True(RipplePostProcessor.instance.amount > 0);

        // Only the end of the death animation raises the level and puts the boss back, inactive,
        // at (3, 18) with 80 × 6 health. It also ends the boss fight and lets the spawner run
        // again.
        Send("Boss1", "EndDeathAnimation");
        Assert.Equal(7, ScoreController.instance.level);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(new Vector3(3, 18).ToString(), boss.transform.position.ToString());
        Assert.Equal(80 * 6, boss.health);
        Assert.False(StopController.instance.BossFight);
        Assert.True(EnemySpawner.instance.canSpawn);
        Assert.Equal("Level 7", Text("LevelText"));

        ScoreController.instance.distance = ScoreController.instance.saveDistance + 2;
        Step();
        Assert.True(Find("Boss2").activeSelf);
    }

    [Fact]
    public void ABossDropIsPushedEitherWay()
    {
        var sides = new System.Collections.Generic.HashSet<float>();
        // Eight seeds must push the coin both left and right. A zero velocity would put 0 into the
        // set and fail the check.
        for (int seed = 0; seed < 8; seed++)
        {
            Random.InitState(seed);
            EnemyController boss = Boss(1);
            Step();
            Hit(boss, "Car1");
            sides.Add(System.Math.Sign(Get<Rigidbody2D>("Coin(Clone)").velocity.x));
        }
        Assert.Equal(new float[] { -1, 1 }, sides.OrderBy(side => side));
    }

    [Fact]
    public void BossesMoveTheirOwnWays()
    {
        EnemyController boss = Boss(7);
        Arrive(boss);
        float[] xs = Enumerable.Range(0, 400).Select(i => { Step(); return boss.transform.position.x; }).ToArray();
        Assert.InRange(xs.Min(), -0.05f, 0.05f);
        Assert.InRange(xs.Max(), 6.15f, 6.25f);

        boss = Boss(13);
        Find("Car1").transform.position = new Vector3(5, -4);
        Arrive(boss);
        Step(300);
        // The level-13 boss settles under the car at x 5, while Boss1 stays near x 1 with the car
        // in the same place.
        Assert.InRange(boss.transform.position.x, 4.9f, 5.1f);

        boss = Boss(1);
        Find("Car1").transform.position = new Vector3(5, -4);
        Arrive(boss);
        Step(300);
        Assert.InRange(boss.transform.position.x, 0.95f, 1);
    }

    [Fact]
    public void EachFiringWayKeepsItsCycle()
    {
        // Each count only rises, so no shot leaves play within these windows. At level 1 the
        // second shot comes between frames 70 and 80.
        Assert.Equal(new[] { 1, 1, 2, 3 }, Shots(1, "EnemyShot1", 0, 70, 80, 160));
        Assert.Equal(new[] { 1, 1, 2, 5, 5, 6 }, Shots(7, "EnemyShot2", 0, 20, 30, 110, 170, 180));
        Assert.Equal(new[] { 1, 3, 3, 4 }, Shots(13, "EnemyShot3", 0, 60, 120, 130));
        Assert.Equal(new[] { 1, 2, 3, 3, 4, 5, 5, 6 }, Shots(19, "EnemyShot3", 0, 80, 160, 170, 180, 205, 270, 280));
        Assert.True(Playing("EnemyGunShotSource"));
    }

    [Fact]
    public void GunsAimAtThePlayerOrSweep()
    {
        EnemyController boss = Boss(1);
        Arrive(boss);
        Step(300);
        Transform gun = boss.transform.Find("Gun");
        Vector3 direction = Find("Car1").transform.position - gun.position;
        // The gun is expected to be turned 90 degrees past the gun-to-car angle, within one degree
        // either way.
        Assert.InRange(Angle(gun.rotation), Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 89, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 91);

        gun = Boss(7).transform.Find("Gun");
        float[] angles = Enumerable.Range(0, 300).Select(i => { Step(); return Angle(gun.rotation); }).ToArray();
        Assert.InRange(angles.Min(), -18.5f, -17);
        Assert.InRange(angles.Max(), 17, 18.5f);
    }

    [Fact]
    public void ASideGunFiresEveryThreeAndAHalfSecondsOnScreenUntilTheRunEnds()
    {
        EnemyController boss = Boss(19);
        // No side shot comes while the boss is still coming down.
        Step(100);
        Assert.Equal(0, Active("EnemyShot4(Clone)"));
        Arrive(boss);
        Assert.Equal(1, Active("EnemyShot4(Clone)"));
        // At the 20 ms frames the FPS test reads, 3.5 seconds is 175 frames, which falls between
        // the 170 and 180 marks.
        Step(170);
        Assert.Equal(1, Active("EnemyShot4(Clone)"));
        Step(10);
        Assert.Equal(2, Active("EnemyShot4(Clone)"));

        // Once End is set no new side shot comes, and the two already out stay active.
        StopController.instance.End = true;
        Step(200);
        Assert.Equal(2, Active("EnemyShot4(Clone)"));
    }
}
