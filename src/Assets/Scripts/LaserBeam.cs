/*
 * Drives a beam that plays its launch animation when StartShooting is called and sets a vulnerable
 * player's health to zero on contact.
 */
using UnityEngine;

public class LaserBeam : MonoBehaviour
{
    public bool isActive;
    private Animator anim;

    public void StartShooting()
    {
        anim = GetComponent<Animator>();
        anim.SetTrigger("Launch");
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (other.GetComponent<Health>().invincible == false)
            {
                other.GetComponent<Health>().health = 0;
            }
        }

    }
}
