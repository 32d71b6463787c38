/*
 * Runs a boss fight. An endless coroutine schedules movement, invincibility windows, a laser
 * barrage, a disabling laser and minion summons. Each frame, Update fires barrage lasers, advances
 * the absorb sprite sequence, pauses audio while the game is paused and checks for death. Hits are
 * found by comparing health with the last value seen; each hit moves the sprite forward until a
 * timed run reaches sprite 12, which fires the child LaserBeam and starts over. On death the boss
 * clears the fire button's enemyDisable flag, asks the spawner to change level and removes itself
 * after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MegaBoss1 : MonoBehaviour
{
    /// <summary>
    /// Needs at least 13 sprites, because curSprite runs from 0 to 12.
    /// </summary>
    public Sprite[] BossSprites;
    public GameObject laser;
    private Animator animator;
    [HideInInspector]
    public int curSprite;
    private LaserBeam laserBeam;
    private DisableLaser disableLaser;
    private mBossLevel1 spawner;
    private bool laserActive = false;
    private GameObject laserSpawn;
    /// <summary>
    /// laserLaunchTime is the random gap before the next barrage shot, and laserLaunchPos picks
    /// lane 0 or 1.
    /// </summary>
    float laserLaunchTime;
    float laserLaunchTimer;
    float disableLaserLaunchTimer;
    int laserLaunchPos;
    private float time;
    private float speed;
    private AudioSource audioSource;
    private Rigidbody2D rb2d;
    private Image BossImage;
    /// <summary>
    /// Health seen on the last check, so a drop between frames counts as a hit.
    /// </summary>
    private int curHealth;
    private Health health;
    private float sprtChngTimer;
    private shootButton playerFire;
    // Start is called before the first frame update
    void Start()
    {
        // Draws the first interval and lane before any Update runs.
        RandomLaserLaunch();
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = GameObject.FindGameObjectWithTag("AudioSpeaker").GetComponent<AudioSource>().volume;
        BossImage = GetComponent<Image>();
        rb2d = GetComponent<Rigidbody2D>();
        BossImage.sprite = BossSprites[curSprite];
        health = GetComponent<Health>();
        curHealth = health.health;
        laserBeam = GetComponentInChildren<LaserBeam>();
        disableLaser = GetComponentInChildren<DisableLaser>();
        // This is integer division: a 1920-wide screen gives 76 units per second.
        speed = Screen.width / 25;
        animator = GetComponent<Animator>();
        spawner = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<mBossLevel1>();
        playerFire = GameObject.FindGameObjectWithTag("ShootButton").GetComponent<shootButton>();

        StartCoroutine(Events());

    }

    // Update is called once per frame
    void Update()
    {
        LaserLaunch();
        Absorb_N_Return();
        AudioControl();
        // Death runs last, so the other steps still run on the frame when health reaches zero.
        Death();
    }

    private void Death()
    {
        if (health.health <= 0)
        {
            animator.enabled = true;
            // Disabling the component stops Update, so ChangeLevel is requested only once.
            enabled = false;
            playerFire.enemyDisable = false;
            Destroy(gameObject, 1.5f);
            spawner.ChangeLevel();
        }

    }

    /// <summary>
    /// One pass of the loop waits 61 seconds in total. Invincibility turns on as the boss pulls
    /// back and off as it comes forward again, and the barrage runs only during the first retreat
    /// of each pass.
    /// </summary>
    IEnumerator Events()
    {
        MoveForward();
        health.invincible = true;
        while (true)
        {
            yield return new WaitForSeconds(5.2f);
            Stop();
            health.invincible = false;
            yield return new WaitForSeconds(8f);
            MoveBackward();
            yield return new WaitForSeconds(2f);
            laserActive = true;
            health.invincible = true;
            yield return new WaitForSeconds(3.2f);
            Stop();
            yield return new WaitForSeconds(6f);
            MoveForward();
            yield return new WaitForSeconds(2f);
            laserActive = false;
            health.invincible = false;
            yield return new WaitForSeconds(3.2f);
            Stop();
            yield return new WaitForSeconds(10f);
            // The disabling laser fires 1.3 seconds later: DisableLaserLaunch runs after 0.8
            // seconds, then InvokeDisableLaser after a further 0.5.
            Invoke("DisableLaserLaunch", 0.8f);
            yield return new WaitForSeconds(1f);
            MoveBackward();
            yield return new WaitForSeconds(2f);
            spawner.BossSummon();
            health.invincible = true;
            yield return new WaitForSeconds(3.2f);
            Stop();
            yield return new WaitForSeconds(8f);
            MoveForward();
            health.invincible = false;
            yield return new WaitForSeconds(5.2f);
            Stop();
            yield return new WaitForSeconds(2f);
            // Clears the fire block that InvokeDisableLaser set about 20 seconds earlier.
            playerFire.enemyDisable = false;
        }

    }

    void AudioControl()
    {
        // Checked every frame, so the boss sound stops while the time scale is zero and resumes
        // when it is not.
        if (Time.timeScale == 0)
        {
            audioSource.Pause();
        }
        else
        {
            audioSource.UnPause();
        }
    }
    void DisableLaserLaunch()
    {
        audioSource.Play();
        Invoke("InvokeDisableLaser", 0.5f);
    }

    void InvokeDisableLaser()
    {
        disableLaser.LaserShoot();
        // Fire is blocked only while the Health component is still enabled.
        if (GetComponent<Health>().enabled)
        {
            playerFire.enemyDisable = true;
        }
    }
    void Absorb_N_Return()
    {
        // Sprite 12 ends the sequence: the beam fires and the boss returns to the first sprite.
        if (curSprite == 12)
        {
            laserBeam.StartShooting();
            // Hits taken while sprites 8 to 12 play leave curHealth out of date, so on the next
            // frame they count together as one hit.
            curSprite = 0;
            BossImage.sprite = BossSprites[curSprite];
        }

        else if (curHealth != health.health && curSprite < 8)
        {
            curHealth = health.health;
            curSprite++;
            BossImage.sprite = BossSprites[curSprite];
        }
        else if (curSprite > 7 && curSprite < 12)
        {
            sprtChngTimer += Time.deltaTime;
            if (sprtChngTimer >= 0.2f)
            {
                if (!audioSource.isPlaying)
                {
                    audioSource.Play();
                }
                sprtChngTimer = 0f;
                curSprite++;
                BossImage.sprite = BossSprites[curSprite];
            }

        }

    }

    void LaserLaunch()
    {
        if (laserActive == true)
        {
            laserLaunchTimer += Time.deltaTime;
            // Each time the timer passes the random interval, one laser spawns at the right edge
            // and a new interval and lane are drawn.
            if (laserLaunchTimer >= laserLaunchTime)
            {
                laserLaunchTimer = 0f;

                if (laserLaunchPos == 0)
                {
                    // The laser is spawned under the boss's parent, then moved to its lane at the
                    // right edge.
                    laserSpawn = Instantiate(laser, Vector3.zero, laser.transform.rotation, transform.parent);
                    laserSpawn.GetComponent<LaserEnemy>().speed = 8f;
                    // Lane 0 sits at Screen.height / 2.08, about 519 on a screen 1080 high; lane 1
                    // at / 1.34 is about 806.
                    laserSpawn.transform.position = new Vector3(Screen.width, Screen.height / 2.08f, 0);
                    RandomLaserLaunch();
                }
                else
                {

                    laserSpawn = Instantiate(laser, Vector3.zero, laser.transform.rotation, transform.parent);
                    laserSpawn.GetComponent<LaserEnemy>().speed = 8f;
                    laserSpawn.transform.position = new Vector3(Screen.width, Screen.height / 1.34f, 0);
                    RandomLaserLaunch();
                }

            }
        }
    }

    /// <summary>
    /// Entry and Exit share time: Entry moves left until time reaches 4.6 and holds it there, then
    /// Exit moves right until 9.2 and resets it to 0.
    /// </summary>
    void Entry()
    {
        time += Time.deltaTime;
        if (time < 4.6f)
        {
            rb2d.velocity = new Vector2(-speed, 0);
        }
        else
        {
            rb2d.velocity = new Vector2(0, 0);
            time = 4.6f;
        }
    }

    void Exit()
    {
        time += Time.deltaTime;
        if (time >= 4.6 && time < 9.2f)
        {
            rb2d.velocity = new Vector2(speed, 0);
        }
        else
        {
            rb2d.velocity = new Vector2(0, 0);
            time = 0f;
        }
    }

    void MoveForward()
    {
        rb2d.velocity = new Vector2(-speed, 0);
    }

    void MoveBackward()
    {

        rb2d.velocity = new Vector2(speed, 0);
    }

    void Stop()
    {
        rb2d.velocity = new Vector2(0, 0);
    }

    void RandomLaserLaunch()
    {
        // The next shot comes 0.8 to 1 second later; the integer Range(0, 2) excludes 2, so the
        // lane is 0 or 1.
        laserLaunchTime = Random.Range(0.8f, 1f);
        laserLaunchPos = Random.Range(0, 2);
    }


}
