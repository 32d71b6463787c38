/*
 * Starts a "Teleport" animation trigger at a repeating interval of 1.5 to 3 s. Teleport moves it
 * to a random height and keeps its x. Shoot fires the child Turret.
 */
using UnityEngine;
using UnityEngine.UI;

public class Teleporter : MonoBehaviour
{
    #region Declarations
    private Animator anim;
    private Turret turret;
    #endregion 
    #region Methods
    void Start()
    {
        // The interval is drawn once, so every repeat keeps that same period.
        InvokeRepeating("BeginTeleport", 0, Random.Range(1.5f, 3f));
        anim = GetComponent<Animator>();
        turret = GetComponentInChildren<Turret>();
    }
    void BeginTeleport()
    {
        anim.SetTrigger("Teleport");
    }
    public void Teleport()
    {
        // Dividing the height by 1.2 to 2.5 places it, on a 1080-pixel screen, between y 432 and
        // 900.
        transform.position = new Vector3(transform.position.x, Screen.height / Random.Range(1.2f, 2.5f), 0);   
    }
    void Shoot()
    {
        turret.Fire();
    }
    #endregion
}
