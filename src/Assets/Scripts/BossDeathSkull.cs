/*
 * Animates a UI image that waits 1.4 seconds, then moves along its own up direction, fades out and
 * swings its z rotation within 10 degrees of its starting angle, and is destroyed five seconds
 * after the motion starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossDeathSkull : MonoBehaviour
{
    float targetZRot, zRot, zRotMax, zRotMin, increment;
    float alpha = 1;

    float range = 10;

    Image img;

    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<Image>();

        zRot = transform.eulerAngles.z;
        zRotMax = zRot + range;
        zRotMin = zRot - range;

        // The component disables itself, so Update does nothing during the delay, and Invoke still
        // calls StartEffect on the disabled component.
        Invoke("StartEffect", 1.4f);
        enabled = false;
    }

    void StartEffect()
    {
        enabled = true;
        Destroy(gameObject, 5f);
    }

    void ChangeDirection()
    {
        targetZRot = Random.Range(zRotMax, zRotMin);
        increment = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The step grows every frame after the last direction change, so each swing speeds up.
        // Alpha drops by 0.007 per frame and reaches zero after about 143 frames at time scale 1.
        increment += 0.05f * Time.timeScale;
        alpha -= 0.007f * Time.timeScale;

        Color col = img.color;
        col.a = alpha;
        img.color = col;

        transform.Translate(transform.up, Space.World);


        // Rotation moves toward the target by the growing step. Within 2 degrees of the target on
        // either side, a new target is picked and the step goes back to 0.
        if (zRot > targetZRot + 2f)
        {
            zRot -= increment;
        }
        else if (zRot < targetZRot - 2f)
        {
            zRot += increment;
        }
        else
        {
            ChangeDirection();
        }       

       

        transform.eulerAngles = new Vector3(0, 0, zRot);
    }
}
