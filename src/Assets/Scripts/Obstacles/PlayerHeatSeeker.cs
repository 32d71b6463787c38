/*
 * A homing missile fired by the player. It launches with a random velocity toward the target's
 * side and coasts for 0.5 s, then steers toward enemyT each frame. It dies after 3 s, on hitting
 * an enemy, or after failing to find a target four times.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHeatSeeker : MonoBehaviour
{
    #region Declarations
    public Transform enemyT;
    private Rigidbody2D rb2d;
    private Animator animator;
    public float speed;
    /// <summary>
    /// Counts frames spent without a target; the fourth one calls Death.
    /// </summary>
    private int nullReport = 0;
    private bool activate = false;
    #endregion
    #region Methods
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        speed = Screen.width / 2;
        Invoke("Death", 3);
        Invoke("Activate", 0.5f);
        // A target level with or above the missile gives a random upward launch such as (250,
        // 300); otherwise the y component is negative.
        if (enemyT.position.y - transform.position.y >= 0)
        {
            rb2d.velocity = new Vector2(Random.Range(200, 300), Random.Range(200, 400));
        }
        else
        {
            rb2d.velocity = new Vector2(Random.Range(200, 300), Random.Range(-200, -400));
        }
    }
    void Update()
    {
        if (activate)
        {
            // After the target is destroyed, it looks up any Enemy-tagged object. Even the frame
            // that finds one returns without steering.
            if (enemyT == null)
            {
                nullReport++;
                if (nullReport == 4)
                {
                    Death();
                    return;
                }
                if (GameObject.FindGameObjectWithTag("Enemy") != null) { enemyT = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Transform>(); }
                return;
            }
            // The force always has magnitude speed, half the screen width, whatever the distance.
            rb2d.AddForce(new Vector2(enemyT.position.x - transform.position.x, enemyT.position.y - transform.position.y).normalized * speed);
        }
    }
    void Activate()
    {
        activate = true;
        rb2d.velocity = Vector2.zero;
    }
    public void Death()
    {
        // Cancels the pending 3-second Death so it does not run again after a collision.
        CancelInvoke("Death");
        animator.SetInteger("Health", 0);
        // The 0.3 s delay leaves time for the death animation, which the Animator "Health"
        // parameter selects.
        Destroy(gameObject, 0.3f);
        rb2d.velocity = new Vector2(0, 0);
        // Stops Update, so nothing steers or searches during the 0.3 s before destruction.
        GetComponent<PlayerHeatSeeker>().enabled = false;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            Health health = other.GetComponent<Health>();
            // Enemies with user 7 absorb the missile without taking damage.
            if (health.user == 7)
            {
                Death();
                return;
            }
            else if (!health.invincible)
            {
                health.health -= 20;
                GameObject bulletSpark = GameObject.FindGameObjectWithTag("BulletHit");
                bulletSpark.GetComponent<AudioSource>().Play();
            }
            Death();
        }
        else if (other.gameObject.CompareTag("Bullet"))
        {
            Bullet enemy = other.GetComponent<Bullet>();
            if (enemy.Opponent == "Player")
            {
                enemy.DestroyBullet();
                // Only a bullet with damage 30 also destroys the missile; weaker bullets are just
                // removed.
                if (enemy.damage == 30) { Death(); }
            }
        }
    }
    #endregion
}
