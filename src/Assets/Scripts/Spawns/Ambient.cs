/*
 * A background object that scrolls left while the Spawner's runAmbient is on. It moves at a
 * thirtieth of the screen width per second, twice as fast while ambientClearing is set, and stands
 * still otherwise. It destroys itself once it leaves End.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ambient : MonoBehaviour
{
    #region Declarations
    private Spawner spawnManager;
    private Rigidbody2D rb2d;
    private float speed;
    #endregion
    #region Methods
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<Spawner>();
        speed = -Screen.width / 30f;
    }
    void Update()
    {
        if (spawnManager.runAmbient)
        {
            rb2d.velocity = new Vector2(speed, 0);
        }
        else if (spawnManager.ambientClearing)
        {
            rb2d.velocity = new Vector2(speed * 2, 0);
        }
        else
        {
            rb2d.velocity = Vector2.zero;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("End"))
        { Destroy(gameObject); }
    }
    #endregion
}
