/*
 * Works in one of two modes chosen by explosion: a projectile that flies right and, on touching an
 * enemy, shows its first child and removes itself, or a blast that on start takes 15 health from
 * each nearby target that is not invincible.
 */
using UnityEngine;

public class PlayerExploder : MonoBehaviour
{
    public float speed;
    public bool explosion = false;

    private void Start()
    {
        if (!explosion)
        {
            // speed starts as a divisor of the screen width: with a width of 1080 and speed 4, the
            // projectile moves at 270 units per second.
            speed = Screen.width / speed;
            GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
        }
        else
        {
            Debug.Log("Explosion!!");

            Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 85f);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                Debug.Log(hitColliders.Length.ToString());
                if (hitColliders[i].transform.GetComponent<Health>() != null)
                {
                    Health hit = hitColliders[i].transform.GetComponent<Health>();

                    // Targets whose user is 0 are skipped, matching the enemy check in
                    // OnTriggerEnter2D.
                    if (hit.user != 0 && !hit.invincible)
                    {
                        hit.health -= 15;                        
                    }
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!explosion)
        {
            if (other.CompareTag("Enemy"))
            {
                if (other.GetComponent<Health>().user != 0)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                    // Disabling the script and zeroing the velocity freeze the projectile while
                    // the child stays visible for the 0.2 seconds before it is destroyed.
                    enabled = false;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    Destroy(gameObject, 0.2f);
                }
            }

            else if (other.CompareTag("BulletEnd"))
            {
                Destroy(gameObject, 1f);
            }
        }
    }
}
