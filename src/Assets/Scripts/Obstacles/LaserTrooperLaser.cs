/*
 * Zeroes the health of a non-invincible player on contact, and destroys bullets whose Opponent is
 * "Enemy" so those shots cannot pass the laser.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaserTrooperLaser : MonoBehaviour
{
    #region Methods
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Health health = other.GetComponent<Health>();
            if (!health.invincible)
            {
                other.GetComponent<Health>().health = 0;
            }
        }
        else if (other.CompareTag("Bullet"))
        {
            if (other.GetComponent<Bullet>().Opponent == "Enemy")
            {
                other.GetComponent<Bullet>().DestroyBullet();
            }
        }
    }
    #endregion
}
