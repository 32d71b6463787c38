/*
 * Drives a trap that slides in from left of the origin and stops once its x passes zero, then
 * switches on its two lasers. Once armed, it ends itself as soon as the first laser is gone.
 * Death, which a heat-seeking missile also calls, destroys both lasers and removes the trap after
 * one second.
 */
using UnityEngine;

public class LaserTrap : MonoBehaviour
{
    public GameObject[] lasers;
    public float speed;
    private float moveStop;
    private Animator animator;
    private Rigidbody2D rb2d;
    private bool inactive = true;
    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        // Starts 30 percent of a screen width left of the origin, for example x = -576 on a
        // 1920-wide screen.
        transform.position = new Vector3(Screen.width * -0.30f, Screen.height / 1.62f);
        // The inspector value is a divisor of screen width, as in the other movers.
        speed = Screen.width / speed;
        animator = GetComponent<Animator>();
        rb2d.velocity = new Vector2(speed, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (inactive)
        {
            if (transform.position.x / Screen.width > 0)
            {
                lasers[0].SetActive(true);
                lasers[1].SetActive(true);
                inactive = false;
                rb2d.velocity = new Vector2(0, 0);

            }
        }
        else if (lasers[0] == null)
        {
            Death();
        }

    }

    public void Death()
    {
        animator.SetInteger("Health", 0);
        Destroy(gameObject, 1f);
        if (lasers[0] != null)
        {
            Destroy(lasers[0]);
        }
        Destroy(lasers[1]);

    }
}
