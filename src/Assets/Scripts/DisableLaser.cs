/*
 * LaserShoot fetches the Animator and sets its Launch trigger.
 */
using UnityEngine;

//disable beam of MegaBoss1
public class DisableLaser : MonoBehaviour
{
    private Animator anim;

    public void LaserShoot()
    {
        anim = GetComponent<Animator>();
        anim.SetTrigger("Launch");
    }
}
