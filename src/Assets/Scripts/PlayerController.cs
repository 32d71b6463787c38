/*
 * Drives the player ship in a 2D Unity game: movement from four direction flags, damage and death,
 * power-up ammo, and three switchable ship slots, each with its own side attack and charged super
 * power. Start reads the saved ship choices and settings, then SetUpShip applies the current
 * mode's collider, size and sprite and builds the names of that mode's side and super methods.
 * Shoot, Update and TrySuperPower later call those methods by name through Invoke. A super meter
 * per slot counts up to 30 once a second. Shields, rapid fire, flashing and double-tap switching
 * are timed with Invoke and CancelInvoke, so every method name given as a string must match a real
 * method.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

    Rigidbody2D rb;
    /// <summary>
    /// Placeholder slot choices; Start replaces both with the saved ship choices.
    /// </summary>
    int secondaryMode = (int)Mode.homming;
    int tritaryMode = (int)Mode.squiggle;

    ScoreHolder scoreholder;
    AudioSource audioSource;
    Transform canvas;
    UIController uiControl;

    //Mecenic Status
    public int mode;
    public GameObject Ads;

    public Animator playerAnimator;

    [HideInInspector]
    public Health health;

    /// <summary>
    /// Extra ships held in reserve; a fatal enemy contact spends one through Revive instead of
    /// ending the run.
    /// </summary>
    int ships = 0;
    public bool rapidFiring;
    public bool infinityAmmo;
    bool dead = false;
    public GameObject playerHeatSeeker;
    float vol;

    //powerups
    public Sprite [] superPowerMeter;
    /// <summary>
    /// One meter value per ship slot, indexed by switchMode; it counts 0 to 30, and a super resets
    /// it to -1 so the next tick brings it back to 0. superPowerMeter is indexed by these values,
    /// so it needs at least 31 sprites.
    /// </summary>
    int [] superTimer = new int[3];
    public Image meterImg;

    public Player2Laser smallLaser;
    public Animator player2Anim;
    public Animator player2SAnim;

    public PolygonCollider2D[] colliders;

    int primaryMode;
    int switchMode = 0;
    public Animator switchHider;

    public int curHealth;
    public Sprite[] healthSpirte;
    public Image healthUI;
    public AudioSource bulletHit;
    public AudioClip[] audioClips;
    public Text[] pwrUpText;

    Turret turret;

    public int[] pwrUpAmt;
    public GameObject[] shootProjectile;

    public Text extraHealth;

    //switch ship behaviour
    public Sprite[] Ships;
    Vector2[] shipSizes;
    Image shipImg;

    public float speedX;
    public float speedY;

    bool up;
    bool down;
    bool right;
    bool left;

    int double_switch = 0;

    public GameObject playerExploder;
    public GameObject exploderFormation;
    public GameObject reflectors;
    public GameObject shield;
    string sideLaunch;
    string superLaunch;
    bool launchSide = false;
    /// <summary>
    /// Shots left before the next automatic side attack in Shoot; it starts at 20 and is later
    /// reset to a random 10 to 15.
    /// </summary>
    int sideLaunchInt = 20;

    public Sprite frostBullet;

    float sDuration;

    /// <summary>
    /// Counts how often the ship image has been shown again during the damage flash; FE stops after
    /// totalFlashes.
    /// </summary>
    int flashCount = 0;
    int totalFlashes = 6;
    public GameObject megaReflector;

    // Use this for initialization
    void Start ()
    {
        // Spawn point scales with the screen: on 1920x1080 it is (120, 654.5). Revive uses the
        // same formula.
        transform.position = new Vector3(Screen.width / 16, Screen.height / 1.65f, 0);
        rb = GetComponent<Rigidbody2D>();
        health = GetComponent<Health>();
        scoreholder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();
        curHealth = health.health;
        vol = GameObject.FindGameObjectWithTag("AudioSpeaker").GetComponent<AudioSource>().volume;
        turret = GetComponentInChildren<Turret>();
        audioSource = GetComponent<AudioSource>();
        healthUI.sprite = healthSpirte[health.health];
        audioSource.volume = vol;
        bulletHit.volume = vol;
        canvas = GameObject.FindGameObjectWithTag("GameController").transform;
        uiControl = canvas.GetComponent<UIController>();
        // The inspector values act as divisors and are turned into speeds here, e.g. width 1920
        // with speedX 4 gives 480.
        speedX = Screen.width / speedX;
        speedY = Screen.height / speedY;
        extraHealth.text = "x0";
        // The meter of the current slot ticks every second from the start.
        InvokeRepeating("IncremeantSuperTimer", 0, 1.0f);
        shipImg = GetComponent<Image>();
        // Infinite ammo turns on only when the stored DevStatus equals a fixed value, read from
        // CloudSave when it is active and from PlayerPrefs otherwise.
        infinityAmmo = CloudSave.IsCloudActive ? CloudSave.DevStatus == 63214 : PlayerPrefs.GetInt("DevStatus") == 63214;
        if (infinityAmmo)
        {
            pwrUpText[2].text = "-";
            pwrUpText[1].text = "-";
            pwrUpText[0].text = "-";
        }
        else
        {
            pwrUpText[2].text = "0";
            pwrUpText[1].text = "0";
            pwrUpText[0].text = "0";
        }

        // One size per Mode value; SetUpShip indexes this array, colliders and Ships by mode, so
        // all three need six entries in enum order.
        shipSizes = new Vector2[6];
        shipSizes[0] = new Vector2(120, 90);
        shipSizes[1] = new Vector2(100, 90);
        shipSizes[2] = new Vector2(100, 90);
        shipSizes[3] = new Vector2(100, 92);
        shipSizes[4] = new Vector2(100, 90);
        shipSizes[5] = new Vector2(92, 110);

        mode = primaryMode = PlayerPrefs.GetInt("PrimaryShip", (int)Mode.base_mode);
        secondaryMode = PlayerPrefs.GetInt("SecondaryShip", (int)Mode.homming);
        tritaryMode = PlayerPrefs.GetInt("ThirdShip", (int)Mode.squiggle);
        SetUpShip();

        //enable shield
        if(mode == (int)Mode.base_mode)
            ActivateShield();
    }

    // Update is called once per frame
    void Update()
    {
        // healthSpirte is only indexed for health 0 to 3, so it needs four sprites.
        if (health.health < 4 && health.health >= 0)
            healthUI.sprite = healthSpirte[health.health];

        // A drop is found by comparing with curHealth, the last known value. A drop to 0 is left
        // to the death branch below.
        if (health.health < curHealth && health.health != 0)
        {
            if(mode == (int)Mode.base_mode)
                ActivateShield();
            else
            {
                // Ships other than base_mode answer a hit with their side attack and then get 2.5
                // seconds of invincibility.
                Invoke(sideLaunch, 0.01f);
                ActivateInviShield();
            }
            curHealth = health.health;
            audioSource.clip = audioClips[0];
            audioSource.Play();
            Vibration.Vibrate(75);
            FD(); 
        }
        // The dead flag makes this run only once per death. Setting timeScale to 0 pauses the game
        // behind the ads panel.
        if (health.health <= 0 && !dead)
        {
            PlayerPrefs.SetInt("playerScore", scoreholder.score);
            Time.timeScale = 0;

            audioSource.clip = audioClips[1];
            audioSource.Play();
            dead = true;
            Ads.SetActive(true);

            health.health = 0;
        }
    }
    void FixedUpdate()
    {
        // Only one direction applies per step, in the order up, down, right, left, so diagonal
        // movement never happens.
        if (up)
            rb.velocity = new Vector2(0, speedY);
        else if (down)
            rb.velocity = new Vector2(0, -speedY);
        else if (right)
            rb.velocity = new Vector2(speedX, 0);
        else if (left)
            rb.velocity = new Vector2(-speedX, 0);
        else
            Stop();
    }

    public void Up(bool status) { up = status; }
    public void Down(bool status) { down = status; }
    public void Left(bool status) { left = status; }
    public void Right(bool status) { right = status; }

    public void ActivateShield()
    {
        // Cancelling first restarts the full 5 seconds on each call, so an earlier pending disable
        // cannot cut the new shield short.
        CancelInvoke("DisableShield");
        shield.SetActive(true);
        health.invincible = true;
        Invoke("DisableShield", 5.0f);
    }
    void DisableShield()
    {
        shield.SetActive(false);
        health.invincible = false;
    }
    public void Stop() { rb.velocity = new Vector2(0, 0); }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Enemy contact only costs a ship when the player is not invincible or the enemy's user is
        // 7. Otherwise an invincible player destroys live enemies whose user is 1, 3 or 6 by
        // zeroing their health. This path never lowers the player's health: Revive resets it to 3,
        // or the game pauses.
        if (other.gameObject.CompareTag("Enemy"))
        {
            Health otherHealth = other.gameObject.GetComponent<Health>();
            if (!health.invincible || otherHealth.user == 7) //normal collision
            {
                if (otherHealth.health > 0 && otherHealth.user != 3)
                {
                    audioSource.clip = audioClips[1];
                    audioSource.Play();

                    Vibration.Vibrate(100);

                    if (ships > 0) //has extra ships
                    {
                        Revive();
                        switchHider.SetTrigger("Switch");
                        ships--;
                        extraHealth.text = "x" + ships;
                    }
                    else
                    {
                        Time.timeScale = 0;
                        PlayerPrefs.SetInt("playerScore", scoreholder.score);
                        Ads.SetActive(true);
                    }
                }
            }
            else if(otherHealth.health > 0 && (otherHealth.user == 1 || otherHealth.user == 3 || otherHealth.user == 6))
            {
                otherHealth.health = 0;
            }
        }
        if (other.CompareTag("PowerUp"))
        {
            audioSource.clip = audioClips[2];
            audioSource.Play();
        }
    }

    public void GetHealth()
    {
        // At 3 or more health a pickup becomes an extra ship. Otherwise health rises by one, and
        // curHealth follows it so that a later drop, such as 3 back to 2, is still detected in
        // Update.
        if(health.health > 2)
        {
            ships++;
            extraHealth.text = "x" + ships.ToString();
        }
        else
        {
            health.health++;
            curHealth = health.health;
        }
    }

    public void Missle()
    {
        if (pwrUpAmt[0] > 0 || infinityAmmo)
        {
            audioSource.clip = audioClips[3];
            audioSource.Play();
            // Swaps in the missile prefab for one shot and then restores shootProjectile[0] as the
            // normal bullet.
            turret.bullet = shootProjectile[1];
            turret.Fire();
            turret.bullet = shootProjectile[0];

            if(!infinityAmmo)
            { 
                pwrUpAmt[0]--;
                pwrUpText[0].text = pwrUpAmt[0].ToString();
            }
        }
    }

    public void Laser()
    {
        if (pwrUpAmt[1] > 0 || infinityAmmo)
        {
            audioSource.clip = audioClips[4];
            audioSource.Play();
            // The laser spawns at x = 0 at the player's spawn height, under the canvas, not at the
            // ship.
            Instantiate(shootProjectile[2], new Vector3(0, Screen.height / 1.648f, 0), transform.rotation, canvas);

            if(!infinityAmmo)
            { 
                pwrUpAmt[1]--;
                pwrUpText[1].text = pwrUpAmt[1].ToString();
            }
        }
    }

    void DisableRapidFire()
    {
        CancelInvoke("Shoot");
        turret.speedMultiplier = 1;
        rapidFiring = false;
    }
    public void RapidFire()
    {
        // The rapidFiring guard stops overlapping bursts. Each burst calls Shoot every 0.05
        // seconds, about 120 shots over 6 seconds.
        if ((pwrUpAmt[2] > 0 || infinityAmmo) && !rapidFiring)
        {
            InvokeRepeating("Shoot", 0, 0.05f);
            turret.speedMultiplier = 2;
            rapidFiring = true;
            Invoke("DisableRapidFire", 6);
            if(!infinityAmmo)
            {
                pwrUpAmt[2]--;
                pwrUpText[2].text = pwrUpAmt[2].ToString();
            }
        }
    }

    public bool HasInfinityAmmo()
    {
        return infinityAmmo;
    }

    public void Revive()
    {
        // Each mode reacts to a lost ship in its own way before the common reset below.
        if(mode == (int)Mode.base_mode)
            ActivateShield();
        else if (mode == (int)Mode.homming)
        {
            StartCoroutine(HommingMissles());
        }
        else if(mode == (int)Mode.squiggle)
        {
            audioSource.clip = audioClips[5];
            audioSource.Play();
            player2SAnim.SetTrigger("Launch");
        }

        // When a shield already made the player invincible, the extra 2.5-second invincibility is
        // skipped.
        if(!health.invincible)
            ActivateInviShield();

        health.health = 3;
        transform.position = new Vector3(Screen.width / 16, Screen.height / 1.65f, 0);
        curHealth = health.health;
        dead = false;
        // A tagged SpawnManager object with an mBossLevel3 component must exist; its level
        // restarts only while that component is enabled.
        mBossLevel3 spawn = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<mBossLevel3>();
        FD();
        if (spawn.enabled)
        {
            spawn.StartCoroutine(spawn.RestartLevel());
        }
    }

    public void Shoot()
    {
        uiControl.FireEffect();
        Vibration.Vibrate(15);

        // Only modes 1 to 4 replace shots with side attacks. In Mode3Super's window every shot
        // becomes one; otherwise every tenth to fifteenth shot does, counted down in
        // sideLaunchInt.
        if (mode != (int)Mode.base_mode && mode != (int)Mode.mega)
        {
            if(launchSide)
            {
                Invoke(sideLaunch, 0.01f);
                return;
            }
            sideLaunchInt--;
            if(sideLaunchInt <= 0)
            {
                sideLaunchInt = Random.Range(10, 16);
                Invoke(sideLaunch, 0.01f);
                return;
            }
        }

        turret.Fire();
    }
    public void TrySuperPower()
    {
        // The super fires 0.8 seconds after a call with a full meter; CancelSuperPower in that gap
        // stops it.
        if (superTimer[switchMode] == 30)
            Invoke(superLaunch, 0.8f);
    }
    public void CancelSuperPower()
    {
        CancelInvoke(superLaunch);
    }
    public void ForceModeChange()
    {
        switchHider.SetTrigger("Switch");
        if(mode == (int)Mode.mega)
            reflectors.SetActive(false);
        // The old mode's collider must be turned off before mode changes, or two colliders stay
        // active.
        colliders[mode].enabled = false;
        // Goes to base_mode itself rather than the saved primary ship, and to slot 0.
        mode = (int)Mode.base_mode;
        switchMode = 0;

        CancelInvoke("IncremeantSuperTimer");
        if (superTimer[0] < 30)//Primary
            InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
        meterImg.sprite = superPowerMeter[superTimer[0]];

        SetUpShip();
    }
    public void SwitchShip()
    {
        //Disse lines are basically to disable mode5 mega formation and mode0 shield when switching (if player is in those modes)
        if(mode == (int)Mode.mega)
            reflectors.SetActive(false);
        // The shield object is hidden here, but the pending DisableShield still clears
        // invincibility later.
        if (mode == (int)Mode.base_mode)
            shield.SetActive(false);

        // Ends any frost side-attack window so it does not carry over to the next ship.
        DLS();
        colliders[mode].enabled = false;
        // Slots cycle 0 to 1 to 2 and back to 0, mapped to the secondary, third and primary ship.
        // Each switch restarts the meter timer only when the new slot's meter is below 30.
        if (switchMode == 0)
        {
            mode = secondaryMode;
            CancelInvoke("IncremeantSuperTimer");
            if (superTimer[1] < 30)
                InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
            meterImg.sprite = superPowerMeter[superTimer[1]];
            switchMode = 1;
        }
        else if (switchMode == 1)
        {
            mode = tritaryMode;
            CancelInvoke("IncremeantSuperTimer");
            if (superTimer[2] < 30)
                InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
            meterImg.sprite = superPowerMeter[superTimer[2]];
            switchMode = 2;
        }
        else if (switchMode == 2)
        {
            mode = primaryMode;
            CancelInvoke("IncremeantSuperTimer");
            if (superTimer[0] < 30)
                InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
            meterImg.sprite = superPowerMeter[superTimer[0]];
            switchMode = 0;
        }

        SetUpShip();
    }

    void SetUpShip()
    {
        if(mode == (int)Mode.mega)
            reflectors.SetActive(true);

        colliders[mode].enabled = true;
        GetComponent<RectTransform>().sizeDelta = shipSizes[mode];
        shipImg.sprite = Ships[mode];
        SetPowers();
    }

    public void SwitchDoubleTimer()
    {
        // Two calls within 0.5 seconds switch ships: the first sets the count to 1 and schedules a
        // reset; the second finds 2, cancels that reset and switches. A single call is forgotten
        // after 0.5 seconds.
        double_switch++;
        if(double_switch > 1)
        {
            CancelInvoke("CancelChangeMode");
            double_switch = 0;
            SwitchShip();
            switchHider.SetTrigger("Switch");
        }
        Invoke("CancelChangeMode", 0.5f);
    }
    void CancelChangeMode()
    {
        double_switch = 0;
    }

    void ActivateInviShield()
    {
        health.invincible = true;
        Invoke("DeactivateInviShield", 2.5f);
    }
    void DeactivateInviShield() { health.invincible = false; }

    void SetPowers()
    {
        // Builds names such as "Mode3Side" and "Mode3Super" for Invoke, so renaming those methods
        // would stop them being found.
        sideLaunch = "Mode" + mode + "Side";
        superLaunch = "Mode" + mode + "Super";
    }

    public enum Mode
    {
        base_mode,
        homming,
        squiggle,
        frosty,
        rock,
        mega
    };
    //SIDE BEHAVIOUR METHODS
    void IncremeantSuperTimer()
    {
        // Invoked every second while the meter is not full, and it stops at 30.
        superTimer[switchMode]++;
        meterImg.sprite = superPowerMeter[superTimer[switchMode]];
        if(superTimer[switchMode] == 30)
            CancelInvoke("IncremeantSuperTimer");
    }
    void Mode1Side()
    {
        // Aims at the first object tagged Enemy that Unity returns, and does nothing when there is
        // none.
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
        Transform enemyT = enemy != null ? enemy.GetComponent<Transform>() : null;
        if (enemyT == null)
            return;
        audioSource.clip = audioClips[3];
        audioSource.Play();
        GameObject playerHeatSeeker = Instantiate(this.playerHeatSeeker, Vector3.zero, Quaternion.identity, transform.parent);
        playerHeatSeeker.transform.position = transform.position;
        playerHeatSeeker.GetComponent<PlayerHeatSeeker>().enemyT = enemyT;
    }
    void Mode2Side()
    {
        // No new small laser is launched while the previous one is still out.
        if (!smallLaser.launchedLaser)
        {
            audioSource.clip = audioClips[5];
            audioSource.Play();
            player2SAnim.SetTrigger("Launch");
        }
    }
    void Mode3Side()
    {
        turret.FireSlow(frostBullet);
    }
    void Mode4Side()
    {
        Instantiate(playerExploder, transform.position, Quaternion.identity, transform.parent);
    }
    //////////////////////////////////////////////////SUPER POWERS///////////////////////////
    void Mode0Super()
    {
        ActivateShield();
        InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
        // Set after scheduling the timer: its first tick one second later brings the meter to 0, a
        // valid sprite index. The same pattern is used in every Mode#Super.
        superTimer[switchMode] = -1;
    }
    void Mode1Super()
    {
        StartCoroutine(HommingMissles());
        InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
        superTimer[switchMode] = -1;
    }
    IEnumerator HommingMissles()
    {
        // Takes a snapshot of the enemies once, then launches one seeker every 0.2 seconds.
        // Enemies destroyed in the meantime compare equal to null and are skipped.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0; i < enemies.Length; i++)
        {
            yield return new WaitForSeconds(0.2f);
            if (enemies[i] != null)
            {
                audioSource.clip = audioClips[3];
                audioSource.Play();
                GameObject playerHeatSeeker = Instantiate(this.playerHeatSeeker, Vector3.zero, Quaternion.identity, transform.parent);
                playerHeatSeeker.transform.position = transform.position;
                playerHeatSeeker.GetComponent<PlayerHeatSeeker>().enemyT = enemies[i].transform;
            }
        }
    }
    void Mode2Super()
    {
        audioSource.clip = audioClips[5];
        audioSource.Play();
        player2Anim.SetTrigger("Launch");
        InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
        superTimer[switchMode] = -1;
    }
    void Mode3Super()
    {
        // For 6 seconds, until DLS runs, every Shoot call becomes a frost side shot.
        launchSide = true;
        Invoke("DLS", 6);
        InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
        superTimer[switchMode] = -1;
    }
    void DLS() { launchSide = false; }
    void Mode4Super()
    {
        Instantiate(exploderFormation, transform.position, Quaternion.identity, transform.parent);
        InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
        superTimer[switchMode] = -1;
    }
    void Mode5Super()
    {
        // The mega reflector stays active for 8 seconds.
        megaReflector.SetActive(true);
        Invoke("DisableM5S", 8);
        InvokeRepeating("IncremeantSuperTimer", 1, 1.0f);
        superTimer[switchMode] = -1;
    }
    void DisableM5S() { megaReflector.SetActive(false); }

    void FE()
    {
        // FD hides and FE shows, each 0.25 seconds apart. With totalFlashes at 6, a damage flash
        // lasts six cycles, about 3 seconds, and then the counter resets for the next one.
        shipImg.enabled = true;
        flashCount++;
        if(flashCount < totalFlashes)
            Invoke("FD", 0.25f);
        else
            flashCount = 0;
    }
    void FD()
    {
        shipImg.enabled = false;
        Invoke("FE", 0.25f);
    }
}
