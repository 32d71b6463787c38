/*
 * Flies left at speed until x is within 80% of screen width, then stops, fires every child turret
 * every 2 s after a 1 s delay, and bobs around its starting height. Slow divides both the approach
 * speed and the bobbing rate.
 */
using UnityEngine;

//flies in, stops on screen, swings up and down and fires its turrets. Dies through its Health (user 2)
public class Boss1 : MonoBehaviour
{
    private Rigidbody2D rb;
    private Turret[] turrets;
    public float amplitude;
    public float w;
    public float speed;
    private float ySpeed = 1;
    private float sinTime;
    private float baseY;
    private bool stopped;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        turrets = GetComponentsInChildren<Turret>();
        baseY = transform.position.y;
        rb.velocity = new Vector2(-speed, 0);
    }

    void FixedUpdate()
    {
        if (!stopped)
        {
            //stop on screen
            if (transform.position.x <= Screen.width * 0.8f)
            {
                stopped = true;
                rb.velocity = Vector2.zero;
                InvokeRepeating("Fire", 1f, 2f);
            }
            return;
        }

        sinTime += Time.fixedDeltaTime * ySpeed;
        // With w 2 and amplitude 100, y swings 50 either side of baseY, with a period of 2π
        // seconds at ySpeed 1.
        var sin = Mathf.Sin(w * sinTime * .5f);
        transform.position = new Vector2(transform.position.x, baseY + amplitude * sin * .5f);
    }

    void Fire()
    {
        foreach (Turret turret in turrets)
            turret.Fire();
    }

    public void Slow(float slow)
    {
        speed = speed / slow;
        ySpeed = ySpeed / slow;
        // Once stopped, the velocity stays zero and only the bobbing slows.
        if (!stopped)
            rb.velocity = new Vector2(-speed, 0);
    }
}
