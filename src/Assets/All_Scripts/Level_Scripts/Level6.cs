/*
 * Runs level 6 as a numbered series of enemy waves and then passes control to Level7. Start sets
 * the level label and banner, and turns on the spawner's ambient stage 5. Update adds frame time
 * and, once more than three seconds have passed, advances the wave number n whenever the shared
 * ScoreHolder's deathCounter has reached its spawnCounter. Wave then zeroes both counters and adds
 * the new wave's size to spawnCounter, which holds back the next advance until that many deaths
 * are counted. Wave 13 saves the unlock of level 7, disables this component and enables Level7 on
 * the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level6 : MonoBehaviour{
	ScoreHolder scoreHolder;
	Spawner spawner;
	Text levelBanner;
	/// <summary>
	/// Never changed, so every `t == false` argument passes false and every bare `t` passes true.
	/// </summary>
	bool t = true;
	/// <summary>
	/// Starts at 0 and is raised before each Wave call, so the first call runs wave 1.
	/// </summary>
	int n;
	/// <summary>
	/// Never reset, so the three-second gate in Update only delays the first wave.
	/// </summary>
	float time;
	// Use this for initialization
	void Start () {
		// Start expects objects tagged ScoreText and levelBanner to exist; the counters read each
		// frame live on the ScoreHolder found here.
		scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>(); 
		// Spawner sits on this same GameObject, which is also where Level7 is enabled at the end
		// of the level.
		spawner = gameObject.GetComponent<Spawner>();
		scoreHolder.levelText.text = "06";
		levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
		levelBanner.text = "Level 6";
		levelBanner.GetComponent<Animator>().SetTrigger("Flash");
		spawner.runAmbient = true;
		spawner.ambientStage = 5;
		spawner.helpLevel.text = "Level 6";
		spawner.helpText.text = " -No help for this level";	
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		Debug.Log("deathcounter= "+ scoreHolder.deathCounter+ "  Spawn "+ scoreHolder.spawnCounter);
		// Both counters begin at 0, so 0 >= 0 lets wave 1 start once time passes 3. After that the
		// test stays false until deaths catch up: wave 1 sets spawnCounter to 12, and wave 2 runs
		// on the first frame where deathCounter is 12 or more.
		if(scoreHolder.deathCounter >= scoreHolder.spawnCounter && time > 3){
		   n++;
			Wave();
		}
	}
	
	void Wave(){
		// n changes once per call, so at most one branch runs; each branch starts with
		// ResetCounter so deaths left over from the previous wave do not count toward the new one.
		if(n == 1){
			Debug.Log("wave 1");
		 	ResetCounter();
		 // 12 equals the eleven Spawn calls plus the one powerUp call in this wave.
		 scoreHolder.spawnCounter += 12;
		 /* jami */ spawner.Spawn(spawner.Enemys[1],1.1f,1.8f,7,t == false);
		 /* jami */ spawner.Spawn(spawner.Enemys[1],1.2f,1.6f,7,t == false);
		 /* jami */ spawner.Spawn(spawner.Enemys[1],1.3f,1.43f,7,t == false);
		 /* jami */ spawner.Spawn(spawner.Enemys[1],1.4f,1.3f,7,t == false);
		 /* seeker line */ spawner.Spawn(spawner.Enemys[9],1.6f,1.65f,6,300,7,t == false, 0);
		 /* seeker line */ spawner.Spawn(spawner.Enemys[9],1.7f,1.65f,-6,300,7,t == false, 0);
		 /* seeker line */ spawner.Spawn(spawner.Enemys[9],1.8f,1.65f,6,300,7,t == false, 0);
		 /* jami */ spawner.Spawn(spawner.Enemys[1],2,1.8f,7,t == false);
		 /* jami */ spawner.Spawn(spawner.Enemys[1],2.1f,1.6f,7,t == false);
		 /* jami */ spawner.Spawn(spawner.Enemys[1],2.2f,1.43f,7,t == false);
		 /* jami */ spawner.Spawn(spawner.Enemys[1],2.3f,1.3f,7,t == false);
		 /* repellerpowerup */ spawner.powerUp(spawner.powerUpObj,2.45f,1.65f,0,7);
		}
		
		
		if(n == 2){
			Debug.Log("wave 2");
			ResetCounter();
		 // Four spawns, matching the count; the true/false argument and the last value alternate
		 // between the pairs (t, 1) and (t == false, 0).
		 scoreHolder.spawnCounter += 4;
		 /* wide and slow */ spawner.Spawn(spawner.Enemys[7],1.1f,1.85f,10,300f,8,t,1); // x4
		 spawner.Spawn(spawner.Enemys[7],1.2f,1.85f,10,300f,8,t == false,0);
		 spawner.Spawn(spawner.Enemys[7],1.3f,1.85f,10,300f,8,t,1);
		 spawner.Spawn(spawner.Enemys[7],1.4f,1.85f,10,300f,8,t == false,0);
		}
		
		if(n == 3){
			Debug.Log("wave 3");
		 	ResetCounter();
		 scoreHolder.spawnCounter += 9;
		 /* liney */ spawner.Spawn(spawner.Enemys[4],1.1f,1.35f,30,t == false);
		 /* liney */ spawner.Spawn(spawner.Enemys[4],1.2f,1.35f,30,t == false);
		 /* liney */ spawner.Spawn(spawner.Enemys[4],1.3f,1.35f,30,t == false);
		 /* liney */ spawner.Spawn(spawner.Enemys[4],1.4f,1.35f,30,t == false);
		 /* repellerpowerup */ spawner.powerUp(spawner.powerUpObj, 1.25f, 1.65f, 1, 30);
		 /* swarmer line */ spawner.Spawn(spawner.Enemys[4],1.1f,2.2f,10,300,30,t == false,1);
		 /* swarmer line */ spawner.Spawn(spawner.Enemys[4],1.2f,2.2f,10,300,30,t == false,0);
		 /* swarmer line */ spawner.Spawn(spawner.Enemys[4],1.3f,2.2f,10,300,30,t == false,1);
		 /* swarmer line */ spawner.Spawn(spawner.Enemys[4],1.4f,2.2f,10,300,30,t == false,0);
		 
		}
		
		if(n == 4){
			Debug.Log("wave 4");
			ResetCounter();
		 scoreHolder.spawnCounter += 10;
		/*sloow sidey */
		 spawner.Spawn(spawner.Enemys[1],1.1f,1.65f,2.5f,600f,4.7f,t == false,0); 
		 spawner.Spawn(spawner.Enemys[1],1.1f,1.65f,-2.5f,600f,4.7f,t == false,0); 
		 spawner.Spawn(spawner.Enemys[1],1.3f,1.65f,2.5f,600f,4.7f,t == false,0.2f); 
		 spawner.Spawn(spawner.Enemys[1],1.3f,1.65f,-2.5f,600f,4.7f,t == false,0.2f); 
		 spawner.Spawn(spawner.Enemys[1],1.5f,1.65f,2.5f,600f,4.7f,t == false,0.4f); 
		 spawner.Spawn(spawner.Enemys[1],1.5f,1.65f,-2.5f,600f,4.7f,t == false,0.4f); 
		 spawner.Spawn(spawner.Enemys[1],1.7f,1.65f,2.5f,600f,4.7f,t == false,0.6f); 
		 spawner.Spawn(spawner.Enemys[1],1.7f,1.65f,-2.5f,600f,4.7f,t == false,0.6f); 
		 spawner.Spawn(spawner.Enemys[1],1.9f,1.65f,2.5f,600f,4.7f,t == false,0.8f); 
		 spawner.Spawn(spawner.Enemys[1],1.9f,1.65f,-2.5f,600f,4.7f,t == false,0.8f); 
		 	
		}
		
		if(n == 5){
			Debug.Log("wave 5");
			ResetCounter();
		 scoreHolder.spawnCounter += 6;
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],1.3f,2.5f,7,0.7f);
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],1.4f,2.5f,7,0.7f);
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],1.5f,2.5f,7,0.7f);
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],1.6f,2.5f,7,0.7f);
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],1.7f,2.5f,7,0.7f);
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],1.8f,2.5f,7,0.7f);
		
		}
		
		if(n == 6){
			Debug.Log("wave 6");
			ResetCounter();
		 scoreHolder.spawnCounter += 4;
		 
		 /* side each other*/ 
		 spawner.Spawn(spawner.Enemys[11],1.1f,1.65f,2.5f,600f,4.5f,t == false,0); 
		 spawner.Spawn(spawner.Enemys[11],1.3f,1.65f,-2.5f,600f,4.5f,t == false,0); 
		 spawner.Spawn(spawner.Enemys[11],1.5f,1.65f,2.5f,600f,4.5f,t == false,0); 
		 spawner.Spawn(spawner.Enemys[11],1.7f,1.65f,-2.5f,600f,4,t == false,0); 
		}
		
		if(n == 7){
			Debug.Log("wave 7");
			ResetCounter();
		 scoreHolder.spawnCounter += 8;
		 /*striders*/
		 spawner.Spawn(spawner.Enemys[10],1.1f,1.23f,7,3,2.5f);
		 spawner.Spawn(spawner.Enemys[10],1.2f,1.23f,7,4,2.5f);
		 spawner.Spawn(spawner.Enemys[10],1.3f,1.23f,7,5,2.5f);
		 spawner.Spawn(spawner.Enemys[10],1.4f,1.23f,7,6,2.5f);
		 /*striders*/
		 spawner.Spawn(spawner.Enemys[10],1.1f,2.5f,7,3,1.23f);
		 spawner.Spawn(spawner.Enemys[10],1.2f,2.5f,7,4,1.23f);
		 spawner.Spawn(spawner.Enemys[10],1.3f,2.5f,7,5,1.23f);
		 spawner.Spawn(spawner.Enemys[10],1.4f,2.5f,7,6,1.23f);
		}
		
		if(n == 8){
			Debug.Log("wave 8");
			ResetCounter();
		 scoreHolder.spawnCounter += 6;
		 /*long tentacled*/ spawner.Spawn(spawner.Enemys[7],1.1f,1.65f,3,600,7,t == false,0);
		 /*seeker line*/ spawner.Spawn(spawner.Enemys[9],1.3f,1.65f,-3,600,7,t == false,0.2f);
		 /*seeker line*/ spawner.Spawn(spawner.Enemys[9],1.5f,1.65f,3,600,7,t == false,0.4f);
		 /*seeker line*/ spawner.Spawn(spawner.Enemys[9],1.7f,1.65f,-3,600,7,t == false,0.6f);
		 /*seeker line*/ spawner.Spawn(spawner.Enemys[9],1.9f,1.65f,3,600,7,t == false,0.8f);
		 /*seeker line*/ spawner.Spawn(spawner.Enemys[9],2.1f,1.65f,-3,600,7,t == false,0);
		 
		}
		
		if(n == 9){
			Debug.Log("wave 9");
			ResetCounter();
		 scoreHolder.spawnCounter += 7;
		 /* side each other*/ 
		 spawner.Spawn(spawner.Enemys[11],1.1f,1.65f,3,600f,7,t == false,0);
		 /*seeker line*/ spawner.Spawn(spawner.Enemys[9],1.3f,1.65f,-2.5f,600,7,t == false,0);
		 spawner.Spawn(spawner.Enemys[11],1.5f,1.65f,3,600f,7,t == false,0.2f);
		 /*seeker line*/ spawner.Spawn(spawner.Enemys[9],1.7f,1.65f,-2.5f,600,7,t == false,0.2f);
		 spawner.Spawn(spawner.Enemys[11],1.9f,1.65f,3,600f,7,t == false,0.4f);
		 /*seeker line*/ spawner.Spawn(spawner.Enemys[9],2.1f,1.65f,-2.5f,600,7,t == false,0.4f);
		 spawner.Spawn(spawner.Enemys[11],2.3f,1.65f,3,600f,7,t == false,0.6f);
		}
		
		if(n == 10){
					Debug.Log("wave 10");
			ResetCounter();
		 // 11 is four striders, three kamikaze and four more striders.
		 scoreHolder.spawnCounter += 11;
		 /*striders*/
		 spawner.Spawn(spawner.Enemys[10],1.1f,1.23f,7,3,2.5f);
		 spawner.Spawn(spawner.Enemys[10],1.2f,1.23f,7,4,2.5f);
		 spawner.Spawn(spawner.Enemys[10],1.3f,1.23f,7,5,2.5f);
		 spawner.Spawn(spawner.Enemys[10],1.4f,1.23f,7,6,2.5f);
		 /* three kamikaze*/
		 spawner.Spawn(spawner.Enemys[3],2,1.65f,4,t == false);
		 spawner.Spawn(spawner.Enemys[3],2.2f,1.65f,4,t == false);
		 spawner.Spawn(spawner.Enemys[3],2.4f,1.65f,4,t == false);
		 /*striders*/ 
		 spawner.Spawn(spawner.Enemys[10],1.1f,2.5f,7,3,1.23f);
		 spawner.Spawn(spawner.Enemys[10],1.2f,2.5f,7,4,1.23f);
		 spawner.Spawn(spawner.Enemys[10],1.3f,2.5f,7,5,1.23f);
		 spawner.Spawn(spawner.Enemys[10],1.4f,2.5f,7,6,1.23f);
		}
		
		if(n == 11){
			ResetCounter();
		 scoreHolder.spawnCounter += 6;
		/*baby flashers*/
		 spawner.Spawn(spawner.Special[5],1.3f,1.65f,30,t == false);
		 spawner.Spawn(spawner.Special[5],1.8f,2.5f,30,t == false);
		 spawner.Spawn(spawner.Special[5],2.05f,1.25f,30,t == false);
		 spawner.Spawn(spawner.Special[5],2.3f,2.5f,30,t == false);
		 spawner.Spawn(spawner.Special[5],2.8f,2.6f,30,t == false);
		 spawner.Spawn(spawner.Special[5],2.8f,1.15f,30,t == false);
		}
		
		if(n == 12){
			Debug.Log("Boss Wave");
			ResetCounter();
		 // The count of 1 is set before the boss exists, so Update cannot advance during the
		 // two-second Invoke delay; wave 13 runs only after one death is counted.
		 scoreHolder.spawnCounter += 1;
		spawner.runAmbient = false;
		 levelBanner.text = "Boss Wave";
		 levelBanner.GetComponent<Animator>().SetTrigger("Flash");
		// Invoke finds SpawnBoss by its name string, so renaming the method means changing this
		// string too.
		Invoke("SpawnBoss",2);
		spawner.Stars(false);
		 }
		
		 if(n == 13){
		// Reads the cloud value when cloud saving is active, otherwise the local PlayerPrefs
		// entry, which gives 0 when missing. With a stored 6, 7 > 6 writes 7 to both stores; with
		// a stored 8 nothing is written, so replaying never lowers it.
		int maxLevelUnlocked = CloudSave.IsCloudActive ? CloudSave.MaxLevel : PlayerPrefs.GetInt ("MaxLevel");
		if (7 > maxLevelUnlocked) {
			CloudSave.SetMaxLevel(7);
			PlayerPrefs.SetInt ("MaxLevel", 7);
			if (Social.localUser.authenticated) {
				// 75 is reported here; Level7 and Level8 report 87.5 and 100 on the same entry
				// when unlocking levels 8 and 9.
				Social.ReportProgress ("CgkI6KeZsMYIEAIQBw", 75f, delegate(bool success) {
					

				});
			}
		}
			 // Zeroed counters let Level7 pass its 0 >= 0 test and start wave 1 after its own
			 // three seconds.
			 ResetCounter();
			 Debug.Log("Level 7");
			 // Disabling stops this Update; Level7's Start runs once, when it is first enabled.
			 GetComponent<Level6>().enabled = false;
			 GetComponent<Level7>().enabled = true;
			spawner.Stars(true);
		 }		 
	}
	
	void SpawnBoss(){
	 // Reached only through the delayed Invoke in the boss wave.
	 spawner.Boss_5(spawner.Bosses[5],1.1f,1.65f,4.3f,200,4f);
	}
	
	/// <summary>
	/// Every wave begins here, so the counts Update compares always belong to the current wave
	/// only.
	/// </summary>
	void ResetCounter(){
		scoreHolder.spawnCounter = 0;
		scoreHolder.deathCounter = 0;
	}
}
