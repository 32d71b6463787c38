/*
 * Spawns catchers. Launch sets the animator's Launch flag and creates a catcher under the
 * GameController-tagged object at the launcher's position. Update clears the flag every frame, so
 * it acts as a short pulse.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class mgBoss2Launcher : MonoBehaviour
{
    public GameObject catcher;
    private Animator animator;
    private Transform canvas;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        canvas = GameObject.FindGameObjectWithTag("GameController").transform;
    }

    // Update is called once per frame
    void Update()
    {
        animator.SetBool("Launch", false);

    }

    public void Launch()
    {
        animator.SetBool("Launch", true);
        // Spawned at the origin under the canvas, then moved onto the launcher.
        GameObject baby = Instantiate(catcher, Vector3.zero, transform.rotation, canvas);
        baby.transform.position = transform.position;
    }

    public void Death()
    {
        animator.SetInteger("Health", 0);
    }
}
