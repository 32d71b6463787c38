/*
 * Runs level 8, the last of the three, where the boss can only be hit at its eye. Start shows that
 * hint through the spawner's help text and the useHelp object, with ambient spawning off and
 * clearing on. Update uses the same loop as the earlier levels: after three seconds, each time
 * deathCounter reaches spawnCounter it raises n and calls Wave. There are two waves: a line of
 * three seekers, then a boss wave that spawns minions and the final boss together. The public
 * ChangeLevel and BossSummon are not called from this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level8 : MonoBehaviour{
	/// <summary>
	/// Start replaces scoreHolder and spawner by lookup, but useHelp must be set in the Inspector
	/// because Start calls SetActive on it.
	/// </summary>
	public ScoreHolder scoreHolder;
	public Spawner spawner;
	Text levelBanner;
	bool t = true;
	int n;
	float time;
	public GameObject useHelp;
	// Use this for initialization
	void Start () {
		scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>(); 
		spawner = gameObject.GetComponent<Spawner>();
		scoreHolder.levelText.text = "08";
		levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
		levelBanner.text = "Level 8";
		levelBanner.GetComponent<Animator>().SetTrigger("Flash");
		// No ambient spawns this level, and clearing stays on as Level7's last step left it.
		spawner.runAmbient = false;
		spawner.ambientClearing = true;
		spawner.Stars(true);
		spawner.helpLevel.text = "Level 8";
		spawner.helpText.text = " -This level's boss can only be damaged at the eye";
		useHelp.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		// Only n values 1 and 2 match a branch; once the boss wave's count is met, n keeps rising
		// each frame and Wave does nothing.
		if(scoreHolder.deathCounter >= scoreHolder.spawnCounter && time > 3){
		   n++;
			Wave();
		}
	}
	void Wave(){
		 if(n == 1){
		 	Debug.Log("wave 1");
		 	// No reset here; Level7 zeroed both counters just before enabling this component.
		 	scoreHolder.spawnCounter += 3;
		/* seeker line */ spawner.Spawn(spawner.Enemys[9],1.1f,1.25f,5,t == false);
		/* seeker line */ spawner.Spawn(spawner.Enemys[9],1.1f,1.55f,5,t == false);
		/* seeker line */ spawner.Spawn(spawner.Enemys[9],1.1f,2,5,t == false);

		 }
		 
		 if(n == 2){
			Debug.Log("wave 3");
		 	scoreHolder.spawnCounter = 0;
		 	scoreHolder.deathCounter = 0;
			// 10 is nine Spawn calls plus the boss from Boss_final below.
			scoreHolder.spawnCounter += 10;
			levelBanner.text = "Boss Wave";
	 		levelBanner.GetComponent<Animator>().SetTrigger("Flash");
			/* long tentacle */ spawner.Spawn(spawner.Enemys[12],1.2f,1.65f,2.5f,400,15, t == false,0);
			/* strider line */ spawner.Spawn(spawner.Enemys[10],1.3f,1.2f,15,10,2.5f);
			/* long tentacle */ spawner.Spawn(spawner.Enemys[12],1.4f,1.65f,-2.5f,400,15, t == false,0);
			/* strider line */ spawner.Spawn(spawner.Enemys[10],1.5f,2.5f,15,10,1.2f);
			/* long tentacle */ spawner.Spawn(spawner.Enemys[12],1.6f,1.65f,2.5f,400,15, t == false,0);
			/* strider line */ spawner.Spawn(spawner.Enemys[10],1.7f,1.2f,15,10,2.5f);
			/* long tentacle */ spawner.Spawn(spawner.Enemys[12],1.8f,1.65f,-2.5f,400,15, t == false,0);
			/* strider line */ spawner.Spawn(spawner.Enemys[10],1.9f,2.5f,15,10,1.2f);
			/* long tentacle */ spawner.Spawn(spawner.Enemys[12],2.0f,1.65f,-2.5f,400,15, t == false,0);
			/* the boss */ spawner.Boss_final(spawner.Bosses[7],2.5f,1.64f);
		 }
		}
		
	/// <summary>
	/// Enables mBossLevel1, raises the saved max level to 9 when it is lower, zeroes the counters
	/// for the next script and disables itself so this Update stops.
	/// </summary>
	public void ChangeLevel(){
	 GetComponent<mBossLevel1>().enabled = true;

			int maxLevelUnlocked = CloudSave.IsCloudActive ? CloudSave.MaxLevel : PlayerPrefs.GetInt ("MaxLevel");
			if (9 > maxLevelUnlocked) {
			CloudSave.SetMaxLevel(9);
			PlayerPrefs.SetInt ("MaxLevel", 9);
			if (Social.localUser.authenticated) {
				Social.ReportProgress ("CgkI6KeZsMYIEAIQBw", 100f, delegate(bool success) {
					
				});
			  }
			}
		scoreHolder.spawnCounter = 0;
		scoreHolder.deathCounter = 0;
		spawner.ambientClearing = true;
		spawner.Stars(true);
		enabled = false;
}
	/// <summary>
	/// Spawns eight striders in two columns, 1.1 and 1.18, at four heights each; spawnCounter is
	/// left unchanged.
	/// </summary>
	public void BossSummon(){
	/* strider line */ spawner.Spawn(spawner.Enemys[10],1.1f, 1.2f,7,10,1.25f);
	/* strider line */ spawner.Spawn(spawner.Enemys[10],1.1f, 1.35f,7,10,1.35f);
	/* strider line */ spawner.Spawn(spawner.Enemys[10],1.1f, 1.54f,7,10,1.45f);
	/* strider line */ spawner.Spawn(spawner.Enemys[10],1.1f, 1.78f,7,10,1.45f);
	/* strider line */ spawner.Spawn(spawner.Enemys[10],1.18f, 1.2f,7,10,1.25f);
	/* strider line */ spawner.Spawn(spawner.Enemys[10],1.18f, 1.35f,7,10,1.35f);
	/* strider line */ spawner.Spawn(spawner.Enemys[10],1.18f, 1.54f,7,10,1.45f);
	/* strider line */ spawner.Spawn(spawner.Enemys[10],1.18f, 1.78f,7,10,1.35f);
	}
}
