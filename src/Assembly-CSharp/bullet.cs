/*
 * Moves a projectile horizontally and resolves what it touches: another bullet, an object tagged
 * with its Opponent string, or a BulletEnd boundary. Start sets the speed from the screen width,
 * schedules removal after 4 s and treats a damage of 30 as a missile. On hitting its opponent, it
 * subtracts damage from that object's Health and may slow its movement script. It then ends
 * through DestroyBullet, which plays a hit animation before removal. ChangeSide flips an existing
 * bullet to the other team, and SetSlow turns it into a frost shot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bullet : MonoBehaviour
{
    private Health otherhealth;
    public string Opponent;
    public int damage;
    public float direction;
    public bool ignoreBullets;

    private float speed;
    Rigidbody2D rb;

    private Animator animator;
    private AudioSource bulletHit;
    public bool missleHunter;
    bool missle;

    bool slow;
    float fastdir;

    /// <summary>
    /// Must run before the hit, since OnTriggerEnter2D reads the slow flag.
    /// </summary>
    public void SetSlow(Sprite frostSprite)
    {
        GetComponent<Image>().rectTransform.sizeDelta = new Vector2(65, 65);
        GetComponent<Image>().sprite = frostSprite;
        slow = true;
    }

    void Start()
    {
        animator = GetComponent<Animator>();
        animator.enabled = false;
        rb = GetComponent<Rigidbody2D>();
        // Integer division of the width; for example, 1920 pixels gives 640 units per second for a
        // direction of 1.
        speed = (Screen.width / 3);
        bulletHit = GameObject.FindGameObjectWithTag("BulletHit").GetComponent<AudioSource>();

        // Removal after 4 s happens whether or not the bullet hits anything.
        Destroy(gameObject, 4);

        if (damage == 30)
            missle = true;

        rb.velocity = new Vector2(direction, 0f) * speed;

    }

    //when enemy shoots during intro, this will kickin
    public void ChangeSide()
    {
        Opponent = Opponent == "Player" ? "Enemy" : "Player";

        // Reverses and doubles the direction; for example, 1 becomes -2, so the returned shot
        // flies back at twice the speed.
        direction *= -2;
        rb.velocity = new Vector2(direction, 0f) * speed;
        ignoreBullets = true;
        transform.rotation = Quaternion.Euler(0, 0, transform.eulerAngles.z*-1);
    }

    public void DestroyBullet()
    {
        animator.enabled = true;
        // rb is set in Start, so this guards against a call made before Start has run.
        if (rb != null)
            rb.velocity = new Vector2(0f, 0f);
        animator.SetInteger("Health", 0);
        GetComponent<Image>().rectTransform.sizeDelta = new Vector2(90, 90);
        Destroy(gameObject, 0.25f);
        GetComponent<Bullet>().enabled = false;
    }

    //everything that needs to happen when bullet touches any these collider
    private void OnTriggerEnter2D(Collider2D other)
    {
        //if the bullet it self gets any of these collider
        if (other.gameObject.CompareTag("Bullet"))
        {
            var bullet = other.GetComponent<Bullet>();
            // Each bullet gets its own trigger call, so every case is also checked from the other
            // bullet's side.
            if (bullet.missleHunter && missle)
            {
                enabled = false;
                DestroyBullet();
                bullet.DestroyBullet();
                return;
            }
            else if (bullet.ignoreBullets && !bullet.missleHunter && !missleHunter)
            {
                // The ignore flag spreads to any non-hunter bullet that touches an ignoring one.
                ignoreBullets = true;
                return;
            }

            else if (bullet.Opponent != Opponent && !ignoreBullets && !bullet.missleHunter && !missleHunter && !bullet.missle && !missle)
            {
                bullet.DestroyBullet();
                bullet.enabled = false;
                DestroyBullet();
                return;
            }
            else if (missle && bullet.Opponent != Opponent && !ignoreBullets && !bullet.missleHunter)
            {
                // A missile survives ordinary opposing bullets and only destroys them.
                bullet.DestroyBullet();
                bullet.enabled = false;
                return;
            }
        }
        else if (other.gameObject.CompareTag(Opponent))
        {

            otherhealth = other.GetComponent<Health>();
            // Missiles do no damage to targets with user code 7; they just break.
            if (missle && otherhealth.user == 7)
            {
                DestroyBullet();
                return;
            }
            if(!otherhealth.invincible)
            {
                otherhealth.health -= damage;
                if (damage != 0)
                    bulletHit.Play();
                // Zeroing damage means a second overlap before destruction does nothing to health.
                damage = 0;
            }
            // Damage is still nonzero here only when the target was invincible, so the hit sound
            // still plays.
            if (damage != 0)
                bulletHit.Play();
            if (slow)
            {
                // Only the first matching movement script is slowed, with an argument of 4.
                if (other.GetComponent<Movement>())
                    other.GetComponent<Movement>().Slow(4);
                else if (other.GetComponent<Move2>())
                    other.GetComponent<Move2>().Slow(4);
                else if (other.GetComponent<Move3>())
                    other.GetComponent<Move3>().Slow(4);
                else if (other.GetComponent<Boss1>())
                    other.GetComponent<Boss1>().Slow(4);
                else if (other.GetComponent<Boss3>())
                    other.GetComponent<Boss3>().Slow(4);
                else if (other.GetComponent<Boss5>())
                    other.GetComponent<Boss5>().Slow(4);

            }

            DestroyBullet();
        }
        else if (other.CompareTag("BulletEnd") && !ignoreBullets)
        {
            // Bullets aimed at enemies linger for 0.5 s past the boundary; all others are removed
            // at once.
            if (Opponent == "Enemy")
            {
                Destroy(gameObject, 0.5f);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
