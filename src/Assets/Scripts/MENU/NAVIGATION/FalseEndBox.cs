/*
 * Runs a fake victory box that turns into a staged error sequence. Start shows the score and a win
 * message, makes the player invincible and hooks the buttons. Each continue tap swaps the button's
 * listener for the next step, changing the texts and playing the next clip. Close instead shows a
 * taunt and reverts to the win text four seconds later. The fifth continue tap removes the box,
 * starts the level's banner dialogue and lets the player take damage again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FalseEndBox : MonoBehaviour {
    public Text header;
    public Text subHeader;
    public Text scoreText;

    /// <summary>
    /// Error4 uses index 0 as the button's normal sprite and index 1 as its pressed sprite, so at
    /// least two are needed.
    /// </summary>
    public Sprite[] redButtonSprite;

    public Sprite redBoxSprite;

    public Image qBoxImg;

    public Button closeButton;
    public Button continueButton;

    private bool close = false;

    private UIController uiControl;

    private Text contText;
    public MonoBehaviour eventTrigger;

    public mBossLevel3 level;

    /// <summary>
    /// Error1 to Error4 play indices 0 to 3 in order, so at least four clips are needed.
    /// </summary>
    public AudioClip[] tracks; //0 ERROR, 1 CANT, 2 ESCAPE, 3 DEATH

    AudioSource music;

    // Use this for initialization
    void Start () {
        music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        scoreText.text = "Score: " + GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>().score.ToString();
        uiControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIController>();

        closeButton.onClick.AddListener(Close);
        NormalText();

        contText = continueButton.GetComponentInChildren<Text>();
        // Invincibility is cleared only in Error5.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Health>().invincible = true;
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void Close()
    {
        header.text = "Game Over!";
        uiControl.TapEffect();

        subHeader.text = "Noob!";
        closeButton.onClick.RemoveListener(Close);
        eventTrigger.enabled = false;
        // With both listeners removed, neither button responds until NormalText re-adds Error1
        // after the two 2-second Invoke delays.
        continueButton.onClick.RemoveListener(Error1);
        Invoke("StopKidding", 2);
    }

    private void StopKidding()
    {
        header.text = "tap continue";
        subHeader.text = "please?";
        Invoke("NormalText", 2);
    }

    private void NormalText()
    {
        header.text = "You Won!";
        subHeader.text = "Well Played!";
        continueButton.onClick.AddListener(Error1);
    }

    private void Error1()
    {
        uiControl.TapEffect();
        closeButton.onClick.RemoveListener(Close);
        // Once the sequence starts, Close and the event trigger are off, so continue is the only
        // way forward.
        eventTrigger.enabled = false;

        contText.text = "<color=red>You</color>";
        scoreText.text = "<color=red>ERROR: ERROR</color>";

        continueButton.onClick.RemoveListener(Error1);
        // Each step removes itself and adds the next one, so a single tap advances exactly one
        // step.
        continueButton.onClick.AddListener(Error2);
        music.clip = tracks[0];
        music.Play();
    }
    private void Error2()
    {
        uiControl.TapEffect();

        subHeader.text = "<color=red>ERROR</color>";
        contText.text = "<color=red>Cannot</color>";

        continueButton.onClick.RemoveListener(Error2);
        continueButton.onClick.AddListener(Error3);
        music.clip = tracks[1];
        music.Play();
    }

    private void Error3()
    {
        uiControl.TapEffect();

        header.text = "<color=red>ERROR</color>";
        contText.text = "<color=red>Escape</color>";


        continueButton.onClick.RemoveListener(Error3);
        continueButton.onClick.AddListener(Error4);
        music.clip = tracks[2];
        music.Play();
    }
    private void Error4()
    {
        uiControl.TapEffect();

        contText.text = "<color=#9d0000>Death!</color>";

        var spriteState = new SpriteState();
        // SpriteState is a struct, so this is a copy that takes effect only when it is assigned
        // back.
        spriteState = continueButton.spriteState;
        spriteState.pressedSprite = redButtonSprite[1];
        continueButton.spriteState = spriteState;

        continueButton.GetComponent<Image>().sprite = redButtonSprite[0];

        qBoxImg.sprite = redBoxSprite;

        continueButton.onClick.RemoveListener(Error4);
        continueButton.onClick.AddListener(Error5);

        music.clip = tracks[3];
        music.Play();
    }
    private void Error5()
    {
        // Destroy finishes at the end of the frame, so the lines after it still run.
        Destroy(gameObject);
        level.StartCoroutine(level.LevelBannerDialogue());
        GameObject.FindGameObjectWithTag("Player").GetComponent<Health>().invincible = false;
    }
}
