/*
 * Builds the game scene in dependency order: the prefabs, the tagged sound sources, the canvas
 * with its UIController, the edge boxes, the ambient spawner, the score and help UI, the game-over
 * panel, the player with its controls, and last the spawn manager carrying the Spawner,
 * GameStarter and every level script. Later steps consume earlier results. Player stores the panel
 * from Ads. Controls looks up the player's PlayerController and returns the three power buttons
 * that mBossLevel3 receives. The level scripts are gathered into GameStarter's script array once
 * they all exist.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Make = Build;

// The game scene "1" as the editor would lay it out: what its scripts look up by tag, GetComponent and
// GetChild, and the public fields they read, wired as they expect. The canvas sits at (0, 0): its
// children's positions are screen pixels.
static class GameScene
{
    public static void Build()
    {
        // Create returns early while its enemy bullet prefab exists, so repeated builds reuse the
        // prefabs; it has to run before any field below reads Prefabs.
        Prefabs.Create();

        var speaker = Make.Obj("Speaker", null, "AudioSpeaker").AddComponent<AudioSource>();
        speaker.clip = new AudioClip("tap", 0.1f);
        Make.Obj("VicSound", null, "VicSound").AddComponent<AudioSource>().clip = new AudioClip("victory", 1);
        Make.Obj("ExploSound", null, "ExploSound").AddComponent<AudioSource>().clip = new AudioClip("explosion", 0.5f);
        // Only the bullet-hit source is kept in a variable, because Player hands it to
        // PlayerController; the victory and explosion sources are left to be found by their tags.
        var bulletHit = Make.Obj("BulletHit", null, "BulletHit").AddComponent<AudioSource>();
        bulletHit.clip = new AudioClip("bulletHit", 0.2f);

        // The canvas is sized to Screen.width by Screen.height once, at build time; the size does
        // not follow later screen changes.
        var canvas = Make.Obj("Canvas", null, "GameController");
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        var ui = canvas.AddComponent<UIController>();
        ui.screenEffect = Make.Obj("Flash", canvas.transform).AddComponent<Animator>();
        ui.tapSound = speaker;
        var c = canvas.transform;

        Make.Obj("Stars", c, "Stars").AddComponent<ParticleSystem>();

        // tall boxes just off screen: enemies leave on the left, bullets on the right
        var left = Make.Obj("LeftEdge", c, "End");
        // On a 1920 by 1080 screen this box centres at (-150, 540), and its 200 width spans x -250
        // to -50, ending 50 pixels before the left edge. Its 3000 height reaches 1500 above and
        // below the middle, covering any screen up to 3000 pixels tall.
        left.transform.position = new Vector3(-150, Screen.height / 2, 0);
        Make.Box(left, 200, 3000);
        var right = Make.Obj("RightEdge", c, "BulletEnd");
        // Screen.width + 120, less the 100 half-width, puts this box's near face 20 pixels past
        // the right edge at any screen width.
        right.transform.position = new Vector3(Screen.width + 120, Screen.height / 2, 0);
        Make.Box(right, 200, 3000);

        // made before the spawn manager, so it updates first in a frame: a level that turns the ambient on
        // (Level1) hands over to the next level, whose Start sets the stage before anything is spawned
        var ambient = Make.Obj("AmbientSpawner", c).AddComponent<AmbientSpawner>();
        ambient.transform.position = new Vector3(Screen.width + 250, Screen.height / 2, 0);
        ambient.ambientPrefab = Prefabs.Ambient;
        ambient.delay = 8;

        var score = Make.Text("Score", c, "0", "ScoreText").gameObject.AddComponent<ScoreHolder>();
        score.hScoretext = Make.Text("HighScore", c);
        score.levelText = Make.Text("LevelNumber", c);
        // popBoxes is sized to exactly the ten texts made, so indices 0 to 9 are all filled, each
        // starting inactive.
        score.popBoxes = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            score.popBoxes[i] = Make.Text("Pop" + i, c).gameObject;
            score.popBoxes[i].SetActive(false);
        }

        // The level banner is reachable only through its levelBanner tag; nothing here keeps a
        // reference to it.
        Make.Text("LevelBanner", c, "", "levelBanner").gameObject.AddComponent<Animator>();

        var helpPanel = Make.Obj("HelpPanel", c);
        var helpLevel = Make.Text("HelpLevel", helpPanel.transform);
        var helpText = Make.Text("HelpBody", helpPanel.transform);
        Make.Button("HelpClose", helpPanel.transform, () => helpPanel.SetActive(false), "Close");
        helpPanel.SetActive(false);
        // The panel and the Help button both start hidden. Close hides the panel and Help shows
        // it. The button itself goes to Level1, Level8, mBossLevel1 and mBossLevel2 as useHelp.
        var help = Make.Button("Help", c, () => helpPanel.SetActive(true), "?").gameObject;
        help.SetActive(false);

        // Order matters: Ads must exist before Player, which stores the panel as
        // PlayerController.Ads, and Player before Controls, which calls GetComponent on it for the
        // PlayerController.
        var ads = Ads(c, ui);
        var player = Player(c, ads, bulletHit);
        var powers = Controls(c, player, ui);

        // The spawn manager sits at the scene root rather than under the canvas, and Spawner is
        // given the canvas transform through its field.
        var spawnManager = Make.Obj("SpawnManager", null, "SpawnManager");
        var spawner = spawnManager.AddComponent<Spawner>();
        spawner.canvas = c;
        spawner.powerUpObj = Prefabs.PowerUp;
        spawner.Enemys = Prefabs.Enemys;
        spawner.Bosses = Prefabs.Bosses;
        spawner.Special = Prefabs.Special;
        spawner.MegaBoss = Prefabs.MegaBoss;
        spawner.helpText = helpText;
        spawner.helpLevel = helpLevel;

        var starter = spawnManager.AddComponent<GameStarter>();
        starter.lockedPlayerSwitch = new Sprite("lockedSwitch");
        var l1 = Level<Level1>(spawnManager);
        l1.useHelp = help;
        Level<Level2>(spawnManager);
        Level<Level3>(spawnManager);
        Level<Level4>(spawnManager);
        Level<Level5>(spawnManager);
        Level<Level6>(spawnManager);
        Level<Level7>(spawnManager);
        var l8 = Level<Level8>(spawnManager);
        l8.useHelp = help;
        var m1 = Level<mBossLevel1>(spawnManager);
        m1.useHelp = help;
        var m2 = Level<mBossLevel2>(spawnManager);
        m2.useHelp = help;
        var m3 = Level<mBossLevel3>(spawnManager);
        m3.endPortal = Prefabs.EndPortal;
        m3.falseEndBox = Prefabs.FalseEndBox;
        m3.tracks = Make.Clips("death", 2, 4);
        // Controls returns the power buttons in missile, laser, rapid fire order, which is the
        // order pwrB1 to pwrB3 receive them.
        m3.pwrB1 = powers[0];
        m3.pwrB2 = powers[1];
        m3.pwrB3 = powers[2];
        var endless = Level<EndlessMode2>(spawnManager);
        // The three chances add up to 100: 40 + 30 + 30.
        endless.spawnRate = 1;
        endless.singleChance = 40;
        endless.formationChance = 30;
        endless.smallFormationChance = 30;
        Level<DemoLevel>(spawnManager).demoInfo = Prefabs.DemoInfo;
        // Array order fixes each level's index: Level1 to Level7 at 0 to 6, Level8 at 7, the three
        // mega boss levels at 8 to 10, EndlessMode2 at 11 and DemoLevel at 12. Each type is added
        // once, so GetComponent returns the same instances held in l8, m1 and the others.
        starter.script = new MonoBehaviour[]
        {
            spawnManager.GetComponent<Level1>(), spawnManager.GetComponent<Level2>(), spawnManager.GetComponent<Level3>(),
            spawnManager.GetComponent<Level4>(), spawnManager.GetComponent<Level5>(), spawnManager.GetComponent<Level6>(),
            spawnManager.GetComponent<Level7>(), l8, m1, m2, m3, endless, spawnManager.GetComponent<DemoLevel>()
        };
    }

    // every level script sits on the spawn manager, disabled: GameStarter enables the chosen one
    static T Level<T>(GameObject go) where T : MonoBehaviour, new()
    {
        var level = go.AddComponent<T>();
        level.enabled = false;
        return level;
    }

    static GameObject Player(Transform c, GameObject ads, AudioSource bulletHit)
    {
        var go = Make.Obj("Player", c, "Player");
        go.AddComponent<Image>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Rigidbody2D>();
        var health = go.AddComponent<Health>();
        health.health = 3;
        // The player's Health uses user 0, a value that none of the prefabs built in Prefabs uses.
        health.user = 0;

        // one hit box per ship (modes 0-5), the size PlayerController gives the ship; it enables the one in use
        float[,] sizes = { { 120, 90 }, { 100, 90 }, { 100, 90 }, { 100, 92 }, { 100, 90 }, { 92, 110 } };
        var colliders = new PolygonCollider2D[6];
        for (int i = 0; i < 6; i++)
        {
            // Each row holds the full width and then the height, halved into a centred rectangle:
            // row 0 gives w 60 and h 45, so its corners run from (-60, -45) to (60, 45).
            float w = sizes[i, 0] / 2, h = sizes[i, 1] / 2;
            colliders[i] = go.AddComponent<PolygonCollider2D>();
            colliders[i].points = new[] { new Vector2(-w, -h), new Vector2(w, -h), new Vector2(w, h), new Vector2(-w, h) };
            colliders[i].enabled = false;
        }

        var turret = Make.Obj("PlayerTurret", go.transform).AddComponent<Turret>();
        turret.transform.localPosition = new Vector3(70, 0, 0);
        turret.bullet = Prefabs.PlayerBullet;

        var shield = Make.Image("Shield", go.transform).gameObject;
        shield.SetActive(false);
        // the reflectors have their own bodies: what touches them is not the player's business
        var reflectors = Reflector("Reflectors", go.transform, 60, 200);
        var megaReflector = Reflector("MegaReflector", go.transform, 100, 400);

        var p = go.AddComponent<PlayerController>();
        p.colliders = colliders;
        p.Ads = ads;
        p.shield = shield;
        p.reflectors = reflectors;
        p.megaReflector = megaReflector;
        p.smallLaser = PlayerLaser("SmallLaser", go.transform, 2);
        // The small laser's Animator is read back from its object; the big laser keeps only its
        // Animator, with damage 5 against the small one's 2.
        p.player2SAnim = p.smallLaser.GetComponent<Animator>();
        p.player2Anim = PlayerLaser("BigLaser", go.transform, 5).GetComponent<Animator>();
        p.playerHeatSeeker = Prefabs.PlayerHeatSeeker;
        p.playerExploder = Prefabs.PlayerExploder;
        p.exploderFormation = Prefabs.ExploderFormation;
        p.shootProjectile = new[] { Prefabs.PlayerBullet, Prefabs.PlayerMissile, Prefabs.PlayerLaser };
        p.pwrUpAmt = new int[3];
        p.superPowerMeter = Make.Sprites("meter", 31);
        p.healthSpirte = Make.Sprites("health", 4);
        p.Ships = Make.Sprites("ship", 6);
        p.frostBullet = new Sprite("frostBullet");
        p.audioClips = Make.Clips("player", 6, 0.5f);
        p.bulletHit = bulletHit;
        p.speedX = 4;
        p.speedY = 2.5f;
        p.meterImg = Make.Image("SuperMeter", c);
        p.healthUI = Make.Image("HealthBar", c);
        p.extraHealth = Make.Text("ExtraShips", c, "x0");
        p.switchHider = Make.Obj("SwitchHider", c).AddComponent<Animator>();
        return go;
    }

    static GameObject Reflector(string name, Transform player, float w, float h)
    {
        var go = Make.Obj(name, player);
        // Both reflectors sit 80 pixels in front of the player and start inactive; only their box
        // sizes differ, 60 by 200 and 100 by 400.
        go.transform.localPosition = new Vector3(80, 0, 0);
        go.AddComponent<Image>();
        go.AddComponent<Rigidbody2D>();
        Make.Box(go, w, h);
        go.AddComponent<PlayerReflector>();
        go.SetActive(false);
        return go;
    }

    static Player2Laser PlayerLaser(string name, Transform player, int damage)
    {
        var go = Make.Obj(name, player);
        go.AddComponent<Animator>();
        var laser = go.AddComponent<Player2Laser>();
        laser.dmg = damage;
        return laser;
    }

    // the move pad, the fire buttons, switch ship, pause, and the starting power-up offer;
    // returns the shootButtons of the three power buttons
    static shootButton[] Controls(Transform c, GameObject player, UIController ui)
    {
        var p = player.GetComponent<PlayerController>();
        // Each pad image calls the same movement method with true on pointer-down and false on
        // pointer-up.
        Make.Pointer(Make.Image("Up", c).gameObject, () => p.Up(true), () => p.Up(false));
        Make.Pointer(Make.Image("Down", c).gameObject, () => p.Down(true), () => p.Down(false));
        Make.Pointer(Make.Image("Left", c).gameObject, () => p.Left(true), () => p.Left(false));
        Make.Pointer(Make.Image("Right", c).gameObject, () => p.Right(true), () => p.Right(false));

        var shoot = Make.Button("Shoot", c, p.Shoot, "Shoot").gameObject;
        shoot.tag = "ShootButton";
        shoot.AddComponent<shootButton>();
        // The Shoot button has two routes: its onClick calls Shoot, while its EventTrigger calls
        // TrySuperPower on pointer-down and CancelSuperPower on pointer-up.
        Make.Pointer(shoot, p.TrySuperPower, p.CancelSuperPower);

        var missile = Make.Button("Missile", c, p.Missle, "Missile").gameObject;
        missile.tag = "MissileButton";
        var laser = Make.Button("Laser", c, p.Laser, "Laser").gameObject;
        var rapid = Make.Button("RapidFire", c, p.RapidFire, "Rapid fire").gameObject;
        // The power buttons and their amount texts share one order, missile, laser, rapid fire,
        // and each amount text is a child of its button.
        var powerButtons = new[] { missile.AddComponent<shootButton>(), laser.AddComponent<shootButton>(), rapid.AddComponent<shootButton>() };
        p.pwrUpText = new[] { Make.Text("MissileAmt", missile.transform), Make.Text("LaserAmt", laser.transform), Make.Text("RapidFireAmt", rapid.transform) };

        var change = Make.Button("Switch", c, p.SwitchDoubleTimer, "Switch").gameObject;
        change.tag = "SwitchPlayer";
        change.AddComponent<EventTrigger>();

        var pausePanel = Make.Obj("PausePanel", c);
        // Pause sets Time.timeScale to 0 and Resume sets it back to 1, so these two handlers must
        // stay paired.
        var pause = Make.Button("Pause", c, () => { Time.timeScale = 0; pausePanel.SetActive(true); }, "II");
        pause.gameObject.AddComponent<PauseButton>();
        Make.Button("Resume", pausePanel.transform, () => { pausePanel.SetActive(false); Time.timeScale = 1; }, "Resume");
        Make.Button("Quit", pausePanel.transform, () => ui.SceneChange("MainMenu"), "Menu");
        pausePanel.SetActive(false);

        var offer = Make.Obj("PowerUpAD", c).AddComponent<PowerUpAD>();
        var o = offer.transform;
        offer.pauseButton = pause;
        offer.subHead = Make.Text("SubHead", o, "Buy a 3x PowerUp for 250C or watch an ad");
        offer.status = Make.Text("Status", o);
        offer.bar = Make.Image("Bar", o);
        string[] labels = { "Missiles", "Lasers", "Rapid fire" };
        for (int i = 0; i < 3; i++)
        {
            // Copying i into power gives each lambda its own 0, 1 or 2; otherwise the lambdas
            // would share the loop variable and all see its final value, 3.
            int power = i;
            Make.Button("PowerUp" + i, o, () => offer.SelectPowerUp(power), labels[i]);
        }
        Make.Button("Pay", o, offer.Pay, "250C");
        offer.watchAD = Make.Button("WatchAD", o, offer.WatchAD, "Watch ad");
        Make.Button("Close", o, offer.Close, "X");
        return powerButtons;
    }

    // the game-over panel, shown by PlayerController
    static GameObject Ads(Transform c, UIController ui)
    {
        var go = Make.Obj("Ads", c);
        var score = go.AddComponent<ScoreDisplay>();
        score.endScene = false;
        score.title = Make.Text("Title", go.transform);
        score.title2 = Make.Text("Title2", go.transform);
        score.scoreText = Make.Text("FinalScore", go.transform);
        score.multiplierText = Make.Text("Multiplier", go.transform);
        score.CoinText = Make.Text("CoinsEarned", go.transform);
        Make.Button("Menu", go.transform, () => ui.SceneChange("MainMenu"), "Menu");
        go.SetActive(false);
        return go;
    }
}
