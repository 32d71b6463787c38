/*
 * Deflects shots that reach the shield: bullets whose Opponent is Enemy are switched to the other
 * side, and heat-seekers are destroyed on contact.
 */
using UnityEngine;

public class mgBoss2Shield : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Bullet"))
        {
            if (other.GetComponent<Bullet>().Opponent == "Enemy")
            {
                other.GetComponent<Bullet>().ChangeSide();
            }

        }
        else if (other.CompareTag("HeatSeeker"))
        {
            other.GetComponent<PlayerHeatSeeker>().Death();
        }
    }
}
