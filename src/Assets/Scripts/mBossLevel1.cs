/*
 * Runs the MegaBoss stage. Start labels the level, flashes the banner, fills the help panel, shows
 * the help object and spawns the boss three seconds later. While this component is enabled, it
 * zeroes the ScoreHolder spawn and death counters every frame. ChangeLevel hands control to
 * mBossLevel2 on the same object, and BossSummon spawns a batch of escort enemies.
 */
using UnityEngine;
using UnityEngine.UI;

public class mBossLevel1 : MonoBehaviour
{
    public ScoreHolder scoreHolder;
    public Spawner spawner;
    int n;
    Text levelBanner;
    /// <summary>
    /// t is never changed, so every !t argument in BossSummon passes false.
    /// </summary>
    bool t = true;
    public GameObject useHelp;
    
    void Start()
    {
        scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();             
        spawner = gameObject.GetComponent<Spawner>();

        scoreHolder.levelText.text = "Mega";

        levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
        levelBanner.text = "MegaBoss";
        levelBanner.GetComponent<Animator>().SetTrigger("Flash");

        levelBanner.enabled = true;

        spawner.helpLevel.text = "MegaBoss";
        spawner.helpText.text = " -Can only be damaged at the <color=red>CORE</color>\n -When fully charged, fires a <color=red>LASER</color>,  1st time it <color=red>LASER</color> starts from centre to bottom. 2nd time its from centre to top...and vice versa. \n -Also fires a Disable Beam to disable your shooting";

        Invoke("SpawnBoss", 3f);

        useHelp.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Because both counters are reset every frame, they read 0 while this stage runs.
        // mBossLevel2 compares these same counters when it takes over.
        scoreHolder.spawnCounter = 0;
        scoreHolder.deathCounter = 0;
    }

    void SpawnBoss()
    {        
        spawner.Boss_final(spawner.MegaBoss[0], 1.1f, 1.65f);

    }

    public void ChangeLevel()
    {
        //Unlock Level2
        int level;

        if (CloudSave.IsCloudActive) level = CloudSave.MaxLevel;
        else level = PlayerPrefs.GetInt("MaxLevel");

        // This only ever raises the stored level: a player already at 12 keeps 12. Both the cloud
        // store and the local store are written, whichever one was read.
        if (10 > level)
        {
            CloudSave.SetMaxLevel(10);
            PlayerPrefs.SetInt("MaxLevel", 10);
        }

        // The next stage starts when this component is turned off and mBossLevel2 is turned on.
        // mBossLevel2's Start runs on its first enable, and this Update stops resetting the
        // counters that mBossLevel2 reads.
        gameObject.GetComponent<mBossLevel1>().enabled = false;
        gameObject.GetComponent<mBossLevel2>().enabled = true;
    }


    public void BossSummon()
    {
        // Eight pairs follow, with the first argument rising from 1.1 to 1.8 in steps of 0.1. Each
        // Enemys[3] call switches its last argument between 0 and 1.
        spawner.Spawn(spawner.Enemys[5], 1.1f, 2.5f, 10f, !t);
        spawner.Spawn(spawner.Enemys[3], 1.1f, 1.45f, 4, 300f, 10f, !t, 0f);
        spawner.Spawn(spawner.Enemys[5], 1.2f, 2.5f, 10f, !t);
        spawner.Spawn(spawner.Enemys[3], 1.2f, 1.45f, 4, 300f, 10f, !t, 1f);
        spawner.Spawn(spawner.Enemys[5], 1.3f, 2.5f, 10f, !t);
        spawner.Spawn(spawner.Enemys[3], 1.3f, 1.45f, 4, 300f, 10f, !t, 0f);
        spawner.Spawn(spawner.Enemys[5], 1.4f, 2.5f, 10f, !t);
        spawner.Spawn(spawner.Enemys[3], 1.4f, 1.45f, 4, 300f, 10f, !t, 1f);
        spawner.Spawn(spawner.Enemys[5], 1.5f, 2.5f, 10f, !t);
        spawner.Spawn(spawner.Enemys[3], 1.5f, 1.45f, 4, 300f, 10f, !t, 0f);
        spawner.Spawn(spawner.Enemys[5], 1.6f, 2.5f, 10f, !t);
        spawner.Spawn(spawner.Enemys[3], 1.6f, 1.45f, 4, 300f, 10f, !t, 1f);
        spawner.Spawn(spawner.Enemys[5], 1.7f, 2.5f, 10f, !t);
        spawner.Spawn(spawner.Enemys[3], 1.7f, 1.45f, 4, 300f, 10f, !t, 0f);
        spawner.Spawn(spawner.Enemys[5], 1.8f, 2.5f, 10f, !t);
        spawner.Spawn(spawner.Enemys[3], 1.8f, 1.45f, 4, 300f, 10f, !t, 1f);
    }

}
