/*
 * A homing bomb aimed at a fixed point. It launches with a random velocity and coasts for 0.5 s.
 * It is then pushed toward target each physics step until it comes within 50 units, where it
 * stops. After explodeTime it sets its Health to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeekingExploder : MonoBehaviour
{
    #region Declarations

    private Rigidbody2D rb2d;
    public Vector2 target;
    private bool activate = false;
    private int speed;
    public float explodeTime;
    public bool player = true;
    #endregion
    #region Methods
    void Start()
    {
        if (player)
        {
            // When player is set, the target is first shifted 20 to 200 units right. A coin flip
            // moves it 50 to 150 units down or, by subtracting a negative range, the same distance
            // up.
            if (Random.value > 0.5)
            {
                target = new Vector2(target.x + Random.Range(20, 200), target.y - Random.Range(50, 150));
            }
            else
            {
                target = new Vector2(target.x + Random.Range(20, 200), target.y - Random.Range(-50, -150));
            }
        }
        rb2d = GetComponent<Rigidbody2D>();
        speed = Screen.width / 4;
        Invoke("Activate", 0.5f);
        // Launches upward when the target is in the upper half of the screen. On a 1080-pixel
        // screen, a target at y 700 gives 700 - 540 >= 0, so the bomb launches upward.
        if (target.y - Screen.height / 2 >= 0)
        {
            rb2d.velocity = new Vector2(Random.Range(200, 300), Random.Range(200, 400));
        }
        else
        {
            rb2d.velocity = new Vector2(Random.Range(200, 300), Random.Range(-200, -400));
        }
        Invoke("Explode", explodeTime);
    }
    void FixedUpdate()
    {
        if (activate)
        {
            rb2d.AddForce(new Vector2(target.x - transform.position.x, target.y - transform.position.y).normalized * speed);
            if (Vector2.Distance(target, transform.position) < 50)
            {
                // Stop clears activate, which ends both the steering and this distance check.
                Invoke("Stop", 0);
            }
        }
    }
    void Stop()
    {
        activate = false;
        rb2d.velocity = Vector2.zero; ;
    }
    void Activate()
    {
        activate = true;
        rb2d.velocity = Vector2.zero;
    }
    /// <summary>
    /// Disabling this component stops FixedUpdate, so the bomb stops homing after it explodes.
    /// </summary>
    public void Explode()
    {
        GetComponent<Health>().health = 0;
        this.enabled = false;
        rb2d.velocity = Vector2.zero;;
    }
    #endregion
}
