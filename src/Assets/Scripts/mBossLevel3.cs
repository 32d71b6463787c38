/*
 * Runs the final boss level. Start looks up the music, score, banner and spawner objects. It shows
 * a FalseEndBox the first time, otherwise it starts the intro dialogue, and it shuffles the order
 * of five taunts. The intro and each RestartLevel flash three banner words one second apart and
 * then spawn the boss. The spawned boss gets a reference back to this level. RestartLevel destroys
 * the previous boss first, and BossDeath shows two closing words and creates the end portal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mBossLevel3 : MonoBehaviour
{
    ScoreHolder scoreHolder;
    Spawner spawner;
    /// <summary>
    /// Starts at -1 so the first RestartLevel advances it to index 0.
    /// </summary>
    int dialogueCount = -1;
    Text levelBanner;

    public GameObject endPortal;

    string[] lineA = new string[5];
    string[] lineB = new string[5];
    string[] lineC = new string[5];

    /// <summary>
    /// A shuffled order of 0–4 that picks the taunt shown on each restart.
    /// </summary>
    int[] randomNumbers = new int[5];

    GameObject boss;
    public GameObject falseEndBox;
    public bool playerDead;



    Button revive;
    Animator LBanim;

    public AudioClip[] tracks;
    AudioSource music;

    public shootButton pwrB1, pwrB2, pwrB3;
    

    void Start()
    {
        music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();
        spawner = gameObject.GetComponent<Spawner>();

        scoreHolder.levelText.text = "End";
        levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
        LBanim = levelBanner.GetComponent<Animator>();

        spawner.helpLevel.text = "<color=red>Death</color>";
        spawner.helpText.text = " -<color=red>ERROR</color>";

        spawner.Stars(false);

        // The box appears only while the PlayerPrefs flag is 0. It receives this level as a
        // reference, and the intro dialogue is not started here in that case.
        if (PlayerPrefs.GetInt("falseEndBox") == 0)
        {
            GameObject box = Instantiate(falseEndBox, GameObject.FindGameObjectWithTag("GameController").GetComponent<Transform>());
            box.GetComponent<FalseEndBox>().level = this;
            transform.SetAsLastSibling();
            PlayerPrefs.SetInt("falseEndBox", 1);
        }
        else
        {
            StartCoroutine(LevelBannerDialogue());
        }

        pwrB1.enemyDisable = pwrB2.enemyDisable = pwrB3.enemyDisable = true;
        
        // Create a list of integers
        List<int> generatedNumbers = new List<int>(5);

        // Populate the list with the numbers 0-4
        for (int i = 0; i < 5; i++)
        {
            generatedNumbers.Add(i);
        }

        // Generate 5 random numbers
        for (int i = 0; i < randomNumbers.Length; i++)
        {
            // Pick a random number from the list
            int index = Random.Range(0, generatedNumbers.Count);
            // Draws of 2,0,2,1,0 from the shrinking list give the order 2,0,4,3,1, so each taunt
            // index appears once.
            randomNumbers[i] = generatedNumbers[index];

            // Remove the number from the list so it won't be picked again
            generatedNumbers.RemoveAt(index);
            Debug.Log(randomNumbers[i]);
        }
        lineA[0] = "Wanna";
        lineB[0] = "Die";
        lineC[0] = "Again?";

        lineA[1] = "What";
        lineB[1] = "A";
        lineC[1] = "Waste!";

        lineA[2] = "Revive";
        lineB[2] = "Die";
        lineC[2] = "Repeat!";

        lineA[3] = "Come";
        lineB[3] = "To";
        lineC[3] = "Me!";

        lineA[4] = "None";
        lineB[4] = "Escapes";
        lineC[4] = "Death!";
    }

    public IEnumerator RestartLevel()
    {
        // Wraps after five restarts. With order 2,0,4,3,1 the first restart shows Revive, Die,
        // Repeat!, and the sixth restart shows them again.
        dialogueCount = (dialogueCount + 1) % randomNumbers.Length;
        // The old boss is removed at once, and the new boss appears only after the two one-second
        // waits.
        DeleteBoss();
        LBanim.SetTrigger("EndFlash");
        levelBanner.text = lineA[randomNumbers[dialogueCount]];
        yield return new WaitForSeconds(1f);
        LBanim.SetTrigger("EndFlash");
        levelBanner.text = lineB[randomNumbers[dialogueCount]];
        yield return new WaitForSeconds(1f);
        LBanim.SetTrigger("EndFlash");
        levelBanner.text = lineC[randomNumbers[dialogueCount]];
        
        SpawnBoss();
    }

    public IEnumerator LevelBannerDialogue()
    {        
        levelBanner.text = "Face";
        LBanim.SetTrigger("EndFlash");
        // Started by name, so the music runs alongside the dialogue instead of delaying it.
        StartCoroutine("MusicCo");
        yield return new WaitForSeconds(1f);
        levelBanner.text = "Your";
        LBanim.SetTrigger("EndFlash");
        yield return new WaitForSeconds(1f);
        levelBanner.text = "Death!";
        LBanim.SetTrigger("EndFlash");
        SpawnBoss();
    }

    IEnumerator MusicCo()
    {
        music.clip = tracks[0];
        music.Play();
        // Unscaled wait, so Time.timeScale does not stretch it; tracks[1] starts after three
        // lengths of tracks[0].
        yield return new WaitForSecondsRealtime(tracks[0].length * 3f);        
        music.clip = tracks[1];
        music.Play();
    }

    void DeleteBoss()
    {
        Destroy(boss);
    }

    void SpawnBoss()
    {
        spawner.Boss_final(spawner.MegaBoss[2], 1.03f, 1f);
        // ReturnSpawn's result is kept so DeleteBoss can destroy it later. It needs a MegaBoss3
        // component, or the level assignment throws.
        boss = spawner.ReturnSpawn();
        boss.GetComponent<MegaBoss3>().level = this;
        spawner.Stars(false);
    }

    public IEnumerator BossDeath()
    {
        LBanim.SetTrigger("EndFlash");
        levelBanner.text = "Not";
        yield return new WaitForSeconds(1f);
        LBanim.SetTrigger("EndFlash");
        levelBanner.text = "Possible...";
        // Unlike the other dialogues, no boss is spawned; the portal is created at the prefab's
        // own position.
        Instantiate(endPortal);
    }
}
