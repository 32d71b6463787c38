/*
 * Keeps the running score on this object's Text and shows the stored highscore beside it each
 * frame. Score pop-ups reuse a ring of ten pooled text objects. GiveScore saves a new highscore
 * and credits coins for the score.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ScoreHolder : MonoBehaviour
{
    public int score;
    private int hScore;
    private Text scoretext;
    public Text hScoretext;
    public Text levelText;
    public int deathCounter;
    public int spawnCounter;
    private int oldDeathCount;
    public GameObject[] popBoxes;
    private int popID;
    public AnimationCurve anim;

    // Use this for initialization
    void Start()
    {
        scoretext = GetComponent<Text>();
        hScore = PlayerPrefs.GetInt("highScore");
    }

    // Update is called once per frame
    void Update()
    {
        scoretext.text = score.ToString();
        hScoretext.text = hScore.ToString();
    }

    public void PopBox(int popScore, Vector3 pos, float scale)
    {
        popID++;

        // Wraps after 9, so popBoxes needs at least ten entries, and the first call uses index 1.
        if (popID > 9)
            popID = 0;

        // Turning the object off and then on re-triggers its components' OnEnable even if the
        // pop-up is still showing.
        popBoxes[popID].SetActive(false);
        popBoxes[popID].SetActive(true);
        popBoxes[popID].transform.position = pos;
        popBoxes[popID].transform.localScale = new Vector3(scale, scale, scale);
        popBoxes[popID].GetComponent<Text>().text = "+" + popScore.ToString();
    }

    //when boss dies this function is called
    public void GiveScore()
    {
        var oldScore = PlayerPrefs.GetInt("highScore");

        if (score > oldScore)
        {
            PlayerPrefs.SetInt("highScore", score);
        }

        float multiplier = CloudSave.IsCloudActive ? CloudSave.CoinMultiplier : PlayerPrefs.GetFloat("CoinMultiplier", 1f);

        // Adds one to the multiplier when the premium value from cloud or PlayerPrefs equals
        // 41253, so 1.5 becomes 2.5.
        multiplier += CloudSave.IsCloudActive ? CloudSave.Premium == 41253 ? 1 : 0 : PlayerPrefs.GetInt("premiumStatus", 1) == 41253 ? 1 : 0;

        // A score of 200 at a multiplier of 2.5 pays 500 coins, and the cast drops any fraction.
        var finalScore = (int)(this.score * multiplier);

        CloudSave.AddCoins(finalScore);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + finalScore);
    }
}
