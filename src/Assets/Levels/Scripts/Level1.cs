/*
 * Runs level one as a sequence of waves. Start links the shared ScoreHolder and this object's
 * Spawner, shows the banner and help, and evens out the counters. Update then calls Wave each time
 * ScoreHolder's deaths catch up with its spawn count. Each wave resets both counters, adds the
 * number of objects it spawns, then spawns them, so the next wave waits for that many deaths. The
 * seventh call records the level 2 unlock and hands control to Level2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class Level1 : MonoBehaviour {

	private ScoreHolder scoreHolder;
	private Spawner spawner;
	/// <summary>
	/// Never reassigned, so t and !t below always pass true and false.
	/// </summary>
	private bool t = true;
	private Text levelBanner;
	private int n;
    private float time;
    public GameObject useHelp;

	
	void Start () {
		scoreHolder = GameObject.FindGameObjectWithTag ("ScoreText").GetComponent<ScoreHolder>();
		spawner = gameObject.GetComponent<Spawner>();

		scoreHolder.levelText.text = "01";
		levelBanner = GameObject.FindGameObjectWithTag ("levelBanner").GetComponent<Text>();	
		levelBanner.text = "Level 1";
		levelBanner.GetComponent<Animator> ().SetTrigger ("Flash");

        // Making the counters equal lets Update's deaths-versus-spawns test pass, so wave 1 starts
        // as soon as three seconds have passed, whatever counts were left over.
        scoreHolder.deathCounter = scoreHolder.spawnCounter;

		spawner.ambientStage = -1;
        spawner.helpLevel.text = "Level 1";
        spawner.helpText.text = " -Arrow keys to move\n -Shoot button to...shoot ofcource\n -Hold Shoot to activate special power of current spaceship\n -Kill the level boss to proceed to next level";
        useHelp.SetActive(true);
    }

	void Update () {
        // time is never reset, so the three-second wait only delays the first wave; after that,
        // only the counters decide.
        time += Time.deltaTime;

        if (scoreHolder.deathCounter >= scoreHolder.spawnCounter && time > 3)
        {
            n++;
            Wave();
        }

    }

	/// <summary>
	/// n rises by exactly one per call, so at most one branch runs each time; mixing if and else if
	/// changes nothing.
	/// </summary>
	private void Wave()
    {				
		if (n == 1) {
			Debug.Log ("wave1");
			ResetCounter ();
			// Four matches the four Spawn calls below; a different number would end the wave early
			// or stall it.
			scoreHolder.spawnCounter += 4;
			spawner.Spawn (spawner.Enemys[0], 1.10f, 1.25f, 12, !t);
			spawner.Spawn (spawner.Enemys[0], 1.10f, 1.5f, 12, !t);
			spawner.Spawn (spawner.Enemys[0], 1.10f, 1.85f, 12, !t);
			spawner.Spawn (spawner.Enemys[0], 1.10f, 2.5f, 12, !t);
		} else if (n == 2) {
			Debug.Log ("wave2");
			ResetCounter ();
			scoreHolder.spawnCounter += 4;
			spawner.Spawn (spawner.Enemys[0], 1.10f, 1.25f, 12, !t);
			spawner.Spawn (spawner.Enemys[0], 1.05f, 1.5f, 12, !t);
			spawner.Spawn (spawner.Enemys[0], 1.05f, 1.85f, 12, !t);
			spawner.Spawn (spawner.Enemys[0], 1.10f, 2.5f, 12, !t);
		}
 
		if (n == 3) {
			Debug.Log ("wave3");
			ResetCounter ();
			scoreHolder.spawnCounter += 4;
			spawner.Spawn (spawner.Enemys[0], 1.20f, 1.25f, 9, !t);
			spawner.Spawn (spawner.Enemys[1], 1.05f, 1.65f, 9, 200, 9, !t, 0f);
			spawner.Spawn (spawner.Enemys[1], 1.05f, 1.65f, -9, 200, 9, !t, 0f);
			spawner.Spawn (spawner.Enemys[0], 1.20f, 2.5f, 9, !t);
		} else if (n == 4) {
			Debug.Log ("wave4");
			ResetCounter ();
			scoreHolder.spawnCounter += 4;
			spawner.Spawn (spawner.Enemys[0], 1.05f, 1.25f, 11, !t);
			spawner.Spawn (spawner.Enemys[2], 1.10f, 1.7f, -9, 200, 9, t, 0f);
			spawner.Spawn (spawner.Enemys[2], 1.10f, 1.7f, 9, 200, 9, t, 0f);
			spawner.Spawn (spawner.Enemys[0], 1.05f, 2.5f, 11, !t);
		}

		if (n == 5) {
			Debug.Log ("wave5");
			ResetCounter ();
			scoreHolder.spawnCounter += 4;
			spawner.Spawn (spawner.Enemys[2], 1.10f, 1.7f, 3, 500, 8, t, 0f);
			spawner.Spawn (spawner.Enemys[2], 1.20f, 1.7f, 3, 500, 8, !t, 0.3f);
			spawner.Spawn (spawner.Enemys[2], 1.28f, 1.7f, 3, 500, 8, !t, 0.6f);
			spawner.Spawn (spawner.Enemys[2], 1.35f, 1.7f, 3, 500, 8, t, 0.9f);
		}

		if (n == 6) {
			Debug.Log ("Boss Wave");
			ResetCounter ();
			spawner.Stars (false);
			levelBanner.text = "Boss Wave";
			levelBanner.GetComponent<Animator> ().SetTrigger ("Flash");
			// Four covers the three escorts plus the boss that Boss spawns. During the two-second
			// Invoke delay, deaths stay at zero, so Update cannot advance.
			scoreHolder.spawnCounter += 4;
			// The string must match the Boss method's name.
			Invoke("Boss",2);
		}
        else if (n == 7)
        {
            // Uses the cloud value when cloud saving is active, otherwise PlayerPrefs. Level 2 is
            // stored and progress reported only if that raises the unlock, so a replay never
            // lowers it.
            int maxLevelUnlocked = CloudSave.IsCloudActive ? CloudSave.MaxLevel : PlayerPrefs.GetInt("MaxLevel");

            if (2 > maxLevelUnlocked)
            {
                PlayerPrefs.SetInt("MaxLevel", 2);
                CloudSave.SetMaxLevel(2);

                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress("CgkI6KeZsMYIEAIQBw", 12.5, (bool success) => { });
                    Social.ReportProgress("CgkI6KeZsMYIEAIQAQ", 100, (bool success) => { });
                }
            }

            spawner.runAmbient = true;
            spawner.Stars(true);
            // Both counters at zero (0 >= 0) let Level2's first wave start after its own three
            // seconds. Disabling this component stops its Update, so n stays at 7.
            ResetCounter();
            GetComponent<Level1>().enabled = false;
            GetComponent<Level2>().enabled = true;


            useHelp.SetActive(false);
        }
    }

	private void Boss(){
		spawner.Spawn (spawner.Enemys[3], 1.10f, 1.25f, 4, !t);
		spawner.Spawn (spawner.Enemys[3], 1.10f, 1.65f, 4, !t);
		spawner.Spawn (spawner.Enemys[3], 1.10f, 2.5f, 4, !t);

		spawner.Boss_1 (spawner.Bosses[0], 1.10f, 1.65f, 5, 300, 15);
	}
	private void ResetCounter(){
		scoreHolder.spawnCounter = 0;
		scoreHolder.deathCounter = 0;
	}

}
