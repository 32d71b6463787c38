using UnityEngine;

public class Move3 : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    float y;
    public float delayTurn;
    public float targetHeight;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        rb.velocity = new Vector2(-speed, y);
        //turns at delayTurn (fraction of screen width), heads to targetHeight and holds it
        if (transform.position.x / Screen.width < delayTurn)
        {
            y = Mathf.Clamp((targetHeight - transform.position.y) / Time.fixedDeltaTime, -speed, speed);
            rb.velocity = new Vector2(-speed, y);
        }
    }

    public void DisableMovement()
    {
        enabled = false;
        rb.velocity = Vector3.zero;
    }

    public void Slow(float slow)
    {
        speed /= slow;
    }

}
