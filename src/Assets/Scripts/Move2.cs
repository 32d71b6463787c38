/*
 * Moves an object left at a set speed. Once its x falls below delayTurn times the screen width, it
 * steers up or down toward the player's height, recorded once at Start. It levels off within 5
 * units of that height.
 */
using UnityEngine;

public class Move2 : MonoBehaviour
{
    private float playerPosY;
    private Rigidbody2D rb;
    public float speed;
    float time, y;
    public float delayTurn;
    // Start is called before the first frame update
    void Start()
    {
        playerPosY = GameObject.FindGameObjectWithTag("Player").transform.position.y;
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        // Uses y from the previous step, so a change of direction takes effect one physics step
        // later.
        rb.velocity = new Vector2(-speed, y);
        if (transform.position.x / Screen.width < delayTurn)
        {
            if (playerPosY - 5 >= transform.position.y)
            {
                y = speed;
            }
            else if (playerPosY + 5 <= transform.position.y)
            {
                y = -speed;
            }
            else
            {
                y = 0;
                rb.velocity = new Vector2(-speed, y);
            }
        }
    }

    public void DisableMovement()
    {
        enabled = false;
        rb.velocity = Vector3.zero;
    }

    public void Slow(float slow)
    {
        // Each call halves speed, so two calls leave a quarter of it.
        speed /= 2f;
    }

}
