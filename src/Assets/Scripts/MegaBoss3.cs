/*
 * Runs a boss that mirrors the player: its turret fires whenever the player's fire or missile
 * button is clicked, it tracks the player's height, copies rapid fire and shares the player's
 * invincibility. Update handles movement, shield and death each frame; the death branch hands off
 * to the level's BossDeath coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

public class MegaBoss3 : MonoBehaviour
{
    #region Declarations
    private float playerPosY;
    private Button playerFire;
    private Button playerMissile;
    private Turret turret;
    private Health health;
    private float time;
    private bool shield;
    private bool pShield;
    private Animator animator;
    public mBossLevel3 level;
    /// <summary>
    /// Seconds spent in the invincible branch of Update; while below 4 the boss stays invincible
    /// whatever the player does.
    /// </summary>
    private float startingShield;
    public GameObject endPortal;
    public Transform player;
    public GameObject deathEffect;
    /// <summary>
    /// Guards against starting a second burst while the player's rapid-fire flag stays true.
    /// </summary>
    private bool rapidFiring;
    #endregion
    #region Methods
    void Start()
    {
        playerFire = GameObject.FindGameObjectWithTag("ShootButton").GetComponent<Button>();
        playerMissile = GameObject.FindGameObjectWithTag("MissileButton").GetComponent<Button>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        player.GetComponent<PlayerController>().ForceModeChange();
        if (GameObject.FindGameObjectWithTag("SwitchPlayer").GetComponent<Button>())
        {
            GameObject switcher = GameObject.FindGameObjectWithTag("SwitchPlayer");
            // Both the button and its EventTrigger are turned off so switching cannot happen
            // during the fight.
            switcher.GetComponent<Button>().interactable = false;
            switcher.GetComponent<EventTrigger>().enabled = false;
        }
        turret = GetComponentInChildren<Turret>();
        playerFire.onClick.AddListener(Shoot);
        playerMissile.onClick.AddListener(mShoot);
        animator = GetComponent<Animator>();
    }
    void Update()
    {
        health = GetComponent<Health>();
        // Steps by timeScale each frame rather than by deltaTime, so movement stops when timeScale
        // is 0.
        transform.Translate(-1 * Time.timeScale, 0, 0);
        transform.position = new Vector3(transform.position.x, player.position.y);
        pShield = player.GetComponent<Health>().invincible;
        bool player2Fire = player.GetComponent<PlayerController>().rapidFiring;
        if (player2Fire && !rapidFiring)
        {
            rapidFiring = true;
            // Fires every 0.05 s until DisableRapidFire runs at 6.1 s, roughly 120 extra shots.
            InvokeRepeating("Shoot", 0, 0.05f);
            Invoke("DisableRapidFire", 6.1f);
            turret.speedMultiplier = 2;
        }
        // && binds tighter than ||, so after the first 4 s the boss is shielded only while the
        // player is invincible and the boss still has health.
        if (pShield && health.health > 0 || startingShield < 4f)
        {
            startingShield += Time.deltaTime;
            animator.SetInteger("Health", 2);
            health.invincible = true;
        }
        else 
        {
            animator.SetInteger("Health", 1);
            health.invincible = false;
        }
        if (health.health <= 0)
        {
            // Disabling this script stops Update, so the rewards and effects below run once before
            // the 0.4 s destroy.
            GetComponent<MegaBoss3>().enabled = false;
            animator.SetInteger("Health", 0);
            Destroy(gameObject, 0.4f);
            level.StartCoroutine(level.BossDeath());
            Social.ReportProgress("ACHIEVEMENT_ID_WE_GOT_ONE", 100.0, (bool success) =>
            {
                //empty
            });
            GameObject death = Instantiate(deathEffect, transform.position, Quaternion.identity, transform.parent);
            death.transform.position = transform.position;
            CloudSave.AddCoins(1000);
        }
    }
    void DisableRapidFire()
    {
        rapidFiring = false;
        CancelInvoke("Shoot");
        turret.speedMultiplier = 1;
    }
    void Shoot()
    {
        turret.ignoreBullets = true;
        turret.missleHunter = false;
        turret.Fire();
    }
    void mShoot()
    {
        turret.ignoreBullets = false;
        turret.missleHunter = true;
        turret.Fire();
    }
    #endregion
}
