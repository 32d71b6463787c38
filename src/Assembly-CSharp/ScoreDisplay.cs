/*
 * Shows the end-of-run results from the score saved in PlayerPrefs. A higher score replaces the
 * stored highscore and is reported to Google Play when signed in. The score times the coin
 * multiplier is credited at once to both cloud save and PlayerPrefs. After 1.25 seconds, Update
 * counts the coin label up from the raw score to that total and pulses the multiplier label.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreDisplay : MonoBehaviour
{
    public Text title;
    public Text title2;
    public Text scoreText;
    public Text multiplierText;
    public Text CoinText;
    public bool endScene;

    private int playerScore;
    private int highScore;
    float Coins;
    private float multiplier;
    private int targetCoins;
    Color mulColor;
    int multipliedCoins;
    private bool cd;

    private void Start()
    {
        playerScore = PlayerPrefs.GetInt("playerScore");
        highScore = PlayerPrefs.GetInt("highScore");
        // Cloud save supplies the multiplier when active; otherwise the local value is used,
        // defaulting to 1.
        multiplier = CloudSave.IsCloudActive ? CloudSave.CoinMultiplier : PlayerPrefs.GetFloat("CoinMultiplier", 1f);

        //if this is not the end scene, show this
        if (!endScene)
        {
            title.text = "Game Over";

            //if your scoire is higher than the highscore show this
            if (playerScore > highScore)
            {
                //new text about scores
                title.text = title2.text = "New Highscore!";
            }
        }


        //if your scoire is higher than the highscore
        if (playerScore > highScore)
        {
            //new hyighscore
            highScore = playerScore;
            PlayerPrefs.SetInt("highScore", highScore);

            // Achievement and leaderboard calls run only for a signed-in player, and their results
            // are ignored.
            if (Social.localUser.authenticated)
            {
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID", 1, (bool success) => { });
            Social.ReportScore(highScore, "YOUR_LEADERBOARD_ID", (bool success) => { });
            }
        }


        scoreText.text = "Score: " + playerScore + "\nHighscore: " + highScore;
        // Truncates to one decimal: 1.57 becomes 15.7, then 15, then 1.5, and this shown value is
        // also the one used for the payout.
        multiplier = (int)(multiplier * 10) / 10f;
        multiplierText.text = "x" + multiplier.ToString();
        mulColor = new Color(0, 1, 0, 1);

        //set coin display
        Coins = PlayerPrefs.GetInt("playerScore");

        // With a score of 120 and a multiplier of 1.5, targetCoins is 180 and multipliedCoins is
        // 60, the bonus that the counter animates.
        targetCoins = (int)(Coins * multiplier);
        multipliedCoins = targetCoins - (int)Coins;

        CloudSave.AddCoins(targetCoins);

        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + targetCoins);
        // Invoke and Time.deltaTime follow scaled time, so a time scale of 0 would stop the
        // delayed start and the counting.
        Time.timeScale = 1;

        CoinText.text = ((int)Coins).ToString();

        Invoke("CD", 1.25f);
    }

    private void CD()
    {
        cd = true;
    }

    void Update()
    {
        if (!cd) { return; }

        // A rate of multipliedCoins / 1.25 per second finishes the bonus in 1.25 seconds, so 60
        // bonus coins count at 48 per second.
        Coins = Mathf.MoveTowards(Coins, targetCoins, Time.deltaTime * multipliedCoins / 1.25f);
        // PingPong over 0.5 keeps the alpha between 0.5 and 1, with one full cycle per second.
        mulColor.a = Mathf.PingPong(Time.time, 0.5f) + 0.5f;
        multiplierText.color = mulColor;
        CoinText.text = ((int)Coins).ToString();
    }
}
