/*
 * Drives a spinning catcher that drifts left and homes vertically on the player for three seconds.
 * When it touches the player it stops and pins the player to its own position while its timer
 * counts up. After three seconds of holding, it calls Health.Death with 0 and is removed after 0.3
 * seconds. Losing all health instead calls Death with 1 and freezes it.
 */
using UnityEngine;

public class mgBoss2Catcher : MonoBehaviour
{
    public float speed;
    float trackTimer, y;
    private Animator animator;
    float catchTimer;
    private bool catchedPlayer = false;
    private bool catchPlayer = false;
    private Rigidbody2D rb2d;
    private Transform player;

    void Start()
    {
        // The inspector value is a divisor of screen width.
        speed = Screen.width / speed;
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Turns one degree per frame, scaled by the time scale, so it stops spinning while paused.
        transform.Rotate(0, 0, 1 * Time.timeScale);
        if (GetComponent<Health>().health <= 0)
        {
            animator.SetInteger("Health", 0);
            GetComponent<Health>().Death(1);
            rb2d.velocity = new Vector2(0, 0);
        }
        else if (catchTimer > 3f)
        {
            animator.SetInteger("Health", 0);
            GetComponent<Health>().Death(0);
            Destroy(gameObject, 0.3f);
        }
        else if (!catchPlayer && catchTimer < 3f)
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
            rb2d.velocity = new Vector2(-speed, y);
            trackTimer += Time.deltaTime;
            // trackTimer limits vertical homing to three seconds; after that y is 0 and the
            // catcher only moves left.
            if (player.transform.position.y - 5 >= transform.position.y && trackTimer < 3f)
            {
                y = speed;
            }
            else if (player.transform.position.y + 5 <= transform.position.y && trackTimer < 3f)
            {
                y = -speed;
            }
            else
            {
                y = 0;
            }
        }
        else if (catchPlayer && catchTimer < 3f)
        {
            rb2d.velocity = new Vector2(0, 0);
            catchTimer += Time.deltaTime;
            animator.SetInteger("Phase", 1);
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
            // The player is moved onto the catcher every frame until the hold ends.
            player.transform.position = transform.position;


        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Any contact with the player starts the hold; nothing in this class releases it.
            catchPlayer = true;
        }
    }
}
