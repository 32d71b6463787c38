/*
 * Builds, once and into static fields, the prefabs GameScene hands to its scripts. A few factories
 * do the work. Thing gives size, Image, Animator, Rigidbody2D and a matching box. Hp, Gun and
 * Bullet add health, turrets and projectile settings, and Enemy and Boss combine them. The private
 * enemyBullet doubles as the guard Create checks and must come before any enemy or boss, since Gun
 * hands it to their turrets. Projectiles such as the octo bullet, mines and catcher are separate
 * root prefabs, referenced from their owners' turrets or fields rather than made as children.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Make = Build;

// The prefabs the game scene's scripts instantiate, put together from the project's own components as the
// editor's prefab files would hold them. Engine.Reset() destroys them with everything else: then they are made again.
static class Prefabs
{
    public static GameObject[] Enemys, Bosses, Special, MegaBoss, Ambient;
    public static GameObject PowerUp, PlayerBullet, PlayerMissile, PlayerLaser, PlayerHeatSeeker, PlayerExploder,
        ExploderFormation, EndPortal, FalseEndBox, DemoInfo;
    static GameObject enemyBullet;

    public static void Create()
    {
        // enemyBullet is made first, so its presence stands for the whole set; while it tests
        // true, Create returns without building anything.
        if (enemyBullet) return;

        // Bullet takes the opponent tag, damage, direction, width and height: the enemy bullet
        // aims at Player with direction -1, and the player's shots aim at Enemy with +1.
        enemyBullet = Bullet("EnemyBullet", "Player", 1, -1, 40, 20);
        PlayerBullet = Bullet("PlayerBullet", "Enemy", 10, 1, 40, 20);
        PlayerMissile = Bullet("PlayerMissile", "Enemy", 30, 1, 60, 24);

        PlayerLaser = Thing("PlayerLaser", "laser", 40, 600);
        PlayerLaser.AddComponent<Laser>();

        PlayerHeatSeeker = Thing("PlayerHeatSeeker", "HeatSeeker", 40, 20);
        PlayerHeatSeeker.AddComponent<PlayerHeatSeeker>();

        PlayerExploder = Make.Prefab("PlayerExploder");
        Exploder(PlayerExploder);
        ExploderFormation = Make.Prefab("ExploderFormation");
        // For i = 0, 1 and 2 the exploders sit at (0, 100), (60, 0) and (0, -100): a chevron with
        // its middle one 60 pixels further right.
        for (int i = 0; i < 3; i++)
            Exploder(Make.Obj("Exploder" + i, ExploderFormation.transform)).transform.localPosition = new Vector3(i == 1 ? 60 : 0, 100 - 100 * i, 0);

        PowerUp = Thing("PowerUp", "PowerUp", 60, 60);
        PowerUp.AddComponent<PowerUp>().powerSprite = Make.Sprites("power", 4);

        // the mover of each index is the one its Spawner.Spawn overload looks up
        Enemys = new GameObject[13];
        // There is one health value per index, 13 for 13 enemies, so Enemy8 gets 10; index 8 takes
        // Move2, index 10 takes Move3 and the rest take Movement.
        int[] health = { 10, 10, 20, 30, 10, 20, 20, 20, 10, 30, 20, 20, 40 };
        for (int i = 0; i < Enemys.Length; i++)
            Enemys[i] = i == 8 ? Enemy<Move2>("Enemy8", health[i])
                : i == 10 ? Enemy<Move3>("Enemy10", health[i])
                : Enemy<Movement>("Enemy" + i, health[i]);

        Bosses = new GameObject[8];
        Bosses[0] = Boss<Boss1>("Boss1", 100, 2, enemyBullet);
        Bosses[1] = Boss<Boss1>("Boss2", 120, 2, enemyBullet);
        Bosses[2] = Boss<Boss3>("Boss3", 150, 2, enemyBullet);
        Bosses[3] = Boss<Boss1>("Boss4", 150, 2, enemyBullet);
        Bosses[4] = Boss<Boss5>("Boss5", 200, 2, enemyBullet);
        Bosses[5] = Boss<Boss5>("Boss6", 200, 2, enemyBullet);
        Bosses[6] = Boss<Boss1>("Boss7", 250, 2, enemyBullet);
        // Boss8 has its own builder because only its eye carries Health and a box.
        Bosses[7] = Boss8();

        Special = new GameObject[9];
        Special[0] = Boss<Boss1>("Bob", 60, 1, enemyBullet);
        // The third argument replaces Enemy's default user of 1, here with 8; the fairy below uses
        // 9.
        Special[1] = Enemy<Movement>("Balloon", 10, 8);
        Special[1].AddComponent<Exploder>();
        var octo = Thing("OctoBullet", "Enemy", 50, 50);
        octo.AddComponent<OctoBullet>();
        Hp(octo, 10, 6);
        // Cyclone's turrets fire the octo bullet, itself an Enemy-tagged thing with its own
        // 10-point Health.
        Special[2] = Boss<Boss1>("Cyclone", 80, 1, octo);
        Special[3] = Enemy<Movement>("Teleporter", 20);
        Special[3].AddComponent<Teleporter>();
        Special[4] = Enemy<Movement>("Fairy", 10, 9);
        Special[4].AddComponent<Bubble>();
        Special[5] = Enemy<Movement>("Flasher", 20);
        Special[6] = Enemy<Movement>("SuperShield", 30);
        var shield = Make.Obj("Shield", Special[6].transform);
        shield.AddComponent<Rigidbody2D>();
        // The shield is a child with its own body and a 160-square box, larger than the troop's
        // 100 square.
        Make.Box(shield, 160, 160);
        shield.AddComponent<mgBoss2Shield>();
        Special[7] = Enemy<Movement>("LaserTroop", 20);
        Special[7].AddComponent<AudioSource>();
        var beam = Make.Obj("TroopLaser", Special[7].transform);
        beam.transform.localPosition = new Vector3(-350, 0, 0);
        // The 600-wide beam box centred at local x -350 spans -650 to -50, ending exactly at the
        // left face of the troop's own box, which spans -50 to 50.
        Make.Box(beam, 600, 20);
        beam.AddComponent<LaserTrooperLaser>();
        Special[7].AddComponent<LaserTrooper>().anim = beam.AddComponent<Animator>();
        // LaserTrooper gets the beam's Animator, and the beam starts inactive.
        beam.SetActive(false);
        Special[8] = Enemy<Movement>("MachineGunTroop", 30);
        Special[8].AddComponent<MachineGun>();

        MegaBoss = new GameObject[] { MegaBoss1(), MegaBoss2(), MegaBoss3(), MineLauncher() };

        Ambient = new GameObject[6];
        for (int i = 0; i < Ambient.Length; i++)
        {
            // A null tag passes through Thing, so ambient objects keep their default tag.
            Ambient[i] = Thing("Ambient" + i, null, 200, 200);
            Ambient[i].AddComponent<Ambient>();
        }

        EndPortal = Thing("EndPortal", null, 150, 300);
        var portal = EndPortal.AddComponent<EndPortal>();
        portal.uiSortOrder = EndPortal.AddComponent<UISortingOrder>();
        portal.endSplash = Make.Image("EndSplash", EndPortal.transform).gameObject;
        portal.endSplash.SetActive(false);

        FalseEndBox = EndBox();

        DemoInfo = Make.Prefab("DemoInfo");
        DemoInfo.AddComponent<Text>();
        DemoInfo.AddComponent<Animator>();
        DemoInfo.transform.localPosition = new Vector3(640, 500, 0);
        Make.Button("DemoMenu", DemoInfo.transform, null, "Menu").gameObject.SetActive(false);
    }

    // what every moving thing on screen has: a picture, an animator, a body and a box
    static GameObject Thing(string name, string tag, float w, float h, Transform parent = null)
    {
        // Without a parent the object is built by Make.Prefab as a root; with one it is a child
        // made by Make.Obj.
        var go = parent == null ? Make.Prefab(name, tag) : Make.Obj(name, parent, tag);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        go.AddComponent<Image>();
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        Make.Box(go, w, h);
        return go;
    }

    static Health Hp(GameObject go, int health, int user)
    {
        var h = go.AddComponent<Health>();
        h.health = health;
        h.user = user;
        // Health's animator is read from the object, so an Animator has to be added first; Thing
        // does that, and Boss8's eye adds its own before calling Hp.
        h.animator = go.GetComponent<Animator>();
        return h;
    }

    static Turret Gun(GameObject go, GameObject bullet, float x, float y)
    {
        var turret = Make.Obj("Turret", go.transform).AddComponent<Turret>();
        turret.transform.localPosition = new Vector3(x, y, 0);
        turret.bullet = bullet;
        return turret;
    }

    static GameObject Bullet(string name, string opponent, int damage, float direction, float w, float h)
    {
        // Every bullet carries the Bullet tag whichever side fires it; Opponent holds the tag it
        // is aimed at.
        var go = Thing(name, "Bullet", w, h);
        var b = go.AddComponent<Bullet>();
        b.Opponent = opponent;
        b.damage = damage;
        b.direction = direction;
        return go;
    }

    static GameObject Enemy<T>(string name, int health, int user = 1) where T : Component, new()
    {
        var go = Thing(name, "Enemy", 100, 100);
        go.AddComponent<T>();
        Hp(go, health, user);
        // Each enemy gets one turret 60 pixels left of its centre firing enemyBullet, which
        // therefore has to exist before any Enemy call.
        Gun(go, enemyBullet, -60, 0);
        return go;
    }

    static GameObject Boss<T>(string name, int health, int user, GameObject bullet) where T : Boss1, new()
    {
        var go = Thing(name, "Enemy", 200, 200);
        go.AddComponent<T>();
        Hp(go, health, user);
        // Two turrets, at (-110, 50) and (-110, -50), both fire the bullet passed in.
        Gun(go, bullet, -110, 50);
        Gun(go, bullet, -110, -50);
        return go;
    }

    static GameObject Exploder(GameObject go)
    {
        ((RectTransform)go.transform).sizeDelta = new Vector2(50, 50);
        // Exploder works on an object it is given and adds no Animator, unlike Thing.
        go.AddComponent<Image>();
        go.AddComponent<Rigidbody2D>();
        Make.Box(go, 50, 50);
        go.AddComponent<PlayerExploder>().speed = 3;
        var blast = Make.Obj("Blast", go.transform);
        // The inactive Blast child carries a second PlayerExploder with explosion set, apart from
        // the moving one on the parent with speed 3.
        blast.AddComponent<PlayerExploder>().explosion = true;
        blast.SetActive(false);
        return go;
    }

    // level 8: hurt only at the eye
    static GameObject Boss8()
    {
        var go = Make.Prefab("Boss8");
        ((RectTransform)go.transform).sizeDelta = new Vector2(300, 400);
        go.AddComponent<Image>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Boss8>();
        // Only the eye is Enemy-tagged with a box and Health; the 300 by 400 body has a
        // Rigidbody2D and no collider.
        var eye = Make.Obj("Eye", go.transform, "Enemy");
        eye.transform.localPosition = new Vector3(-80, 0, 0);
        ((RectTransform)eye.transform).sizeDelta = new Vector2(80, 80);
        eye.AddComponent<Image>();
        eye.AddComponent<Animator>();
        Make.Box(eye, 80, 80);
        Hp(eye, 150, 2);
        return go;
    }

    // mega boss of mBossLevel1: a core that absorbs hits, a laser beam, a disable beam, laser shots
    static GameObject MegaBoss1()
    {
        var go = Thing("MegaBoss1", "Enemy", 120, 120);
        go.AddComponent<AudioSource>();
        Hp(go, 100, 4);
        var shot = Thing("LaserShot", null, 200, 30);
        shot.AddComponent<LaserEnemy>();
        var boss = go.AddComponent<MegaBoss1>();
        boss.BossSprites = Make.Sprites("megaBoss1_", 13);
        // The laser shot is its own untagged prefab, reached through boss.laser rather than
        // through a turret.
        boss.laser = shot;
        var beam = Make.Obj("LaserBeam", go.transform);
        beam.AddComponent<Animator>();
        beam.AddComponent<LaserBeam>();
        var disable = Make.Obj("DisableBeam", go.transform);
        disable.AddComponent<Animator>();
        disable.AddComponent<DisableLaser>();
        return go;
    }

    // the final boss of mBossLevel2: five turrets (a heat seeker first), the catcher launcher, laser traps
    static GameObject MegaBoss2()
    {
        var go = Thing("MegaBoss2", "Enemy", 200, 200);
        go.AddComponent<AudioSource>();
        Hp(go, 160, 4);

        var missile = Thing("BossMissile", "mBoss2HeatSeeker", 50, 20);
        missile.AddComponent<HeatSeekingMissile>().speed = 4;
        var homing = Thing("FinalBossBullet", "Enemy", 50, 50);
        homing.AddComponent<Move2>();
        homing.AddComponent<FinalBossBullet>();
        Hp(homing, 10, 6);
        Gun(go, missile, -110, 0);
        Gun(go, homing, -110, 80);
        Gun(go, homing, -110, -80);
        Gun(go, enemyBullet, -110, 40);
        // Measured from the centre line, the heat seeker sits at 0, the homing bullets at plus and
        // minus 80, and the plain enemy bullets at plus and minus 40.
        Gun(go, enemyBullet, -110, -40);

        var catcher = Thing("Catcher", "Enemy", 80, 80);
        catcher.AddComponent<mgBoss2Catcher>().speed = 5;
        Hp(catcher, 20, 3);
        var launcher = Make.Obj("Launcher", go.transform);
        launcher.AddComponent<Animator>();
        launcher.AddComponent<mgBoss2Launcher>().catcher = catcher;

        var trap = Thing("LaserTrap", "laserGen", 60, 500);
        var t = trap.AddComponent<LaserTrap>();
        t.speed = 10;
        t.lasers = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var laser = Make.Obj("TrapLaser" + i, trap.transform);
            laser.transform.localPosition = new Vector3(640, i == 0 ? 150 : -150, 0);
            // Each trap laser sits 640 right of the trap and 150 above or below it, with a 1280 by
            // 16 box spanning local x 0 to 1280.
            Make.Box(laser, 1280, 16);
            laser.AddComponent<Animator>();
            laser.AddComponent<LaserBeam>();
            laser.SetActive(false);
            t.lasers[i] = laser;
        }

        var boss = go.AddComponent<MegaBoss2>();
        boss.speed = 10;
        boss.laserTrap = trap;
        return go;
    }

    // the death of mBossLevel3: follows the player, hit only when the player is not shielded
    static GameObject MegaBoss3()
    {
        var go = Thing("MegaBoss3", "Enemy", 150, 150);
        Hp(go, 20, 7);
        Gun(go, enemyBullet, -90, 0);
        var skull = Make.Prefab("BossSkull");
        skull.AddComponent<Image>();
        skull.AddComponent<BossDeathSkull>();
        var boss = go.AddComponent<MegaBoss3>();
        boss.deathEffect = skull;
        return go;
    }

    // the boss of the demo and of endless: swings like Boss1 and fires seeking mines
    static GameObject MineLauncher()
    {
        var mine = Thing("Mine", "Enemy", 50, 50);
        var seeker = mine.AddComponent<SeekingExploder>();
        seeker.player = false;
        seeker.target = new Vector2(300, 360);
        seeker.explodeTime = 4;
        Hp(mine, 10, 8);

        var go = Boss<Boss1>("MineLauncher", 150, 2, mine);
        // GetComponent finds the Boss1 that Boss added, so the launcher's speed and amplitude are
        // changed after Boss builds it.
        var boss = go.GetComponent<Boss1>();
        boss.speed = 200;
        boss.amplitude = 144;
        boss.w = 2.4f;
        return go;
    }

    // mBossLevel3's "You Won!" box
    static GameObject EndBox()
    {
        var go = Make.Prefab("FalseEndBox");
        go.transform.localPosition = new Vector3(640, 360, 0);
        go.AddComponent<Image>();
        var box = go.AddComponent<FalseEndBox>();
        box.header = Make.Text("BoxHeader", go.transform);
        box.subHeader = Make.Text("BoxSubHeader", go.transform);
        box.scoreText = Make.Text("BoxScore", go.transform);
        box.qBoxImg = Make.Image("QBox", go.transform);
        box.closeButton = Make.Button("BoxClose", go.transform, null, "Close");
        // Both buttons get no click listener here, and the EventTrigger is added to the box
        // itself.
        box.continueButton = Make.Button("BoxContinue", go.transform, null, "Continue");
        box.eventTrigger = go.AddComponent<EventTrigger>();
        box.redButtonSprite = Make.Sprites("redButton", 2);
        box.redBoxSprite = new Sprite("redBox");
        box.tracks = Make.Clips("error", 4, 2);
        return go;
    }
}
