/*
 * A collectible that drifts left. When the player touches it, it adds one to the matching power-up
 * count and label, or restores health for type 3. It then adds to deathCounter, destroys itself
 * and, if signed in to Play Games, increments an achievement.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class PowerUp : MonoBehaviour
{
    #region Declarations
    public Sprite[] powerSprite;
    public int powerInt;
    public float speed;
    private ScoreHolder scoreBox;
    private Rigidbody2D rb2d;
    private PlayerController player;
    private bool dead;
    #endregion 
    #region Methods
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        scoreBox = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();
        rb2d = GetComponent<Rigidbody2D>();
        // powerInt indexes this sprite array and the player's pwrUpAmt and pwrUpText, so it must
        // be in range for all three.
        GetComponent<Image>().sprite = powerSprite[powerInt];
    }
    void Update()
    {
        rb2d.velocity = new Vector2(-speed, 0);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // With infinity ammo, a non-health pickup is used up without adding to the count.
            if (powerInt != 3 && !other.GetComponent<PlayerController>().HasInfinityAmmo())
            {
                player.pwrUpAmt[powerInt]++;
                player.pwrUpText[powerInt].text = player.pwrUpAmt[powerInt].ToString();
            }
            else if (powerInt == 3) { player.GetHealth(); }
            scoreBox.deathCounter++;
            Destroy(gameObject);
            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_IF_FOUND_KEEP_IT", 1, (bool success) =>
                {
                    //empty
                });
            }
            // Blocks a Death already scheduled by End from counting this object a second time.
            dead = true;
        }
        else if (other.gameObject.CompareTag("End") && !dead)
        {
            // Passing the End boundary gives the pickup 2 more seconds before Death removes it.
            Invoke("Death", 2);
            return;
        }
    }
    void Death()
    {
        // This guard means deathCounter rises once per pickup, whether it is collected or expires.
        if (dead)
        {
            return;
        }
        Destroy(gameObject);
        scoreBox.deathCounter++;
        dead = true;
    }
    #endregion
}
