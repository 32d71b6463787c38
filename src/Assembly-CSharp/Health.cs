/*
 * Tracks hit points for enemies, bosses and other targets whose health field Bullet lowers, and
 * turns a drop to zero into score, sounds, a death animation and delayed destruction. Start caches
 * the score display and sound sources by tag and records the starting health as the maximum. For
 * user codes 1 and 2 it also derives the kill score. Each frame, Update fades the sprite back in
 * after a hit through FlashOnHit. Once health is at or below zero, Update runs the branch for the
 * object's user code, and most branches disable the component so the death runs once. Death and
 * mbDeath can be called from other scripts, and OnTriggerEnter2D removes targets that reach an End
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

//contains funtions of what happens when an enemy object gets hit
public class Health : MonoBehaviour
{
    /// <summary>
    /// Bullet lowers this directly, and Update treats zero or below as death.
    /// </summary>
    public int health;
    /// <summary>
    /// Selects the death branch in Update and the End handling in OnTriggerEnter2D; the codes
    /// handled here are 1, 2, 4, 6, 7, 8, 9 and 10.
    /// </summary>
    public int user;
    /// <summary>
    /// When set, Bullet skips subtracting its damage.
    /// </summary>
    public bool invincible;
    public bool isDead;
    public ScoreHolder scoreBox;
    private AudioSource vicEffect;
    private AudioSource exploEffect;
    private float vol;
    /// <summary>
    /// Last health value FlashOnHit reacted to, so each drop flashes only once.
    /// </summary>
    private int oldHealth;
    private int maxHealth;
    public Animator animator;
    private Image sprite;
    /// <summary>
    /// When set, no Image is cached and Update does not run FlashOnHit.
    /// </summary>
    public bool shield;
    private int score;


    private void Start()
    {
        scoreBox = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();
        vicEffect = GameObject.FindGameObjectWithTag("VicSound").GetComponent<AudioSource>();
        // Both effects copy the speaker's volume once at start, so later changes to that speaker
        // are not picked up here.
        vol = GameObject.FindGameObjectWithTag("AudioSpeaker").GetComponent<AudioSource>().volume;
        exploEffect = GameObject.FindGameObjectWithTag("ExploSound").GetComponent<AudioSource>();
        vicEffect.volume = vol;
        exploEffect.volume = vol;
        // The inspector health is taken as the maximum, so FlashOnHit's fraction is relative to
        // it.
        maxHealth = health;
        oldHealth = health;
        if (!shield)
            sprite = GetComponent<Image>();
        if (user == 1 || user == 2)
            SetScore();
    }

    private void SetScore()
    {
        // The integer division happens before the float conversion. For example, health 11 gives
        // 5, which falls in the under-10 band and scores 5; health 30 gives 15 and scores 15;
        // health 9 gives 4 and scores 1.
        float halfHealth = health / 2;
        if (halfHealth < 5)
            score = 1;
        else if (halfHealth < 10)
            score = 5;
        else if (halfHealth < 15)
            score = 10;
        else if (halfHealth < 20)
            score = 15;
        else if (halfHealth < 25)
            score = 20;
        else if (halfHealth < 30)
            score = 25;
        else if (halfHealth < 35)
            score = 30;
        else
            score = 35;
    }

    void Update()
    {
        if (!shield)
            FlashOnHit();
        //when health reaches 0
        if (health <= 0)
        {
            //turn opacity to 100%
            var color = sprite.color;
            // Restores full opacity, because a hit may have left the sprite partly transparent.
            color.a = 1;
            sprite.color = color;

            //if user is enemy robot
            if (user == 1)
            {
                // Adds the kill score and shows it as a popup at the enemy's position; the third
                // argument differs from case to case.
                scoreBox.score += score;
                scoreBox.PopBox(score, transform.position, 1);

                //increment death count
                scoreBox.deathCounter++;
                exploEffect.Play();
                //disable movement
                if (GetComponent<Movement>() != null)
                {
                    GetComponent<Image>().rectTransform.sizeDelta = new Vector2(110, 110);
                    // Which movement script the enemy has decides the branch; each branch enlarges
                    // the image and sets the animator's Health parameter from Random.Range(0, -4).
                    animator.SetInteger("Health", Random.Range(0, -4));
                    if (GetComponent<Movement>().enabled)
                        GetComponent<Movement>().DisableMovement();
                }
                else if (GetComponent<Move2>() != null)
                {
                    GetComponent<Image>().rectTransform.sizeDelta = new Vector2(110, 110);
                    GetComponent<Move2>().DisableMovement();
                    animator.SetInteger("Health", Random.Range(0, -4));
                }
                else if (GetComponent<Move3>() != null)
                {
                    GetComponent<Image>().rectTransform.sizeDelta = new Vector2(110, 110);
                    GetComponent<Move3>().DisableMovement();
                    animator.SetInteger("Health", Random.Range(0, -4));
                }
                else if (GetComponent<Boss1>() != null)
                {
                    animator.SetInteger("Health", Random.Range(0, -4));
                }

                //destroy enemy
                Destroy(gameObject, 0.3f);
                // Disabling stops Update from running again, so score and death count are added
                // only once during the 0.3 s before destruction.
                enabled = false;
            }

            //if user is boss
            else if (user == 2)
            {
                scoreBox.score += score;

                scoreBox.PopBox(score, transform.position, 1.5f);
                //increment death count
                scoreBox.deathCounter++;
                vicEffect.Play();

                GetComponent<Image>().rectTransform.sizeDelta = new Vector2(250, 350);
                Destroy(gameObject, 0.5f);
                animator.SetInteger("Health", 0);

                enabled = false;
            }

            else if (user == 8)
            {
                // The explosion sound is delayed by 0.18 s through ExploderDeath.
                Invoke("ExploderDeath", 0.18f);
                animator.SetInteger("Health", 0);
                Destroy(gameObject, 0.8f);
                enabled = false;
                // With Movement, the kill is scored at 5 points; otherwise SeekingExploder.Explode
                // takes over and nothing is scored here.
                if (GetComponent<Movement>() != null)
                {
                    GetComponent<Movement>().DisableMovement();
                    scoreBox.score += 5;
                    scoreBox.PopBox(5, transform.position, 1.3f);
                    scoreBox.deathCounter++;
                }
                else
                {
                    GetComponent<SeekingExploder>().Explode();
                }
            }

            else if (user == 4)
            {
                // This branch has no destroy call; the object stays and only this component stops.
                vicEffect.Play();
                scoreBox.PopBox(50, transform.position, 1.75f);
                scoreBox.score += 50;
                enabled = false;
            }

            else if (user == 6)
            {
                // This branch does not disable the component, so it runs again each frame until
                // the object is destroyed after 0.3 s.
                GetComponent<Image>().rectTransform.sizeDelta = new Vector2(110, 110);
                animator.SetInteger("Health", Random.Range(0, -4));
                Destroy(gameObject, 0.3f);
                if (GetComponent<OctoBullet>() != null)
                {
                    GetComponent<OctoBullet>().speed = 0;
                }
                else if (GetComponent<FinalBossBullet>() != null)
                {
                    GetComponent<FinalBossBullet>().DestroyBullet();
                }
                    
            }

            else if (user == 7)
            {
                vicEffect.Play();
                scoreBox.score += 150;
                scoreBox.PopBox(150, transform.position, 2);
                enabled = false;
            }
        }
    }

    private void ExploderDeath()
    {
        exploEffect.Play();
    }

    public void FlashOnHit()
    {
        var color = sprite.color;
        // Reacts only to a drop that leaves the target alive. For example, max 100 and health 40
        // set alpha to 0.4; any fraction above 0.8 is capped, so even a small hit is visible.
        if (oldHealth > health && health>0)
        {
            oldHealth = health;
            float max = maxHealth;
            float current = health;

            float sum = current / max;
            if (sum > 0.8)
                sum = 0.8f;
            color.a = sum;
            sprite.color = color;
        }

        else if (color.a < 1)
        {
            // Fades back in at 2 alpha per second, so from 0.4 it takes about 0.3 s to reach 1.
            color.a += Time.deltaTime*2;
            sprite.color = color;
        }
        //flash
    }

    //funtion for killing missile bosses
    public void mbDeath()
    {
        vicEffect.Play();
        scoreBox.score += 50;
    }

    //funtion for killing other bosses
    public void Death( int score)
    {
        // Because this block disables the component, every call after the first does nothing.
        if (GetComponent<Health>().enabled)
        {
            scoreBox.score += score;

            exploEffect.Play();
            Destroy(gameObject, 0.3f);
            animator.SetInteger("Health", 0);
            GetComponent<Image>().rectTransform.sizeDelta = new Vector2(100, 100);

            //disable components
            GetComponent<Health>().enabled = false;
            // Stops the body so it does not drift during the 0.3 s before destruction.
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

    }

    private void BubbleDeath()
    {
        Destroy(gameObject);
        // Runs only through Invoke from OnTriggerEnter2D for user 9, 9 s after reaching End.
        scoreBox.deathCounter++;
    }

    //comes to use when enemy targets are removed from scene
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Codes 2, 4 and 10 ignore the End trigger entirely.
        if (user != 4 && user!=2 && user != 10)
        {
            // Living targets other than codes 6 and 9 count as a death when they leave, raising
            // the death counter without any score.
            if (other.gameObject.CompareTag("End") && health > 0 && user != 6 && user!=9)
            {
                isDead = true;
                GetComponent<Health>().enabled = false;

                scoreBox.deathCounter++;

                Destroy(gameObject, 2f);
            }

            //added bubble check
            else if (other.gameObject.CompareTag("End") && health > 0 && user != 9)
            {
                // Only code 6 can reach this branch, since every other living code matched the one
                // above; it is removed without touching the death counter.
                Destroy(gameObject, 2f);
                isDead = true;
                GetComponent<Health>().enabled = false;
            }

            else if (other.gameObject.CompareTag("End") && user == 9)
            {
                // Code 9 is counted even at zero health, after a 9 s delay.
                Invoke("BubbleDeath", 9f);
            }
        }
    }
}
