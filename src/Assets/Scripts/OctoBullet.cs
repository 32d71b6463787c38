/*
 * Drives a projectile that plays the shared bullet-hit sound when it spawns, then flies left every
 * physics step.
 */
using UnityEngine;

public class OctoBullet : MonoBehaviour
{
    public int speed;
    private Rigidbody2D rb;
    private AudioSource bulletHit;
    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody2D>();
        // Integer division into an int field: a 1920-wide screen gives 640.
        speed = Screen.width / 3;
        bulletHit = GameObject.FindGameObjectWithTag("BulletHit").GetComponent<AudioSource>();
        bulletHit.Play();
    }

    void FixedUpdate()
    {
        this.rb.velocity = new Vector2(-1, 0) * speed;
    }
}
