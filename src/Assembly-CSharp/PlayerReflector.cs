/*
 * Trigger that sends bullets aimed at the player back through ChangeSide and calls Death on
 * missiles tagged mBoss2HeatSeeker.
 */
using UnityEngine;

public class PlayerReflector : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Bullet") && other.GetComponent<Bullet>().Opponent == "Player")
        {
            other.GetComponent<Bullet>().ChangeSide();
        }

        else if (other.CompareTag("mBoss2HeatSeeker"))
        {
            other.GetComponent<HeatSeekingMissile>().Death();
        }
    }
}
