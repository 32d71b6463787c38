/*
 * Runs level 7 with the same wave loop as level 6: after three seconds, each time deathCounter on
 * the shared ScoreHolder reaches spawnCounter, n goes up and Wave spawns the next group and sets a
 * new count to wait for. Start switches the spawner to ambient stage 3 and turns stars on. Wave 9
 * stops ambient spawning and schedules the boss by name two seconds later; wave 10 turns on
 * ambient clearing and drops a power-up. Wave 11 saves the unlock of level 8, enables Level8 and
 * disables this component.
 */
using UnityEngine;
using UnityEngine.UI;
public class Level7 : MonoBehaviour{
	ScoreHolder scoreHolder;
	Spawner spawner;
	Text levelBanner;
	/// <summary>
	/// Constant true, so `t == false` passes false and `t == true` or `t` pass true.
	/// </summary>
	bool t = true;
	int n;
	/// <summary>
	/// Accumulates from this component's first frame; not reset between waves.
	/// </summary>
	float time;
	// Use this for initialization
	void Start () {
		scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>(); 
		spawner = gameObject.GetComponent<Spawner>();
		scoreHolder.levelText.text = "07";
		levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
		levelBanner.text = "Level 7";
		levelBanner.GetComponent<Animator>().SetTrigger("Flash");
		// Stage 3 replaces the stage 5 that level 6 set, while stars are turned back on for the
		// new level.
		spawner.ambientStage = 3;
		spawner.runAmbient = true;
		spawner.Stars(true);
		spawner.helpLevel.text = "Level 7";
		spawner.helpText.text = " -No help for this level";
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		// Starts true with both counters at 0, so wave 1 begins once time exceeds 3; afterwards n
		// only moves when deaths reach the count the last wave set.
		if(scoreHolder.deathCounter >= scoreHolder.spawnCounter && time > 3){
		   n++;
			Wave();
		}
	}
	void Wave(){
		// Wave 1 fires two lines of spawns: four with the 4 value, then two with 8 followed by a
		// power-up.
		if(n == 1){
			ResetCounter();
		Debug.Log("wave 1");
			 scoreHolder.spawnCounter += 4; 
        /*swarmer line*/ spawner.Spawn(spawner.Enemys[11],1.1f,2,8,300,4, t == false,1);     
        /* swarmer line*/ spawner.Spawn(spawner.Enemys[11],1.2f,2,8,300,4, t == true ,0);     
        /*swarmer line*/ spawner.Spawn(spawner.Enemys[11],1.3f,1.35f,10,300,4, t == false,1); 
        /*swarmer line*/ spawner.Spawn(spawner.Enemys[11],1.4f,1.35f,10,300,4, t == true ,0);   
			// second line
        /*swarmer line*/ spawner.Spawn(spawner.Enemys[11],1.9f,2,8,300,8, t == false,1);     
        /*swarmer line*/ spawner.Spawn(spawner.Enemys[11],2f,2,8,300,8, t == false ,0);   
        /*repelPowerUp*/ spawner.powerUp(spawner.powerUpObj, 2.1f, 1.65f, 2, 8); 
		}
		if(n == 2){
			Debug.Log("wave 2");
			scoreHolder.spawnCounter += 7; 
        	/*swarmer line*/ spawner.Spawn(spawner.Enemys[11],2.1f,1.35f, 10,300,4, t == false,1);    
         	/*swarmer line*/ spawner.Spawn(spawner.Enemys[11],2,1.35f,10,300,4, t == false ,0);     
		/* jami*/ spawner.Spawn(spawner.Enemys[11],2.1f,1.65f,6,t == false);
		/* jami*/ spawner.Spawn(spawner.Enemys[11],2.0f,1.65f,6,t == false);
		}
		
		if(n == 3){
			Debug.Log("wave 3");
			ResetCounter();
			// Twelve spawns: eight lineys at heights 1.65 and 2.5, then four serpents at 1.25.
			scoreHolder.spawnCounter += 12;
		 /*liney*/ spawner.Spawn(spawner.Enemys[7],1.1f,1.65f,7,t == false);
		 /*liney*/ spawner.Spawn(spawner.Enemys[7],1.2f,1.65f,7,t == false);
		 /*liney*/ spawner.Spawn(spawner.Enemys[7],1.3f,1.65f,7,t == false);
		 /*liney*/ spawner.Spawn(spawner.Enemys[7],1.4f,1.65f,7,t == false);
		 /*liney*/ spawner.Spawn(spawner.Enemys[7],1.5f,2.5f,7,t == false);
		 /*liney*/ spawner.Spawn(spawner.Enemys[7],1.6f,2.5f,7,t == false);
		 /*liney*/ spawner.Spawn(spawner.Enemys[7],1.7f,2.5f,7,t == false);
		 /*liney*/ spawner.Spawn(spawner.Enemys[7],1.8f,2.5f,7,t == false);
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],1.9f,1.25f,7,0.7f);
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],2f,1.25f,7,0.7f);
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],2.1f,1.25f,7,0.7f);
		 /*serpent*/ spawner.Spawn(spawner.Enemys[8],2.2f,1.25f,7,0.7f);
		
		}
		if(n == 4){
			Debug.Log("wave 5");
			ResetCounter();
		 // Eight spawns: four Enemys[3] with the short overload between two pairs of Enemys[1]
		 // whose last value steps 0, 0.2, 0.4, 0.6.
		 scoreHolder.spawnCounter += 8;
		/*sloow sidey */
		 spawner.Spawn(spawner.Enemys[1],1.2f,1.65f,2.5f,600,8, t == true ,0); 
		 spawner.Spawn(spawner.Enemys[1],1.4f,1.65f,-2.5f,600,8, t == true,0.2f);   
		 spawner.Spawn(spawner.Enemys[3],1.1f,1.65f,8,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.3f,1.65f,8,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.5f,1.65f,8,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.7f,1.65f,8,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[1],1.6f,1.65f,2.5f,600f,8, t == true ,0.4f);  
		 spawner.Spawn(spawner.Enemys[1],1.8f,1.65f,-2.5f,600f,8, t == true,0.6f);  	
		}
		if(n == 5){
			Debug.Log("wave 5");
			ResetCounter();
		 scoreHolder.spawnCounter += 4;
		 // These four form an arc: heights 1.25, 1.45, 1.9 and 2.5, with the outer two starting at
		 // 1.25 and the inner two at 1.1.
		 spawner.Spawn(spawner.Enemys[3],1.25f,1.25f,6,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.1f,1.45f,6,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.1f,1.9f,6,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.25f,2.5f,6,t == false); // jami takips
		}
		if(n == 6){
			Debug.Log("wave 6");
			ResetCounter();
			scoreHolder.spawnCounter += 5;
		 // Same arc with five points, the middle one at 1.15 and 1.65.
		 spawner.Spawn(spawner.Enemys[3],1.35f,1.25f,6,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.25f,1.4f,6,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.15f,1.65f,6,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.25f,1.95f,6,t == false); // jami takips
		 spawner.Spawn(spawner.Enemys[3],1.35f,2.5f,6,t == false); // jami takips
		}
		
		if(n == 7){
			Debug.Log("wave 7");
			ResetCounter();
		 scoreHolder.spawnCounter += 10;
		 // Five pairs at heights 1.48 and 1.87; the third value flips sign each pair (5, -5, 5,
		 // -5, 5) as the first value steps from 1.1 to 1.9.
		 spawner.Spawn(spawner.Enemys[1],1.1f,1.48f,5,400,7,t == false,0);	 
		 spawner.Spawn(spawner.Enemys[1],1.1f,1.87f,5,400f,7,t == false,0);		 
		 spawner.Spawn(spawner.Enemys[1],1.3f,1.48f,-5,400,7,t == false,0);	 
		 spawner.Spawn(spawner.Enemys[1],1.3f,1.87f,-5,400f,7,t == false,0);	
		 spawner.Spawn(spawner.Enemys[1],1.5f,1.48f,5,400,7,t == false,0);	 	 
		 spawner.Spawn(spawner.Enemys[1],1.5f,1.87f,5,400f,7,t == false,0);
		 spawner.Spawn(spawner.Enemys[1],1.7f,1.48f,-5,400,7,t == false,0);	 
		 spawner.Spawn(spawner.Enemys[1],1.7f,1.87f,-5,400f,7,t == false,0);
		 spawner.Spawn(spawner.Enemys[1],1.9f,1.48f,5,400,7,t == false,0);	 
		 spawner.Spawn(spawner.Enemys[1],1.9f,1.87f,5,400f,7,t == false,0);
		 /*repelPowerUp*/ spawner.powerUp(spawner.powerUpObj, 2.1f, 1.65f, 0, 7);	 	 	
		}
		if(n == 8){
			Debug.Log("wave 8");
			ResetCounter();
		 scoreHolder.spawnCounter += 11;
		 spawner.Spawn(spawner.Enemys[1],1.1f,1.48f,5,400,7,t == false,0);	 
		 spawner.Spawn(spawner.Enemys[1],1.1f,1.87f,5,400f,7,t == false,0);		 
		 spawner.Spawn(spawner.Enemys[1],1.3f,1.48f,-5,400,7,t == false,0);	 
		 spawner.Spawn(spawner.Enemys[1],1.3f,1.87f,-5,400f,7,t == false,0);	
		 spawner.Spawn(spawner.Enemys[1],1.5f,1.48f,5,400,7,t == false,0);	 	 
		 spawner.Spawn(spawner.Enemys[1],1.5f,1.87f,5,400f,7,t == false,0);
		 spawner.Spawn(spawner.Enemys[1],1.7f,1.48f,-5,400,7,t == false,0);	 
		 spawner.Spawn(spawner.Enemys[1],1.7f,1.87f,-5,400f,7,t == false,0);
		 spawner.Spawn(spawner.Enemys[1],1.9f,1.48f,5,400,7,t == false,0);	 
		 spawner.Spawn(spawner.Enemys[1],1.9f,1.87f,5,400f,7,t == false,0);		
		}
		if(n == 9){
			Debug.Log("Boss Wave");
			ResetCounter();
		 // Set before the boss exists so Update waits through the two-second delay before Boss
		 // runs.
		 scoreHolder.spawnCounter += 2;
		 levelBanner.text = "Boss Wave";
		 levelBanner.GetComponent<Animator>().SetTrigger("Flash");
		spawner.runAmbient = false;
		spawner.Stars(false);
		
		 // Invoke finds Boss by its name string, so renaming the method means changing this string
		 // too.
		 Invoke("Boss",2);
		}
		
		if(n == 10){
		 // The counters are not zeroed here, so this adds one to the boss wave's count: with both
		 // at 2, spawnCounter becomes 3 and one more death is needed.
		 scoreHolder.spawnCounter++;
		spawner.ambientClearing = true;
		spawner.powerUp(spawner.powerUpObj, 1.25f, 1.4f, 1, 6); 
		}
		
		 if(n == 11){
		 	// Spawner sits on this same GameObject, so this enables Level8 next to this script;
		 	// Level8's Start then runs on its first frame.
		 	spawner.GetComponent<Level8>().enabled = true;
		 	// Cloud value when cloud saving is active, else PlayerPrefs with 0 when missing; only
		 	// a stored value below 8 is raised to 8 in both stores.
		 	int maxLevelUnlocked = CloudSave.IsCloudActive ? CloudSave.MaxLevel : PlayerPrefs.GetInt ("MaxLevel");
			if (8 > maxLevelUnlocked) {
			CloudSave.SetMaxLevel(8);
			PlayerPrefs.SetInt ("MaxLevel", 8);
			if (Social.localUser.authenticated) {
				Social.ReportProgress ("CgkI6KeZsMYIEAIQBw", 87.5f, delegate(bool success) {
					
				});
			  }
			}
    		// Zeroed counters let Level8's first wave check pass.
    		ResetCounter();  
			 Debug.Log("Level 7");
			 spawner.Stars(true);
			 // Stops this Update so no further waves run.
			 GetComponent<Level7>().enabled = false;
		 }
	}
		
	void Boss(){
	 // Bosses[6] goes through Boss_1, and a power-up is dropped alongside it.
	 spawner.Boss_1(spawner.Bosses[6],1.1f,1.65f,5,200,14f);
	 spawner.powerUp(spawner.powerUpObj, 1.1f, 2.1f, 0, 6); 
	}

	/// <summary>
	/// Each wave starts its count from zero here.
	/// </summary>
	void ResetCounter(){
		scoreHolder.spawnCounter = 0;
		scoreHolder.deathCounter = 0;
	}
}
