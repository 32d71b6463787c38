/*
 * Drives an enemy left at a constant speed. When movementType is set, it also bobs the enemy
 * vertically on a sine wave around its starting height, and can fire the child turret at each
 * crest and trough. Other scripts halt it with DisableMovement or Stop, or divide its speeds with
 * Slow.
 */
using UnityEngine;
using UnityEngine.UI;

public class Movement : MonoBehaviour
{
    #region Declarations
    private Rigidbody2D rb;
    private Turret turret;
    public float amplitude;
    public float w;
    private float time;
    private bool shootCount;
    public bool movementType;
    public float speed;
    private float ySpeed = 1;
    public bool fire;
    public float phase;
    private float sinTime;
    private float baseY;
    #endregion
    #region Methods
    void Awake()
    {

    }
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        turret = gameObject.GetComponentInChildren<Turret>();
        // Centre line of the vertical oscillation.
        baseY = transform.position.y;
        rb.velocity = new Vector2(-speed, 0);
    }
    void FixedUpdate()
    {
        if (movementType)
        {
            sinTime += Time.fixedDeltaTime * ySpeed;
            // The angle is w*sinTime/2 + phase. The offset is amplitude/2 * sin, so the full
            // travel from top to bottom equals amplitude.
            var sin = Mathf.Sin(w * sinTime *.5f + phase);
            transform.position = new Vector2(transform.position.x, baseY + amplitude * sin *.5f);
            if (fire)
            {
                // shootCount alternates so the enemy fires once per crest (sin >= 0.99) and once
                // per trough (sin <= -0.99). A crest sets it true, and the next shot then waits
                // for a trough.
                if (sin >= .99 && !shootCount)
                {
                    turret.Fire();
                    shootCount = true;
                }
                else if (sin <= -0.99 && shootCount)
                {
                    turret.Fire();
                    shootCount = false;
                }
            }
        }
    }
    public void DisableMovement()
    {
        this.enabled = false;
        rb.velocity = Vector2.zero;;
    }
    public void Stop()
    {
        this.enabled = false;
        rb.velocity = Vector2.zero;
        // Unlike DisableMovement, this also clears invincibility.
        GetComponent<Health>().invincible = false;
    }
    public void Slow(float slow)
    {
        // Invincible enemies ignore slowing.
        if (GetComponent<Health>().invincible)
        {
            return;
        }
        // Velocity is always rebuilt from speed, but ySpeed compounds. Slow(2) called twice leaves
        // velocity at speed/2 while the bob runs at a quarter of its rate.
        rb.velocity = new Vector2(-speed/slow, 0);
        ySpeed = ySpeed/slow;
    }
    #endregion
}
