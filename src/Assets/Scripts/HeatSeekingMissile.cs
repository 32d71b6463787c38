/*
 * Drives a missile that pushes itself toward the player every frame and destroys itself after
 * three seconds. It also dies on contact with a laser, a trap generator, an invincible enemy, a
 * bullet whose Opponent is Enemy, or the player. Death freezes the missile, plays the death
 * animation and removes it 0.3 seconds later. A player who is not invincible has health set to
 * zero by the hit.
 */
using UnityEngine;

public class HeatSeekingMissile : MonoBehaviour
{
    Vector3 playerPos;
    public float speed;
    Rigidbody2D rb2d;
    Animator animator;
    float deathTimer;
    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        // The inspector value is a divisor: a value of 20 on a 1920-wide screen gives a force of
        // 96.
        speed = Screen.width / speed;
        animator = GetComponent<Animator>();
        Invoke("Death", 3f);
    }

    // Update is called once per frame
    void Update()
    {
        // The player is looked up again every frame, so the missile follows the player's current
        // position.
        playerPos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>().position;
        // Force is added rather than velocity set, so the missile accelerates toward the player
        // and can overshoot and curve back.
        rb2d.AddForce(new Vector2(playerPos.x - transform.position.x, playerPos.y - transform.position.y).normalized * speed);
    }

    public void Death()
    {
        animator.SetInteger("Health", 0);
        Destroy(gameObject, 0.3f);
        rb2d.velocity = new Vector2(0, 0);
        // Disabling this script stops Update from steering the missile during its 0.3 second wait.
        GetComponent<HeatSeekingMissile>().enabled = false;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("laserGen"))
        {
            Death();
            // The trap generator that was hit is destroyed along with the missile.
            other.GetComponent<LaserTrap>().Death();
        }

        if (other.CompareTag("Enemy"))
        {
            if (other.GetComponent<Health>().invincible)
            {
                Death();
            }
        }

        if (other.CompareTag("Bullet"))
        {
            // Only bullets aimed at enemies cancel the missile, and both are destroyed.
            if (other.GetComponent<Bullet>().Opponent == "Enemy")
            {
                Death();
                other.GetComponent<Bullet>().DestroyBullet();
            }
        }

        if (other.CompareTag("laser"))
        {
            Death();
        }

        if (other.CompareTag("Player"))
        {
            // The missile dies in both branches; only a player who is not invincible loses all
            // health.
            if (other.GetComponent<Health>().invincible == false)
            {
                other.GetComponent<Health>().health = 0;
                Death();
            }
            else if (other.GetComponent<Health>().invincible)
            {
                Death();
            }
        }


    }
}
