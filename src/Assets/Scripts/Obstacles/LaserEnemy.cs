/*
 * Flies left at a speed tied to the screen width and acts on whatever it touches. It kills a
 * player who is not invincible, removes bullets whose Opponent is "Enemy" and ends player heat
 * seekers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaserEnemy : MonoBehaviour
{
    #region Declarations
    private Rigidbody2D rb2d;
    public float speed;
    #endregion
    #region Methods
    private void Awake()
    {
        // As first sibling it is drawn beneath the other UI objects under the same parent.
        transform.SetAsFirstSibling();
    }
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        // The inspector value is a divisor: 4 on a 1920-pixel-wide screen gives 480 pixels per
        // second.
        speed = Screen.width / speed;
    }
    void Update()
    {
        rb2d.velocity = new Vector2(-speed, 0);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (!other.GetComponent<Health>().invincible)
            {
                other.GetComponent<Health>().health = 0;
            }
        }
        else if (other.gameObject.CompareTag("Bullet"))
        {
            if (other.gameObject.GetComponent<Bullet>().Opponent == "Enemy")
            {
                other.GetComponent<Bullet>().DestroyBullet();
            }
        }
        else if (other.CompareTag("HeatSeeker"))
        {
            other.GetComponent<PlayerHeatSeeker>().Death();
        }
        // Checked outside the chain above, so the laser removes itself when it reaches the End
        // boundary.
        if (other.CompareTag("End")) { Destroy(gameObject); }
    }
    #endregion
}
