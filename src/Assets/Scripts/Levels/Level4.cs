/*
 * Runs level 4 as a series of enemy waves driven from Update. Each frame it compares the
 * ScoreHolder's death and spawn counters, and once deaths catch up and 3 seconds have passed since
 * Start, it advances the wave index and calls Wave. Each wave zeroes both counters, sets the spawn
 * counter to the number of deaths it waits for, and asks the Spawner on the same object to place
 * enemies, power-ups or a boss. Wave 7 hides the stars and ambient spawning and spawns the boss
 * after a delay. Wave 8 records the new highest level, restores the background and hands control
 * to Level5 by switching which component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level4 : MonoBehaviour
{

    /// <summary>
    /// Found by tag in Start. Its spawnCounter and deathCounter are the state that gates wave
    /// progress, and this class only resets them or raises the spawn target.
    /// </summary>
    ScoreHolder scoreHolder;
    Spawner spawner;
    Text levelBanner;
    /// <summary>
    /// Wave index. It starts at 0 and is incremented before each Wave call, so the first call runs
    /// wave 1; values past 8 match no branch.
    /// </summary>
    int n;


    /// <summary>
    /// Never changed, so t passes true and !t passes false to the Spawner calls.
    /// </summary>
    bool t = true;

    /// <summary>
    /// Seconds since Start. It is never reset, so the 3-second hold only delays the first wave of
    /// this level.
    /// </summary>
    float time;


    /// <summary>
    /// Gets the ScoreHolder from the object tagged ScoreText and the Spawner from this object. Both
    /// must exist, or the later calls on them throw null reference errors.
    /// </summary>
    void Start()
    {

        scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();
        spawner = gameObject.GetComponent<Spawner>();

        scoreHolder.levelText.text = "04";

        //Puts a level title on the screen
        levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
        levelBanner.text = "Level 4";
        levelBanner.GetComponent<Animator>().SetTrigger("Flash");

        // Turns on ambient spawning and stars at stage 2 as this level's background.
        spawner.runAmbient = true;
        spawner.Stars(true);
        spawner.ambientStage = 2;




        spawner.helpLevel.text = "Level 4";
        spawner.helpText.text = " -No help for this level";

      
    }

    /// <summary>
    /// Polls every frame. For example, after wave 1 sets spawnCounter to 7, nothing happens until
    /// deathCounter reaches 7; then n becomes 2 and wave 2 runs on that same frame.
    /// </summary>
    void Update()
    {


        time += Time.deltaTime;

        //Checks to see if all wave enemys are dead, then progresses to the next wave
        Debug.Log("deathcounter= " + scoreHolder.deathCounter + "  Spawn " + scoreHolder.spawnCounter);

        // Using >= rather than == still advances the wave if more deaths are counted than the
        // target.
        if (scoreHolder.deathCounter >= scoreHolder.spawnCounter && time > 3f)
        {
            n++;
            Wave();
        }
    }

    /// <summary>
    /// Runs the branch that matches n. Each branch calls ResetCounter first, so deaths from the
    /// previous wave do not count toward the new one, and then adds its own target.
    /// </summary>
    void Wave()
    {
        ///1st wave, 6 axes and a powerup
        if (n == 1)
        {
            Debug.Log("wave 1");

            ResetCounter();
            // The wave ends only once deathCounter reaches this fixed number.
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 7;

            //Indian window
            spawner.Spawn(spawner.Enemys[7], 1.1f, 1.27f, 9f, !t);
            spawner.Spawn(spawner.Enemys[7], 1.2f, 1.27f, 9f, !t);
            spawner.Spawn(spawner.Enemys[7], 1.29f, 1.27f, 9f, !t);
            spawner.Spawn(spawner.Enemys[7], 1.38f, 1.27f, 9f, !t);
            spawner.Spawn(spawner.Enemys[7], 1.48f, 1.27f, 9f, !t);
            spawner.Spawn(spawner.Enemys[7], 1.58f, 1.27f, 9f, !t);

            //powerup
            spawner.powerUp(spawner.powerUpObj, 1.1f, 1.65f, 1, 6f);
        }
        ///2nd wave, X UFOs
        if (n == 2)
        {
            Debug.Log("wave 2");
            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 6;

            //Indian window
            spawner.Spawn(spawner.Enemys[7], 1.1f, 1.31f, 7f, 300f, 4f, t, 0f);
            spawner.Spawn(spawner.Enemys[7], 1.25f, 1.31f, 7f, 300f, 4f, t, 0.4f);
            spawner.Spawn(spawner.Enemys[7], 1.4f, 1.31f, 7f, 300f, 4f, t, 0.8f);

            //refelcted window
            spawner.Spawn(spawner.Enemys[7], 1.6f, 2.1f, 7f, 300f, 6f, t, 0f);
            spawner.Spawn(spawner.Enemys[7], 1.75f, 2.1f, 7f, 300f, 6f, t, 0.4f);
            spawner.Spawn(spawner.Enemys[7], 1.9f, 2.1f, 7f, 300f, 6f, t, 0.8f);

        }
        ///3rd wave, X big rocks
        if (n == 3)
        {
            Debug.Log("wave 3");

            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 5;

            //straight across, up left
            spawner.Spawn(spawner.Enemys[3], 1.1f, 1.2f, 6f, !t);
            spawner.Spawn(spawner.Enemys[3], 1.3f, 1.4f, 6f, !t);
            spawner.Spawn(spawner.Enemys[3], 1.8f, 2f, 6f, !t);
            spawner.Spawn(spawner.Enemys[3], 2.2f, 1.22f, 6f, !t);
            spawner.Spawn(spawner.Enemys[3], 2.5f, 2.2f, 6f, !t);

        }
        ///4th wave, x axes and powerup
        if (n == 4)
        {
            Debug.Log("wave 4");

            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 11;

            //Curve
            spawner.Spawn(spawner.Enemys[7], 1.2f, 1.65f, 2.5f, 400f, 9f, t, 0f);
            spawner.Spawn(spawner.Enemys[7], 1.4f, 1.65f, 2.5f, 400f, 9f, !t, 0.4f);
            spawner.Spawn(spawner.Enemys[7], 1.6f, 1.65f, 2.5f, 400f, 9f, t, 0.8f);
            //straight line
            spawner.Spawn(spawner.Enemys[3], 1.1f, 1.65f, 9f, !t);
            spawner.Spawn(spawner.Enemys[3], 1.3f, 1.65f, 9f, !t);
            spawner.Spawn(spawner.Enemys[3], 1.5f, 1.65f, 9f, !t);
            spawner.Spawn(spawner.Enemys[3], 1.7f, 1.65f, 9f, !t);
            //other direction
            spawner.Spawn(spawner.Enemys[7], 1.2f, 1.65f, -2.5f, 400f, 9f, t, 0f);
            spawner.Spawn(spawner.Enemys[7], 1.4f, 1.65f, -2.5f, 400f, 9f, !t, 0.4f);
            spawner.Spawn(spawner.Enemys[7], 1.6f, 1.65f, -2.5f, 400f, 9f, t, 0.8f);

            //powerup
            spawner.powerUp(spawner.powerUpObj, 1.85f, 1.65f, 0, 9f);

        }
        ///5th wave, x ballon bombs
        if (n == 5)
        {
            Debug.Log("wave 5");

            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 5;

            //Straight
            spawner.Spawn(spawner.Special[1], 1.1f, 1.3f, 30f, !t);
            spawner.Spawn(spawner.Special[1], 1.3f, 1.5f, 30f, !t);
            spawner.Spawn(spawner.Special[1], 1.5f, 1.8f, 30f, !t);
            //Reflect
            spawner.Spawn(spawner.Special[1], 1.62f, 1.7f, 30f, !t);

            //Heart
            spawner.Spawn(spawner.Special[4], 1.69f, 1.7f, 30f, !t);



        }
        ///6th wave, small rocks and fairys
        if (n == 6)
        {
            Debug.Log("wave 6");

            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 8;

           //Small Rocks, each followed by a fairy
            spawner.Spawn(spawner.Enemys[5], 1.2f, 1.65f, 17f, !t);
            spawner.Spawn(spawner.Special[4], 1.27f, 1.65f, 17f, !t);
            spawner.Spawn(spawner.Enemys[5], 1.4f, 1.35f, 17f, !t);
            spawner.Spawn(spawner.Special[4], 1.47f, 1.35f, 17f, !t);
            spawner.Spawn(spawner.Enemys[5], 1.6f, 2f, 17f, !t);
            spawner.Spawn(spawner.Special[4], 1.67f, 2f, 17f, !t);
            spawner.Spawn(spawner.Enemys[5], 1.8f, 1.45f, 17f, !t);
            spawner.Spawn(spawner.Special[4], 1.87f, 1.45f, 17f, !t);


        }
        ///7th wave, alien boss!
        if (n == 7)
        {
            Debug.Log("Boss Wave");

            ResetCounter();
            // Only one death is awaited. The boss appears 2 seconds later, and until then
            // deathCounter stays 0, so Update cannot move on.
            scoreHolder.spawnCounter++;

            //Sets the banner with the wave type
            levelBanner.text = "Boss Wave";
            levelBanner.GetComponent<Animator>().SetTrigger("Flash");

            // Background stars and ambient spawning are switched off for the boss fight and
            // switched back on in wave 8.
            spawner.Stars(false);
            spawner.runAmbient = false;
            // Invoke finds the method by its name string, so renaming Boss breaks this call
            // without a compile error.
            Invoke("Boss", 2f);
        }
        ///Next specific level
        if (n == 8)
        {
            // Because && binds tighter than ||, this compares 5 against the cloud MaxLevel when
            // cloud saves are active, and otherwise against the local PlayerPrefs value, which is
            // 0 when the key is missing. Example: on a first local run 5 > 0, so 5 is stored.
            if (CloudSave.IsCloudActive && 5 > CloudSave.MaxLevel || !CloudSave.IsCloudActive && 5 >
            PlayerPrefs.GetInt("MaxLevel"))
            {
                // Both stores are written, whichever one was compared, so local and cloud values
                // stay in step.
                PlayerPrefs.SetInt("MaxLevel", 5);
                CloudSave.SetMaxLevel(5);

                if (Social.localUser.authenticated)
                {
                    // Reports 50 percent progress on an achievement through Unity's Social API,
                    // only when the player is signed in; the result passed to the callback is not
                    // used.
                    Social.ReportProgress("CgkI6KeZsMYIEAIQBw", 50f, (bool success) =>
                    {
                    });

                }
            }


            spawner.Stars(true);

            spawner.runAmbient = true;


            // Zeroes the counters, so Level5 starts with deaths equal to spawns and launches its
            // first wave once its own 3-second hold ends.
            ResetCounter();

            Debug.Log("Level 5");

            // Disabling this component stops its Update, so no more wave checks run here. Enabling
            // Level5 runs its Start if it has not started before, and then its Update every frame.
            this.GetComponent<Level4>().enabled = false;
            this.GetComponent<Level5>().enabled = true;

        }



    }


    void Boss()
    {
        // Called by Invoke from wave 7. This spawn is the single death that wave 7 waits for.
        spawner.Boss_1(spawner.Bosses[3], 1.6f, 1.65f, 5f, 300f, 4f);
    }


    /// <summary>
    /// Callers add the new wave's target after this call, and the order matters. Resetting after
    /// setting the target would leave 0 &gt;= 0, and the next frame would start the following wave
    /// at once.
    /// </summary>
    void ResetCounter()
    {

        scoreHolder.spawnCounter = 0;
        scoreHolder.deathCounter = 0;
    }



}
