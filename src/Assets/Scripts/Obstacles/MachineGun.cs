/*
 * Fires its child Turret every 0.15 s. Firing starts when it leaves a BulletEnd trigger and stops
 * when it enters End.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MachineGun : MonoBehaviour
{
    #region Declarations
    private Turret turret;
    private Rigidbody2D rb;
    #endregion
    #region Methods
    void Start()
    {
        turret = GetComponentInChildren<Turret>();
    }

    void Shoot()
    {
        turret.Fire();
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("BulletEnd"))
        {
            // Each exit starts another repeating call, and CancelInvoke("Shoot") stops all of
            // them.
            InvokeRepeating("Shoot", 0f, 0.15f);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("End")){
            CancelInvoke("Shoot");
        }
    }
    #endregion
}
