using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Flying and fighting: the ship's controls, power-ups, ship switch, super power, extra ships, pause; and what a
// bullet does to shields, missiles and missile hunters. The demo is the quiet level: nothing comes until the
// player switches ships.
public class FightTests
{
    public FightTests() { Aid.Killed.Clear(); }

    static PlayerController Player { get { return Play.Find<PlayerController>("Player"); } }

    static int Alive(string name)
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)");
    }

    // a still enemy on the player's row, spawned as the levels do; the test makes it a kind of `user` before it starts
    static Health Target(int user)
    {
        var spawner = Aid.Level<Spawner>();
        spawner.Spawn(spawner.Enemys[0], 0.5f, 1.65f, float.PositiveInfinity, false);
        var health = spawner.ReturnSpawn().GetComponent<Health>();
        health.user = user;
        return health;
    }

    [Fact]
    public void TheShipMovesShootsSpendsItsPowerUpsAndPauses()
    {
        Play.Start();
        Play.Do("click Level13", "wait 0.1", "click PowerUp2"); // the demo's offer is free: 3 rapid fires
        var spawner = Aid.Level<Spawner>(); // sends a missile and a laser power-up, as levels do
        spawner.powerUp(spawner.powerUpObj, 0.5f, 1.65f, 0, 4);
        spawner.powerUp(spawner.powerUpObj, 0.6f, 1.65f, 1, 4);
        Play.Do("wait 2.5");
        Assert.Equal(new[] { "1", "1", "3" }, Player.pwrUpText.Select(t => t.text));

        float y = Player.transform.position.y;
        Play.Do("down Up", "wait 0.5", "up Up", "wait 0.5");
        Assert.InRange(Player.transform.position.y - y, 140, 160);

        Play.Do("click Shoot");
        Assert.Equal(1, Alive("PlayerBullet"));
        Play.Do("click Missile", "click Missile", "click Laser", "click Laser");
        Assert.Equal(1, Alive("PlayerMissile"));
        Assert.Equal(1, Alive("PlayerLaser"));
        Play.Do("wait 4", "click RapidFire", "wait 1");
        Assert.True(Player.rapidFiring);
        Assert.InRange(Alive("PlayerBullet"), 15, 25);
        Play.Do("wait 5.1");
        Assert.False(Player.rapidFiring);
        Assert.Equal(new[] { "0", "0", "2" }, Player.pwrUpText.Select(t => t.text));

        Play.Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Pause is not interactable", Play.Do("click Pause"));
        Play.Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Find<Button>("Pause").interactable);
    }

    [Fact]
    public void APremiumShipSwitchesOnADoubleTapAndUsesItsSuperPowerWhenTheMeterIsFull()
    {
        Play.StartPremium("MaxLevel", "1");
        PlayerPrefs.SetInt("ThirdShip", 5);
        Play.Do("click Level1", "wait 0.1", "click Close");

        Play.Do("click Switch", "wait 0.6", "click Switch", "wait 0.6");
        Assert.Equal(0, Player.mode);
        Play.Do("click Switch", "click Switch");
        Assert.Equal(1, Player.mode);
        Assert.Equal("ship1", Play.Find<Image>("Player").sprite.name);
        Play.Do("click Switch", "click Switch", "click Switch", "click Switch");
        Assert.Equal(0, Player.mode);

        Aid.Fight(5);
        Play.Do("down Shoot", "wait 1", "up Shoot"); // the meter is not full
        Assert.False(Player.shield.activeSelf);
        Aid.Fight(40, () => Play.Find<Image>("SuperMeter").sprite.name == "meter30");
        Play.Do("down Shoot", "wait 0.5", "up Shoot", "wait 0.5"); // let go too soon
        Assert.False(Player.shield.activeSelf);
        Play.Do("click Switch", "click Switch", "click Switch", "click Switch");
        Assert.True(Player.reflectors.activeSelf);
        Player.ForceModeChange(); // as the last boss does: back to the first ship, its meter still full
        Assert.False(Player.reflectors.activeSelf);
        Play.Do("down Shoot", "wait 0.8", "up Shoot");
        Assert.True(Player.shield.activeSelf);
        Play.Do("wait 1");
        Assert.Equal("meter0", Play.Find<Image>("SuperMeter").sprite.name);
    }

    [Fact]
    public void AHealthPowerUpAtFullHealthGivesAShipThatRevivesTheNextCrash()
    {
        Play.StartPremium("MaxLevel", "2");
        Play.Do("click Level2", "wait 0.1", "click Close");

        Aid.Fight(20, () => Play.Find<Text>("ExtraShips").text == "x1"); // level 2 sends a health power-up
        Assert.Equal("x1", Play.Find<Text>("ExtraShips").text);
        Assert.Equal(3, Player.health.health);

        Play.Do("down Up", "wait 0.3", "up Up");
        Aid.Crash();
        Assert.Equal("x0", Play.Find<Text>("ExtraShips").text);
        Assert.True(Player.shield.activeSelf);
        Assert.Equal(Screen.height / 1.65f, Player.transform.position.y, 1); // back at the start
        Assert.False(Player.Ads.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AShieldTakesNoDamageFromBullets()
    {
        Play.Start();
        Play.Do("click Level13", "wait 0.1", "click Close");
        var spawner = Aid.Level<Spawner>();
        spawner.Spawn(spawner.Enemys[0], 0.5f, 1.65f, float.PositiveInfinity); // comes in shielded till it stops
        var enemy = spawner.ReturnSpawn().GetComponent<Health>();

        Play.Do("click Shoot", "wait 2");
        Assert.Equal(10, enemy.health);
        Assert.Equal(0, Alive("PlayerBullet")); // spent on the shield

        Play.Do("wait 2", "click Shoot", "wait 2");
        Assert.Equal(0, enemy.health);

        var hit = Target(1); // a hit that leaves more than 80 % health still flashes
        Play.Do("wait 0.1");
        hit.health--;
        Play.Do("wait 0.02");
        Assert.InRange(hit.GetComponent<Image>().color.a, 0.8f, 0.9f); // and fades back
    }

    [Fact]
    public void AMissileBeatsBulletsButNotAMissileHunterOrTheDeath()
    {
        Play.Start();
        Play.Do("click Level13", "wait 0.1", "click PowerUp0"); // 3 missiles
        var target = Target(1);
        Play.Do("wait 0.1");
        var gun = target.GetComponentInChildren<Turret>();

        gun.Fire();
        Play.Do("click Missile", "wait 1.5");
        Assert.True(target.health <= 0); // the missile went through the bullet

        target = Target(1);
        Play.Do("wait 0.1");
        gun = target.GetComponentInChildren<Turret>();
        gun.missleHunter = true; // as the death (MegaBoss3) answers a missile
        gun.Fire();
        Play.Do("click Missile", "wait 1.5");
        Assert.Equal(0, Alive("EnemyBullet") + Alive("PlayerMissile"));
        Assert.Equal(10, target.health);

        var death = Target(7); // the death's kind
        Play.Do("wait 0.1");
        Object.Destroy(target.gameObject);
        Play.Do("click Missile", "wait 1.5");
        Assert.Equal(0, Alive("PlayerMissile"));
        Assert.Equal(10, death.health);
    }
}
