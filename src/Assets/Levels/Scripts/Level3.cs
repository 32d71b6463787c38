/*
 * Runs level three with the same wave loop as the earlier levels. Update advances n once three
 * seconds have passed and ScoreHolder's deaths reach the spawn count the current wave set. Wave
 * zeroes both counters, adds its own spawn count and spawns through the shared Spawner. Some waves
 * use Special objects, Boss_1 or a power-up, each counted once. The ninth call records the level 4
 * unlock and swaps this component for Level4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class Level3 : MonoBehaviour {

	private ScoreHolder scoreHolder;
	private Spawner spawner;
	private bool t = true;
	private Text levelBanner;
	private int n;
    private float time;
    
	void Start () {
		
		scoreHolder = GameObject.FindGameObjectWithTag ("ScoreText").GetComponent<ScoreHolder>();
		spawner = gameObject.GetComponent<Spawner>();

		scoreHolder.levelText.text = "03";
        levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
        levelBanner.text = "Level 3";
        levelBanner.GetComponent<Animator>().SetTrigger("Flash");

		spawner.runAmbient = true;
		// Ambient spawning runs during the regular waves and is switched off for the boss.
		spawner.ambientStage = 1;
        spawner.helpLevel.text = "Level 3";
        spawner.helpText.text = " -No help for this level";
    }

	void Update () {
        time += Time.deltaTime;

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
			scoreHolder.spawnCounter += 6;
			spawner.Spawn (spawner.Enemys[0],1.20f, 1.25f, 12, !t);
			spawner.Spawn (spawner.Enemys[0], 1.15f, 1.42f, 12, !t);
			spawner.Spawn (spawner.Enemys[0], 1.10f, 1.65f, 12, !t);
			// Six counted spawns: five Enemys[0] with the short Spawn form and one Enemys[6] with
			// the longer form.
			spawner.Spawn (spawner.Enemys[6], 1.25f, 1.65f, 12, 400, 12, t, 0f);
			spawner.Spawn (spawner.Enemys[0], 1.15f, 2f, 12, !t);
			spawner.Spawn (spawner.Enemys[0], 1.20f, 2.5f, 12, !t);
		}
		if (n == 2) {
			Debug.Log ("wave 2");
			ResetCounter ();
			scoreHolder.spawnCounter += 5;
			spawner.Spawn (spawner.Enemys[6], 1.25f, 1.65f, 6, 300, 10, t, 1f);
			spawner.Spawn (spawner.Enemys[5], 1.20f, 1.25f, 10, !t);
			spawner.Spawn (spawner.Enemys[5], 1.10f, 1.65f, 10, !t);
			spawner.Spawn (spawner.Enemys[5], 1.20f, 2.5f, 10, !t);	
			spawner.Spawn (spawner.Enemys[6], 1.25f, 1.65f, 6, 300, 10, t, 0f);
		}
		if (n == 3) {
			Debug.Log ("wave 3");
			ResetCounter ();
			// Eleven covers the ten Spawn calls plus the power-up at the end.
			scoreHolder.spawnCounter += 11;
			spawner.Spawn (spawner.Enemys[5], 1.10f, 1.22f, 12, !t);
			spawner.Spawn (spawner.Enemys[5], 1.50f, 1.22f, 12, !t);
			spawner.Spawn (spawner.Enemys[6], 1.40f, 1.65f, 5, 300, 8, !t, 0f);
			spawner.Spawn (spawner.Enemys[6], 1.55f, 1.65f, 5, 300, 8, t, 1f);
			spawner.Spawn (spawner.Enemys[6], 1.70f, 1.65f, 5, 300, 8, t, 0f);
			spawner.Spawn (spawner.Enemys[6], 1.85f, 1.65f, 5, 300, 8, t, 1f);
			spawner.Spawn (spawner.Enemys[6], 2f, 1.65f, 5, 300, 8, t, 0f);
			spawner.Spawn (spawner.Enemys[6], 2.15f, 1.65f, 5, 300, 8, !t, 1f);
			spawner.Spawn (spawner.Enemys[5], 1.10f, 2.5f, 12, !t);
			spawner.Spawn (spawner.Enemys[5], 1.50f, 2.5f, 12, !t);
			spawner.powerUp (spawner.powerUpObj, 1.10f, 1.65f, 2, 6f);
		}
		if (n == 4) {
			Debug.Log ("wave 4");
			ResetCounter ();
			scoreHolder.spawnCounter += 6;
			// Six enemies whose third and fourth arguments trade off along the row, from 3.3 with
			// 800 to 8 with 300. The last argument steps by 0.2 from 0 to 1.
			spawner.Spawn (spawner.Enemys[6], 1.40f, 1.65f, 3.3f, 800, 5.3f, t, 0f);
			spawner.Spawn (spawner.Enemys[6], 1.55f, 1.65f, 4, 700, 5.3f, !t, 0.2f);
			spawner.Spawn (spawner.Enemys[6], 1.70f, 1.65f, 5, 600, 5.3f, t, 0.4f);
			spawner.Spawn (spawner.Enemys[6], 1.85f, 1.65f, 6, 500, 5.3f, !t, 0.6f);
			spawner.Spawn (spawner.Enemys[6], 2f, 1.65f, 7, 400, 5.3f, t, 0.8f);
			spawner.Spawn (spawner.Enemys[6], 2.15f, 1.65f, 8, 300, 5.3f, !t, 1f);
		}
		if (n == 5) {
			Debug.Log ("wave 5");
			ResetCounter ();
			// This wave is a single Special[0] spawned with Boss_1, so one death ends it.
			scoreHolder.spawnCounter++;
			spawner.Boss_1 (spawner.Special[0], 1.10f, 1.65f, 4, 200, 15);
		}
		if (n == 6) {
			Debug.Log ("wave 5");
			ResetCounter ();
			// Five matches the five Special[3] spawns, which use the short Spawn form.
			scoreHolder.spawnCounter += 5;
			spawner.Spawn (spawner.Special[3], 1.20f, 1.65f, 12, !t);
			spawner.Spawn (spawner.Special[3], 1.40f, 2.5f, 12, !t);
			spawner.Spawn (spawner.Special[3], 1.55f, 1.25f, 12, !t);
			spawner.Spawn (spawner.Special[3], 1.80f, 2.5f, 12, !t);
			spawner.Spawn (spawner.Special[3], 2f, 2.5f, 12, !t);
		}
		if (n == 7) {
			Debug.Log ("wave 6");
			ResetCounter ();
			// Seven: six enemies and the power-up.
			scoreHolder.spawnCounter += 7;
			spawner.Spawn (spawner.Enemys[5], 1.20f, 1.25f, 12, !t);
			spawner.Spawn (spawner.Enemys[5], 1.20f, 1.65f, 12, !t);
			spawner.Spawn (spawner.Enemys[5], 1.20f, 2.5f, 12, !t);
			spawner.Spawn (spawner.Enemys[3], 2.50f, 1.25f, 4, !t);
			spawner.Spawn (spawner.Enemys[3], 2.50f, 1.65f, 4, !t);
			spawner.Spawn (spawner.Enemys[3], 2.50f, 2.5f, 4, !t);
			spawner.powerUp (spawner.powerUpObj, 1.10f, 1.65f, 3, 6f);
		}
		if (n == 8) {
			Debug.Log ("Boss Wave");
			ResetCounter ();
			// Only the boss spawned two seconds later through Invoke is counted, so its single
			// death ends the wave.
			scoreHolder.spawnCounter++;
			spawner.runAmbient = false;
			spawner.Stars (false);
			levelBanner.text = "Boss Wave";
			levelBanner.GetComponent<Animator> ().SetTrigger ("Flash");
			Invoke("Boss",2);
		}
		else if (n == 9) {
            // Uses the cloud value when cloud saving is active, else PlayerPrefs. Level 4 is
            // written and 37.5 progress reported only when that raises the stored unlock.
            int maxLevelUnlocked = CloudSave.IsCloudActive ? CloudSave.MaxLevel : PlayerPrefs.GetInt("MaxLevel");


            if (4 > maxLevelUnlocked)
            {
                PlayerPrefs.SetInt("MaxLevel", 4);
                CloudSave.SetMaxLevel(4);

                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress("CgkI6KeZsMYIEAIQBw", 37.5, (bool success) => { });
                }
            }
            // Both counters end at zero for the next component. Disabling this one stops its
            // Update with n at 9.
            ResetCounter ();
			Debug.Log ("Level 4");
			GetComponent<Level3>().enabled = false;
			GetComponent<Level4> ().enabled = true;
			spawner.Stars (true);
		}
	}

	/// <summary>
	/// Reached by name through the Invoke call in the boss wave, two seconds after that wave
	/// begins.
	/// </summary>
	private void Boss(){
		spawner.Boss_3 (spawner.Bosses[2], 1.60f, 1.65f, 7, 300, 4);
	}

	private void ResetCounter(){
		scoreHolder.spawnCounter = 0;
		scoreHolder.deathCounter = 0;
	}
}
