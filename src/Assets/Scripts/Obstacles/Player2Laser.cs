/*
 * Damage beam. It subtracts dmg from each Enemy it touches that is not invincible and whose
 * Health.user is not 7. It also removes bullets whose Opponent is "Player" and ends mBoss2
 * heat-seeking missiles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player2Laser : MonoBehaviour
{
    #region Declarations
    public int dmg;
    public bool launchedLaser;
    #endregion
    #region Methods
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            Health health = other.GetComponent<Health>();
            if (!health.invincible && health.user != 7)
            {
                other.GetComponent<Health>().health -= dmg;
                // An enemy with user 4 and a MegaBoss1 component gets curSprite set to 8 on every
                // damaging hit.
                if (health.user ==4 && health.GetComponent<MegaBoss1>() != null)
                {
                    health.GetComponent<MegaBoss1>().curSprite = 8;
                }
            }
        }
        else if (other.CompareTag("Bullet"))
        {
            if (other.GetComponent<Bullet>().Opponent == "Player")
            {
                other.GetComponent<Bullet>().DestroyBullet();
            }
        }
        else if (other.CompareTag("mBoss2HeatSeeker"))
        {
            other.GetComponent<HeatSeekingMissile>().Death();
        }
    }
    #endregion
}
