/*
 * Runs level two with the same loop as level one. Update advances n whenever ScoreHolder's deaths
 * reach its spawn count, once three seconds have passed since this component started. Wave resets
 * both counters, adds the count of what it spawns, and spawns it. Power-ups are counted like
 * enemies. Level 1's last step left both counters at zero, so wave 1 needs no priming here. The
 * eighth call records the level 3 unlock and swaps this component for Level3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class Level2 : MonoBehaviour {

	private ScoreHolder scoreHolder;
	private Spawner spawner;
	private bool t = true;
	private Text levelBanner;
	private int n;
    private float time;
    
	void Start () {
		
		scoreHolder = GameObject.FindGameObjectWithTag ("ScoreText").GetComponent<ScoreHolder>();
		spawner = gameObject.GetComponent<Spawner>();

		scoreHolder.levelText.text = "02";
        levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
        levelBanner.text = "Level 2";
        levelBanner.GetComponent<Animator>().SetTrigger("Flash");

        // Ambient spawning is on through the regular waves; the boss wave switches it off.
        spawner.runAmbient = true;
		spawner.ambientStage = 0;
        spawner.helpLevel.text = "Level 2";
        spawner.helpText.text = " -Collect PowerUps to strengthen yourself";
    }

	void Update () {
        time += Time.deltaTime;

        // Logs both counters every frame, which shows when a wave is still waiting on deaths.
        Debug.Log("deathcounter= "+scoreHolder.deathCounter+"  Spawn "+scoreHolder.spawnCounter);

        if (scoreHolder.deathCounter >= scoreHolder.spawnCounter && time > 3)
        {
            n++;
            Wave();
        }
    }

	private void Wave(){
		if (n == 1) {
			Debug.Log ("wave 1");
			ResetCounter ();
			scoreHolder.spawnCounter += 5;
			spawner.Spawn (spawner.Enemys[0],1.20f, 1.25f, 7, !t);
			spawner.Spawn (spawner.Enemys[0], 1.15f, 1.42f, 7, !t);
			spawner.Spawn (spawner.Enemys[0], 1.10f, 1.65f, 7, !t);
			spawner.Spawn (spawner.Enemys[0], 1.15f, 2f, 7, !t);
			spawner.Spawn (spawner.Enemys[0], 1.20f, 2.5f, 7, !t);
		}
		if (n == 2) {
			Debug.Log ("wave 2");
			ResetCounter ();
			// Only the single power-up is counted, so the next wave needs deathCounter to advance
			// by just one.
			scoreHolder.spawnCounter++;
			spawner.powerUp (spawner.powerUpObj, 1.25f, 1.65f, 3, 8f);
		}
		if (n == 3) {
			Debug.Log ("wave 3");
			ResetCounter ();
			// Seven matches the seven Spawn calls. Alternating t and !t passes true and false in
			// turn for the flag argument.
			scoreHolder.spawnCounter += 7;
			spawner.Spawn (spawner.Enemys[2], 1.10f, 1.27f, -15, 300, 6.5f, !t, 0f);
			spawner.Spawn (spawner.Enemys[2], 1.20f, 1.27f, 15, 300, 6.5f, t, 0f);
			spawner.Spawn (spawner.Enemys[2], 1.29f, 1.27f, -15, 300, 6.5f, !t, 0f);
			spawner.Spawn (spawner.Enemys[2], 1.20f, 1.65f, -15, 300, 6.5f, t, 0f);
			spawner.Spawn (spawner.Enemys[2], 1.10f, 2.3f, -15, 300, 6.5f, !t, 0f);
			spawner.Spawn (spawner.Enemys[2], 1.20f, 2.3f, 15, 300, 6.5f, t, 0f);
			spawner.Spawn (spawner.Enemys[2], 1.29f, 2.3f, -15, 300, 6.5f, !t, 0f);
		}
		if (n == 4) {
			Debug.Log ("wave 4");
			ResetCounter ();
			// Nine spawns in three rows. The last argument steps 0.5, 1, 1.5 in the outer rows and
			// 1.5, 1, 0.5 in the middle row.
			scoreHolder.spawnCounter += 9;
			spawner.Spawn (spawner.Enemys[2], 1.10f, 1.27f, 15, 300, 7, !t, 0.5f);
			spawner.Spawn (spawner.Enemys[2], 1.20f, 1.27f, 15, 300, 7, t, 1f);
			spawner.Spawn (spawner.Enemys[2], 1.29f, 1.27f, 15, 300, 7, !t, 1.5f);

			spawner.Spawn (spawner.Enemys[2], 1.38f, 1.65f, 10, 300, 7, !t, 1.5f);
			spawner.Spawn (spawner.Enemys[2], 1.48f, 1.65f, 10, 300, 7, t, 1f);
			spawner.Spawn (spawner.Enemys[2], 1.58f, 1.65f, 10, 300, 7, !t, 0.5f);

			spawner.Spawn (spawner.Enemys[2], 1.68f, 2.3f, 15, 300, 7, !t, 0.5f);
			spawner.Spawn (spawner.Enemys[2], 1.78f, 2.3f, 15, 300, 7, t, 1f);
			spawner.Spawn (spawner.Enemys[2], 1.875f, 2.3f, 15, 300, 7, !t, 1.5f);
		}
		if (n == 5) {
			Debug.Log ("wave 5");
			ResetCounter ();
			scoreHolder.spawnCounter += 5;
			spawner.Spawn (spawner.Enemys[4], 1.20f, 1.42f, -10, 300, 6.5f, !t, 0f);
			spawner.Spawn (spawner.Enemys[4], 1.15f, 1.42f, 20, 300, 6.5f, !t, 0f);
			spawner.Spawn (spawner.Enemys[4], 1.10f, 1.65f, 50, 250, 6.5f, !t, 0f);
			spawner.Spawn (spawner.Enemys[4], 1.15f, 2f, -20, 300, 6.5f, !t, 0f);
			spawner.Spawn (spawner.Enemys[4], 1.20f, 2f, 10, 300, 6.5f, !t, 0f);
		}
		if (n == 6) {
			Debug.Log ("wave 6");
			ResetCounter ();
			scoreHolder.spawnCounter += 7;
			spawner.Spawn (spawner.Enemys[4], 1.20f, 1.25f, -50, 300, 7, !t, 0f);
			spawner.Spawn (spawner.Enemys[4], 1.15f, 1.42f, 50, 300, 7, !t, 0f);

			spawner.Spawn (spawner.Enemys[2], 1.20f, 1.65f, -7, 300, 7, t, 0f);
			spawner.Spawn (spawner.Enemys[4], 1.10f, 1.65f, 100, 300, 7, !t, 0f);
			spawner.Spawn (spawner.Enemys[2], 1.20f, 1.65f, 7, 300, 7, t, 0f);

			spawner.Spawn (spawner.Enemys[4], 1.15f, 2f, -50, 300, 7, !t, 0f);
			spawner.Spawn (spawner.Enemys[4], 1.20f, 2.5f, 50, 300, 7, !t, 0f);
		}
		if (n == 7) {
			Debug.Log ("Boss Wave");
			ResetCounter ();
			// Five covers the boss, the three escorts and the power-up that Boss spawns two
			// seconds later. Until then deaths stay at zero, so no wave follows.
			scoreHolder.spawnCounter += 5;
			// Ambient spawning stays off through the handover; Level3's Start turns it back on.
			spawner.runAmbient = false;
			spawner.Stars (false);
			levelBanner.text = "Boss Wave";
			levelBanner.GetComponent<Animator> ().SetTrigger ("Flash");
			Invoke("Boss",2);
		}
		else if (n == 8) {
            // Reads the cloud value when cloud saving is active, else PlayerPrefs. Level 3 is
            // written and progress reported only when that raises the stored unlock.
            int maxLevelUnlocked = CloudSave.IsCloudActive ? CloudSave.MaxLevel : PlayerPrefs.GetInt("MaxLevel");

            if(3 > maxLevelUnlocked)
            {
                PlayerPrefs.SetInt("MaxLevel", 3);
                CloudSave.SetMaxLevel(3);

                if (Social.localUser.authenticated)
                {
                    // Reported progress grows by 12.5 per level completed: 12.5 after level 1, 25
                    // here.
                    Social.ReportProgress("CgkI6KeZsMYIEAIQBw", 25, (bool success) => { });
                }
            }


            // Zeroed counters let Level3's first wave start after its own three seconds. Disabling
            // this component halts its Update, leaving n at 8.
            ResetCounter ();
			Debug.Log ("Level 3");
			spawner.Stars (true);
			GetComponent<Level2>().enabled = false;
			GetComponent<Level3> ().enabled = true;

		}
	}

	/// <summary>
	/// Reached only through Invoke by name, so renaming it silently drops the boss wave.
	/// </summary>
	private void Boss(){
		spawner.Boss_1 (spawner.Bosses[1], 1.20f, 1.70f, 5, 300, 10);
		spawner.Spawn (spawner.Enemys[5], 1.10f, 1.25f, 6, !t);
		spawner.Spawn (spawner.Enemys[5], 1.10f, 1.65f, 6, !t);
		spawner.Spawn (spawner.Enemys[5], 1.10f, 2.5f, 6, !t);
		spawner.powerUp (spawner.powerUpObj, 1.25f, 1.65f, 2, 6f);
	}

	private void ResetCounter(){
		scoreHolder.spawnCounter = 0;
		scoreHolder.deathCounter = 0;
	}
}
