/*
 * Turns a boss projectile into a homing shot at spawn and plays out its explosion when it is
 * destroyed. Start tunes the sibling Move2 component's speed and turn point and sets the shared
 * explosion sound to the speaker's volume. DestroyBullet shuts down this script, health, movement
 * and physics, then removes the object after 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalBossBullet : MonoBehaviour
{
    float time, y, delayTurn;
    private Animator animator;
    private AudioSource exploEffect;
    private float vol;
    void Start()
    {
        animator = GetComponent<Animator>();
        // Speed scales with screen width: a 1920-pixel-wide screen gives about 549 units per
        // second.
        GetComponent<Move2>().speed = Screen.width / 3.5f;
        // A value of 1 makes Move2 start steering once the bullet's x is left of the screen's
        // right edge.
        GetComponent<Move2>().delayTurn = 1f;
        vol = GameObject.FindGameObjectWithTag("AudioSpeaker").GetComponent<AudioSource>().volume;
        exploEffect = GameObject.FindGameObjectWithTag("ExploSound").GetComponent<AudioSource>();
        exploEffect.volume = vol;
    }

    public void DestroyBullet()
    {
        GetComponent<FinalBossBullet>().enabled = false;
        GetComponent<Health>().enabled = false;
        // The removal is delayed so the explosion animation and the enlarged image can show first.
        Destroy(gameObject, 0.2f);
        animator.SetInteger("Health", Random.Range(0, -3));
        GetComponent<Image>().rectTransform.sizeDelta = new Vector2(110, 110);
        exploEffect.Play();
        GetComponent<Move2>().enabled = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
