/*
 * Ends a level when the player touches this object. It saves the current score to PlayerPrefs,
 * shows the end splash, switches the sort-order component on and loads "EndScene" after a short
 * delay. Bullets that reach it are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndPortal : MonoBehaviour
{
    #region Declarations
    public GameObject endSplash;
    public UISortingOrder uiSortOrder;
    private ScoreHolder scoreHolder;
    #endregion
    #region Methods
    void Awake()
    {
        // Kept off until the player arrives, when OnTriggerEnter2D sets its order to 0 and enables
        // it.
        uiSortOrder.enabled = false;
    }
    void Start()
    {
        transform.SetParent(GameObject.FindGameObjectWithTag("GameController").transform);
        // Position is in screen pixels: 85% across, and at height/1.62, about 62% up.
        transform.position = new Vector3(Screen.width * 0.85f, Screen.height / 1.62f);
        scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Bullet")) { Destroy(other.gameObject); }
        if (other.CompareTag("Player"))
        {
            // The splash set active below stays on screen for these 0.7 s before ChangeScene loads
            // the end scene.
            Invoke("ChangeScene", 0.7f);
            uiSortOrder.sortOrder = 0;
            uiSortOrder.enabled = true;
            PlayerPrefs.SetInt("playerScore", scoreHolder.score);
            endSplash.SetActive(true);
        }
    }
    private void ChangeScene()
    {
        SceneManager.LoadScene("EndScene");
    }
    #endregion
}
