/*
 * Drives a four-stage boss fight from its health. Start slides the boss in from the right and
 * makes it invincible. When the slide ends, MoveStop sets attackPhase to 1, and that unlocks
 * AttackingEvents. Each frame, DestructionEvents holds health at 120, 80 and 40 as it crosses
 * those marks and starts a spin. Turn makes the boss vulnerable again and advances phase once the
 * spin ends. AttackingEvents uses the separate attackPhase counter to swap attack patterns by
 * health band, and it keeps the running coroutine in aCoroutine and bCoroutine so the next band
 * can stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MegaBoss2 : MonoBehaviour
{
    public float speed;
    private int attackPhase;
    private int phase = 1;
    private float duration;
    private Rigidbody2D rb2d;
    private Animator animator;
    private Health health;
    public GameObject laserTrap;
    private float eventTimer;
    private Quaternion rot;
    private float zRot;
    private float rotateTimer;
    private bool rotate;
    private AudioSource audioSource;
    private mgBoss2Launcher launcher;
    private Turret[] turrets;
    private mBossLevel2 level;
    Coroutine bCoroutine, aCoroutine;
    // Start is called before the first frame update
    void Start()
    {
        level = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<mBossLevel2>();
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = GameObject.FindGameObjectWithTag("AudioSpeaker").GetComponent<AudioSource>().volume;
        // The inspector value works as a divisor of the screen width: a width of 1920 and a value
        // of 240 give a leftward velocity of 8.
        speed = Screen.width / speed;
        rb2d = GetComponent<Rigidbody2D>();
        launcher = GetComponentInChildren<mgBoss2Launcher>();
        // Move runs at 0, 1, 2 and 3 seconds, so the boss moves for about three seconds before
        // MoveStop.
        InvokeRepeating("Move", 0f, 1f);
        turrets = GetComponentsInChildren<Turret>();
        health = GetComponent<Health>();
        // Cleared when the first attack band starts, so the boss can't be hurt during its entry.
        health.invincible = true;

    }

    // Update is called once per frame
    void Update()
    {
        health = GetComponent<Health>();
        Turn();
        DestructionEvents();
        AttackingEvents();
    }

    void AttackingEvents()
    {
        // attackPhase stays 0 until MoveStop, so no band fires during the entry slide. Each band
        // increments attackPhase, so it runs only once.
        if (health.health > 120 && attackPhase == 1)
        {
            InvokeRepeating("RandomShoot", 0f, 0.5f);
            attackPhase += 1;
            health.invincible = false;
        }
        if (health.health > 80 && health.health <= 120 && attackPhase == 2)
        {
            attackPhase += 1;
            CancelInvoke("RandomShoot");

            aCoroutine = StartCoroutine(CatcherCombo(0));
        }
        if (health.health > 40 && health.health <= 80 && attackPhase == 3)
        {
            attackPhase += 1;
            StopCoroutine(aCoroutine);
            laserTrapEvent(true);
        }
        if (health.health > 0 && health.health <= 40 && attackPhase == 4)
        {
            attackPhase += 1;
            laserTrapEvent(false);
            StartCoroutine(AttackPhase4());
        }

    }

    void DestructionEvents()
    {
        // phase only advances when Turn finishes the spin. Until then this branch reruns every
        // frame, holding health at the threshold and keeping the boss invincible.
        if (health.health <= 120 && phase == 1)
        {
            animator.SetInteger("Health", 3);
            rotate = true;
            health.invincible = true;
            AudioControl();
            health.health = 120;
        }
        else if (health.health <= 80 && phase == 2)
        {
            animator.SetInteger("Health", 2);
            rotate = true;
            health.invincible = true;
            AudioControl();
            health.health = 80;
        }
        else if (health.health <= 40 && phase == 3)
        {
            animator.SetInteger("Health", 1);
            rotate = true;
            health.invincible = true;
            AudioControl();
            health.health = 40;
        }
        else if (health.health <= 0 && phase == 4)
        {
            animator.SetInteger("Health", 0);
            Destroy(gameObject, 1.2f);
            enabled = false;
            GameObject LaserTrap = GameObject.FindGameObjectWithTag("laserGen");
            if (LaserTrap != null)
            {
                LaserTrap.GetComponent<LaserTrap>().Death();
            }
            StopAllCoroutines();
            launcher.Death();
            level.ChangeLevel();
            // Reports full progress. The callback ignores the result.
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_FINAL_BOSS_ACHIEVEMENT_ID", 100, (bool success) => { });
            }
        }
        else if (health.health <= 0)
        {
            // Health at or below zero outside phase 4 ends the level without the destroy and trap
            // cleanup above.
            launcher.Death();
            level.ChangeLevel();
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("YOUR_FINAL_BOSS_ACHIEVEMENT_ID", 100, (bool success) => { });
            }
        }

    }

    void AudioControl()
    {
        // Guarded so the repeated per-frame calls during a spin don't restart the clip.
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }

    void Move()
    {
        duration++;
        if (duration < 4)
        {
            rb2d.velocity = new Vector2(-speed, 0);
        }
        else
        { MoveStop();
        }
    }

    void MoveStop()
    {
        CancelInvoke("Move");
        rb2d.velocity = new Vector2(0, 0);
        duration = 0;
        attackPhase = 1;
    }

    void RandomShoot()
    {
        // The integer Range excludes its upper bound, so it picks index 0–4. This needs at least
        // five Turret children.
        int index = Random.Range(0, 5);
        turrets[index].Fire();
    }
    void Missile()
    {
        turrets[0].Fire();
    }

    void Catcher()
    {
        launcher.Launch();
    }

    void Turn()
    {
        if (rotate)
        {
            rot.z = zRot;
            rotateTimer += Time.deltaTime;
            // rotateTimer is never reset, so the angle accumulates at 45 degrees per second. Each
            // spin stops at 2, 4 or 6 seconds in total, which is 90 degrees further each time.
            zRot = 45 * rotateTimer;
            transform.eulerAngles = new Vector3(0, 0, zRot);
            if (rotateTimer >= 2 * phase)
            {
                rotate = false;
                phase++;
                health.invincible = false;
            }
        }
    }

    IEnumerator CatcherCombo(int missileDelay)
    {
        while (true)
        {
            // Integer Range, so the wait is 4 or 5 seconds. With missileDelay 2, the missile wait
            // is 5 or 6 seconds.
            yield return new WaitForSeconds(Random.Range(4, 6));
            Catcher();
            yield return new WaitForSeconds(Random.Range(3 + missileDelay, 5 + missileDelay));
            Missile();
        }
    }


    void laserTrapLaunch()
    {
        // The trap is spawned under the boss's parent, so it doesn't turn with the boss.
        Instantiate(laserTrap, transform.parent);
    }

    void laserTrapEvent(bool enable)
    {
        if (enable == true)
        {
            aCoroutine = StartCoroutine(LaserTrap());
            bCoroutine = StartCoroutine(LaserTrapMissiles());

        }
        else
        {
            StopCoroutine(aCoroutine);
            StopCoroutine(bCoroutine);
            StopCoroutine(LaserTrapMissiles());
            GameObject LaserTrap = GameObject.FindGameObjectWithTag("laserGen");
            if (LaserTrap != null)
            {
                LaserTrap.GetComponent<LaserTrap>().Death();
            }
        }
    }
    IEnumerator AttackPhase4()
    {
        laserTrapLaunch();
        aCoroutine = StartCoroutine(CatcherCombo(2));
        yield return new WaitForSeconds(17);
        StopCoroutine(aCoroutine);
        while (true)
        {
            // Cancelling first stops repeated calls from stacking extra RandomShoot loops every 17
            // seconds.
            CancelInvoke("RandomShoot");
            InvokeRepeating("RandomShoot", 0f, 0.5f);
            laserTrapLaunch();

            yield return new WaitForSeconds(17f);
        }

    }

    IEnumerator LaserTrap()
    {
        laserTrapLaunch();
        while (true)
        {
            // The first trap spawns at once, then a new one every 19 seconds until the final band
            // stops the coroutine.
            yield return new WaitForSeconds(19f);
            laserTrapLaunch();
        }
    }

    IEnumerator LaserTrapMissiles()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(4, 6));
            Missile();
        }

    }
}
