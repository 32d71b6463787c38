/*
 * Pulses in size: each physics step adds 0.005 to the scale, multiplied by Time.timeScale, and it
 * snaps back to 0.5 once it passes 1.5.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
    #region Methods
    void Start()
    {

    }
    void FixedUpdate()
    {
        // Both axes are built from x, so the scale always stays square.
        transform.localScale = new Vector2(transform.localScale.x + 0.005f * Time.timeScale, transform.localScale.x + 0.005f * Time.timeScale);
        if (transform.localScale.x > 1.5f)
        {
            transform.localScale = new Vector2(0.5f, 0.5f);
        }
    }
    #endregion
}
