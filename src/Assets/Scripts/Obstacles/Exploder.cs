/*
 * Detonates once the player comes within 270 units. It sets its own Health to zero and then
 * disables itself, so this happens only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Exploder : MonoBehaviour
{
    #region Declarations
    private Transform player;
    #endregion
    #region Methods
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }
    void FixedUpdate()
    {
        if (Vector2.Distance(transform.position, player.position) < 270)
        {
            GetComponent<Health>().health = 0;
            this.enabled = false;
        }
    }
    #endregion
}
