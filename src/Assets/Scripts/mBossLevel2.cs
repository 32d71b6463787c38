/*
 * Runs the final-boss stage after mBossLevel1 enables it. Start labels the level and banner, fills
 * the help panel, turns the stars off and shows the help object. Update advances a wave number
 * once three seconds have passed and the death count equals the spawn count. ChangeLevel raises
 * the stored max level to 11, enables mBossLevel3 and turns the stars back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class mBossLevel2 : MonoBehaviour
{
    ScoreHolder scoreHolder;
    Spawner spawner;   
    float time;
    int n;
    Text levelBanner;
    public GameObject useHelp;

    void Start()
    {
        scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();
        spawner = gameObject.GetComponent<Spawner>();

        scoreHolder.levelText.text = "Final";
        levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
        levelBanner.text = "Final Boss";
        spawner.helpLevel.text = "Final Boss";
        spawner.helpText.text = " -Laser Traps of this Boss can be broken by damaging the top or bottom boxes by using opponent Heat Seeker";

        levelBanner.GetComponent<Animator>().SetTrigger("Flash");
        spawner.Stars(false);
        useHelp.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // mBossLevel1 leaves both counters at 0, so the check passes once three seconds are up. n
        // then rises on every frame the counts match, but Wave acts only when n is 1, so later
        // matches spawn nothing.
        if (scoreHolder.deathCounter == scoreHolder.spawnCounter && time > 3f)
        {
            n++;            
            Wave();            
        }
    }

    public void ChangeLevel()
    {
        //Unlock Level3
        int level;

        if (CloudSave.IsCloudActive) level = CloudSave.MaxLevel;
        else level = PlayerPrefs.GetInt("MaxLevel");

        // This uses the same raise-only rule as the previous stage, here with 11.
        if (11 > level)
        {
            PlayerPrefs.SetInt("MaxLevel", 11);
            CloudSave.SetMaxLevel(11);
        }


        gameObject.GetComponent<mBossLevel2>().enabled = false;
        gameObject.GetComponent<mBossLevel3>().enabled = true;
        spawner.Stars(true);
    }

    void Wave()
    {
        if (n == 1)
        {
            Debug.Log("Boss");
            spawner.Boss_final(spawner.MegaBoss[1], 1.16f, 1.65f);            
        }
    }
}
