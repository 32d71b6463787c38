/*
 * Moves a laser rightward every frame at a speed scaled to screen width, zeroes the health of
 * qualifying enemies it touches, destroys bullets aimed at the player, and removes itself when it
 * meets a BulletEnd trigger.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

    Rigidbody2D rb2d;
    float speed;

    // Use this for initialization
    void Start ()
    {
        transform.SetAsFirstSibling();
        rb2d = GetComponent<Rigidbody2D>();
        // The speed is the screen width divided by 8, so a 1080-wide screen gives 135 units per
        // second.
        speed = Screen.width / 8f;
    }

    // Update is called once per frame
    void Update () {
        rb2d.velocity = new Vector2(speed, 0);
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Health OtherHealth = other.GetComponent<Health>();
            // Because && binds tighter than ||, invincible is checked only for user 1, while users
            // 3, 6 and 8 are zeroed regardless.
            if (OtherHealth.user == 1 && !OtherHealth.invincible 
                || OtherHealth.user == 3 || OtherHealth.user == 6 || OtherHealth.user == 8)
            {
                other.GetComponent<Health>().health = 0;
            }
        }
        else if (other.CompareTag("Bullet") && other.GetComponent<Bullet>().Opponent == "Player")
        {
            other.GetComponent<Bullet>().DestroyBullet();
        }
        if (other.CompareTag("BulletEnd"))
            Destroy(gameObject);
    }
}
