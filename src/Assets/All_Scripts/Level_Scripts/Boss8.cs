/*
 * Moves the boss left until it is within 80% of screen width, then stops it and asks the Level8
 * spawner to summon every 8 seconds. When the child Health reaches zero, the script disables
 * itself, stops summoning, destroys the boss after 1.5 s and tells the spawner to change level.
 */
using System.Collections;
using UnityEngine;

//level 8 boss: can only be damaged at the eye (child with Health)
public class Boss8 : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private Health eye;
    private Level8 spawner;
    private float speed;
    private bool stopped;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        eye = GetComponentInChildren<Health>();
        spawner = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<Level8>();
        // Integer division before conversion: a width of 1080 gives 108.
        speed = Screen.width / 10;
        rb2d.velocity = new Vector2(-speed, 0);
    }

    void Update()
    {
        Entry();
        Death();
    }

    void Entry()
    {
        if (!stopped && transform.position.x <= Screen.width * 0.8f)
        {
            stopped = true;
            rb2d.velocity = new Vector2(0, 0);
            StartCoroutine(Events());
        }
    }

    IEnumerator Events()
    {
        while (true)
        {
            yield return new WaitForSeconds(8f);
            spawner.BossSummon();
        }
    }

    private void Death()
    {
        if (eye.health <= 0)
        {
            // Disabling stops Update, so ChangeLevel runs only once.
            enabled = false;
            StopAllCoroutines();
            Destroy(gameObject, 1.5f);
            spawner.ChangeLevel();
        }
    }
}
