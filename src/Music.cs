/*
 * Keeps a single background-music player alive across scene loads and plays clips picked by one
 * saved track index. Volume and track come from the PlayerPrefs keys "music" and "audioTrack".
 * Each scene load switches between the menu and in-game clip lists by scene name, and TrackChanged
 * fades out, swaps the clip and fades back in.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Music : MonoBehaviour {

    public AudioClip[] menuClips;
    public AudioClip[] inGameClips;
    public int track;

    AudioSource music;
    float curVol;
    float targetVolume;

    public bool firstOpening = true;

    static Music instance = null;
    public static Music Instance
    {
        get { return instance; }
    }
    private void Awake()
    {
        // A later copy destroys itself and returns before DontDestroyOnLoad, so only the first
        // instance survives loads.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
    // Use this for initialization
    void Start () {
        music = GetComponent<AudioSource>();
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
        Play();
    }

    public void Play()
    {
        music.volume = PlayerPrefs.GetFloat("music");
        track = PlayerPrefs.GetInt("audioTrack");
        music.clip = menuClips[track];
        music.Play();
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "MainMenu")
        {
            music.clip = menuClips[track];
            if (!music.isPlaying)
                music.Play();
        }
        if (scene.name == "1")//1 play
        {
            // The same track index is used for both menuClips and inGameClips, so both arrays need
            // more than track entries.
            music.clip = inGameClips[track];
            music.Play();
        }
        else if (scene.name == "EndScene")
        {
            music.clip = menuClips[track];
            music.Play();
        }
    }

    //change track
    public void TrackChanged()
    {
        // In 0.1 s steps, the volume fades out until the swap at 1 s, fades in until 2 s, then
        // snaps back to the saved volume. With a saved volume of 0.8, each step moves 0.08.
        InvokeRepeating("ReduceVolume", 0f, 0.1f);
        Invoke("PlayNewTrack", 1f);
        InvokeRepeating("IncreaseVolume", 1f, 0.1f);
        Invoke("StopIncreaseVolume", 2f);
        targetVolume = PlayerPrefs.GetFloat("music");
    }

    void ReduceVolume()
    {
        music.volume -= targetVolume / 10;
    }

    void PlayNewTrack()
    {
        // Forced to zero however many fade-out steps ran before the swap.
        music.volume = 0f;
        CancelInvoke("ReduceVolume");
        music.clip = menuClips[track];
        music.Play();
    }

    void IncreaseVolume()
    {
        music.volume += targetVolume / 10;
    }

    void StopIncreaseVolume()
    {
        CancelInvoke("IncreaseVolume");
        music.volume = PlayerPrefs.GetFloat("music");
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
}
