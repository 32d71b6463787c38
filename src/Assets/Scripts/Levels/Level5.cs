/*
 * Runs level 5 with the same wave loop as Level4. Update waits until the ScoreHolder's death count
 * reaches its spawn count and 3 seconds have passed since Start, then advances the wave index.
 * Wave then zeroes the counters, sets a new target and spawns that wave through the Spawner on the
 * same object. Waves 2 and 7 use Boss_1 for a single large enemy, and wave 8 flashes a boss banner
 * and spawns the boss 2.5 seconds later. Wave 9 records level 6 as reached, turns the stars back
 * on and passes control to Level6 by switching which component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level5 : MonoBehaviour
{

    ScoreHolder scoreHolder;
    Spawner spawner;
    Text levelBanner;
    /// <summary>
    /// Wave index. It is incremented before Wave, so branches 1 through 9 run in order, one for
    /// each completed wave.
    /// </summary>
    int n;


    /// <summary>
    /// Never changed, so t and !t pass true and false to the Spawner.
    /// </summary>
    bool t = true;

    /// <summary>
    /// Starts at 0 when this component starts. Even though Level4 leaves both counters at 0, wave 1
    /// still waits 3 seconds.
    /// </summary>
    float time;


    /// <summary>
    /// Start does not call spawner.Stars, so the stars keep the state Level4 left, which its last
    /// wave set to on.
    /// </summary>
    void Start()
    {

        scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();
        spawner = gameObject.GetComponent<Spawner>();

        scoreHolder.levelText.text = "05";

        //Puts a level title on the screen
        levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
        levelBanner.text = "Level 5";
        levelBanner.GetComponent<Animator>().SetTrigger("Flash");

        spawner.runAmbient = true;
        // Ambient spawning stays on, now at stage 5.
        spawner.ambientStage = 5;




        spawner.helpLevel.text = "Level 5";
        spawner.helpText.text = " -No help for this level";

      
    }

    /// <summary>
    /// Uses the same gate as Level4. For example, after wave 2 sets spawnCounter to 10, ten deaths
    /// must be counted before wave 3 starts.
    /// </summary>
    void Update()
    {


        time += Time.deltaTime;

        //Checks to see if all wave enemys are dead, then progresses to the next wave
        Debug.Log("deathcounter= " + scoreHolder.deathCounter + "  Spawn " + scoreHolder.spawnCounter);

        if (scoreHolder.deathCounter >= scoreHolder.spawnCounter && time > 3f)
        {
            n++;
            Wave();
        }
    }

    void Wave()
    {
        ///1st wave, 6 drones
        if (n == 1)
        {
            Debug.Log("wave 1");

            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 6;

            //Drones
            spawner.Spawn(spawner.Enemys[8], 1.1f, 2.5f, 5f, 0f);
            spawner.Spawn(spawner.Enemys[8], 1.15f, 2.5f, 5f, 0f);
            spawner.Spawn(spawner.Enemys[8], 1.2f, 2.5f, 5f, 0f);
            spawner.Spawn(spawner.Enemys[8], 1.25f, 2.5f, 5f, 0f);
            spawner.Spawn(spawner.Enemys[8], 1.3f, 2.5f, 5f, 0f);
            spawner.Spawn(spawner.Enemys[8], 1.35f, 2.5f, 5f, 0f);

        }
        ///2nd wave, drones and bob
        if (n == 2)
        {
            Debug.Log("wave 2");
            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 10;

            //Drones
            spawner.Spawn(spawner.Enemys[8], 1.1f, 2.5f, 7f, 0f);
            spawner.Spawn(spawner.Enemys[8], 1.15f, 2.5f, 7f, 0f);
            spawner.Spawn(spawner.Enemys[8], 1.2f, 2.5f, 7f, 0f);

            //Drones
            spawner.Spawn(spawner.Enemys[8], 1.3f, 1.2f, 7f, .8f);
            spawner.Spawn(spawner.Enemys[8], 1.4f, 1.2f, 7f, .8f);
            spawner.Spawn(spawner.Enemys[8], 1.5f, 1.2f, 7f, .8f);
            spawner.Spawn(spawner.Enemys[8], 1.6f, 1.2f, 7f, .8f);
            spawner.Spawn(spawner.Enemys[8], 1.7f, 1.2f, 7f, .8f);
            spawner.Spawn(spawner.Enemys[8], 1.8f, 1.2f, 7f, .8f);

            //bob
            spawner.Boss_1(spawner.Special[0], 1.4f, 1.65f, 4f, 200f, 6f);

        }
        ///3rd wave,blue arrows with reflecting mom ships
        if (n == 3)
        {
            Debug.Log("wave 3");

            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 6;

            //Straight
            spawner.Spawn(spawner.Enemys[6], 1.2f, 1.65f, 2.5f, 400f, 7f, t, 0f);
            spawner.Spawn(spawner.Enemys[6], 1.4f, 1.65f, -2.5f, 400f, 7f, t, 0f);
            spawner.Spawn(spawner.Enemys[6], 1.6f, 1.65f, 2.5f, 400f, 7f, t, 0f);
            spawner.Spawn(spawner.Enemys[6], 1.8f, 1.65f, -2.5f, 400f, 7f, t, 0f);
            spawner.Spawn(spawner.Enemys[6], 2f, 1.65f, 2.5f, 400f, 7f, t, 0f);
            spawner.Spawn(spawner.Enemys[6], 2.2f, 1.65f, -2.5f, 400f, 7f, t, 0f);

        }
        ///4th wave, 6 capsules
        if (n == 4)
        {
            Debug.Log("wave 4");

            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 6;

            //6 Capsules
            spawner.Spawn(spawner.Enemys[9], 1.2f, 1.35f, 5f, !t);
            spawner.Spawn(spawner.Enemys[9], 1.1f, 1.65f, 5f, !t);
            spawner.Spawn(spawner.Enemys[9], 1.2f, 2.1f, 5f, !t);
            spawner.Spawn(spawner.Enemys[9], 1.6f, 1.35f, 5f, !t);
            spawner.Spawn(spawner.Enemys[9], 1.5f, 1.65f, 5f, !t);
            spawner.Spawn(spawner.Enemys[9], 1.6f, 2.1f, 5f, !t);


        }
        ///5th wave, lines from both sides
        if (n == 5)
        {
            Debug.Log("wave 5");

            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 10;

            //straight, lines
            spawner.Spawn(spawner.Enemys[1], 1.1f, 1.65f, 2.5f, 600f, 6f, !t, 0f);
            spawner.Spawn(spawner.Enemys[1], 1.1f, 1.65f, -2.5f, 600f, 6f, !t, 0f);

            spawner.Spawn(spawner.Enemys[1], 1.3f, 1.65f, 2.5f, 600f, 6f, !t, .2f);
            spawner.Spawn(spawner.Enemys[1], 1.3f, 1.65f, -2.5f, 600f, 6f, !t, .2f);

            spawner.Spawn(spawner.Enemys[1], 1.5f, 1.65f, 2.5f, 600f, 6f, !t, .4f);
            spawner.Spawn(spawner.Enemys[1], 1.5f, 1.65f, -2.5f, 600f, 6f, !t, .4f);

            spawner.Spawn(spawner.Enemys[1], 1.7f, 1.65f, 2.5f, 600f, 6f, !t, .6f);
            spawner.Spawn(spawner.Enemys[1], 1.7f, 1.65f, -2.5f, 600f, 6f, !t, .6f);

            spawner.Spawn(spawner.Enemys[1], 1.9f, 1.65f, 2.5f, 600f, 6f, !t, .8f);
            spawner.Spawn(spawner.Enemys[1], 1.9f, 1.65f, -2.5f, 600f, 6f, !t, .8f);

        }
        ///6th wave, capsule, reflecting blues and curves
        if (n == 6)
        {
            Debug.Log("wave 6");

            ResetCounter();
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 6;

            //Capsules
            spawner.Spawn(spawner.Enemys[9], 1.1f, 1.35f, 5f, !t);
            spawner.Spawn(spawner.Enemys[9], 1.2f, 1.65f, 5f, !t);

            //curve
            spawner.Spawn(spawner.Enemys[9], 1.5f, 1.65f, 6f, 600f, 5f, !t, 0f);
            spawner.Spawn(spawner.Enemys[9], 1.8f, 2.1f, -6f, 600f, 5f, !t, 0f);
            //blues
            spawner.Spawn(spawner.Enemys[9], 2f, 1.3f, 6f, 600f, 5f, !t, .2f);
            //powerup
            spawner.powerUp(spawner.powerUpObj, 1.25f, 1.3f,2, 5f);

        }
        ///7th wave, spiral cyclone!
        if (n == 7)
        {
            Debug.Log("wave 7");

            ResetCounter();
            // The target is 1, so only the Boss_1 spawn below must die.
            scoreHolder.spawnCounter = scoreHolder.spawnCounter+1;

            // Stars and ambient spawning are turned off here, one wave before the boss, and wave 8
            // leaves them off.
            spawner.Stars(false);
            spawner.runAmbient = false;


            spawner.Boss_1(spawner.Special[2], 1.4f, 1.65f, 6f, 200f, 4f);
        }
        ///8th wave, boss!
        if (n == 8)
        {
            Debug.Log("Boss Wave");

            ResetCounter();
            scoreHolder.spawnCounter++;

            //Sets the banner with the wave type
            levelBanner.text = "Boss Wave";
            levelBanner.GetComponent<Animator>().SetTrigger("Flash");


            // Invoke calls Boss by name after 2.5 seconds. Meanwhile deathCounter stays 0, so
            // Update keeps waiting on the target of 1.
            Invoke("Boss",2.5f);
        }
        ///Next specific level
        if (n == 9)
        {
            // Same check as in Level4, but with 6. The cloud value decides when cloud saves are
            // active; otherwise the local PlayerPrefs value decides, which is 0 if unset.
            if (CloudSave.IsCloudActive && 6 > CloudSave.MaxLevel || !CloudSave.IsCloudActive && 6 >
              PlayerPrefs.GetInt("MaxLevel"))
            {
                PlayerPrefs.SetInt("MaxLevel", 6);
                CloudSave.SetMaxLevel(6);

                if (Social.localUser.authenticated)
                {
                    // Reports 62.5 percent on the same achievement id that Level4 uses, only for a
                    // signed-in user.
                    Social.ReportProgress("CgkI6KeZsMYIEAIQBw", 62.5f, (bool success) =>
                    {
                    });

                }
            }


            // Stars come back on for Level6. runAmbient is not set here, so it stays as wave 7
            // left it.
            spawner.Stars(true);

            ResetCounter();

            Debug.Log("Level 6");

            // Hands over to Level6 the same way Level4 hands over to this class. The counters were
            // zeroed just above, so the next level starts with them equal.
            this.GetComponent<Level5>().enabled = false;
            this.GetComponent<Level6>().enabled = true;

        }



    }


    /// <summary>
    /// Called by Invoke from wave 8. The boss from Bosses[4] goes through Boss_5, unlike the Boss_1
    /// calls elsewhere in this level.
    /// </summary>
    void Boss()
    {
        spawner.Boss_5(spawner.Bosses[4], 1.1f, 1.65f, 4.2f, 300f, 4.2f);
    }


    /// <summary>
    /// Sets both counters to 0, so deaths still arriving from the previous wave are dropped. Wave
    /// branches call this before adding their target.
    /// </summary>
    void ResetCounter()
    {

        scoreHolder.spawnCounter = 0;
        scoreHolder.deathCounter = 0;
    }



}
