/*
 * Runs an endless enemy-wave loop for a Unity scene. Start sets up the UI and the Spawner,
 * shuffles three lists of wave ids and starts two timers. Each Spawn call either rolls a single
 * enemy, a formation or a small formation, or, after enough waves, switches into a boss phase.
 * Normal waves schedule the next Spawn through Invoke, with a delay scaled by spawnRate.
 * CheckSpawn polls every second and spawns early when ScoreHolder's spawnCounter minus
 * deathCounter drops below three. Spawn methods add one to spawnCounter per object they create,
 * because the boss phase waits for that counter to equal deathCounter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Most methods here are reached only by string through Invoke, InvokeRepeating and CancelInvoke,
/// and some names are built as a prefix plus a list id. Renaming a method or changing an id range
/// breaks its scheduling without a compile error.
/// </summary>
public class EndlessMode2 : MonoBehaviour {

	private ScoreHolder scoreHolder;
	private Spawner spawner;
	private Text levelBanner;

	private int n;
	/// <summary>
	/// Divisor applied to wave delays. It is public, so it starts from the Inspector value, and
	/// IncreaseSpawnRate only grows it while the result stays below 1.5.
	/// </summary>
	public float spawnRate;
	/// <summary>
	/// Base delay in seconds, written by each formation method and read by CallSpawn, which divides
	/// it by spawnRate.
	/// </summary>
	private float nxtSpawnTime;

	private float time;

	/// <summary>
	/// singleChance and formationChance are cumulative percent thresholds compared against
	/// SpawnEnemy's 0–100 roll.
	/// </summary>
	public ushort singleChance, formationChance,smallFormationChance;
	/// <summary>
	/// Shuffled permutation of formation ids 1..12, consumed in order through formationStage.
	/// </summary>
	private ushort[] formationList;
	/// <summary>
	/// enemySpawn counts normal waves since the last boss and is compared with spawnsTillBoss.
	/// </summary>
	private ushort formationStage, enemySpawn;

	/// <summary>
	/// Shuffled boss ids. bossStage indexes it and wraps from 7 back to 0.
	/// </summary>
	private ushort[] bossList;
	private ushort bossStage, spawnsTillBoss;

	/// <summary>
	/// Shuffled permutation of small-formation ids 1..19, consumed through sFormationStage.
	/// </summary>
	private ushort[] sFormationList;
	private ushort sFormationStage;


	/// <summary>
	/// t is not reassigned in this class, so passing t sends true and passing !t sends false to the
	/// Spawner overloads.
	/// </summary>
	private bool t= true; //true

    // Use this for initialization
	void Start () {

		scoreHolder = GameObject.FindGameObjectWithTag ("ScoreText").GetComponent<ScoreHolder> ();
		scoreHolder.levelText.text = "xxxx";

		levelBanner = GameObject.FindGameObjectWithTag ("levelBanner").GetComponent<Text> ();
		levelBanner.text = "Endless";
		levelBanner.GetComponent<Animator> ().SetTrigger ("Flash");

		// The Spawner must sit on the same GameObject as this component.
		spawner = GetComponent<Spawner> ();
		spawner.runAmbient = true;
		spawner.Stars (true);
		spawner.helpLevel.text = "Endless";
		spawner.helpText.text = " -There is no end to this horde.\n -Fight till your last breath.";

		spawner = GetComponent<Spawner> ();
		scoreHolder = GameObject.FindGameObjectWithTag ("ScoreText").GetComponent<ScoreHolder> ();
		// The one-second delay lets the three Refresh calls below fill the lists before the first
		// Spawn reads them.
		Invoke ("Spawn", 1); 
		RefreshFormationList();
		RefreshBossSpawnList();
		RefreshSmallFormationList();
		// Sets the ambient stage for the first boss in the shuffled order.
		SetAmbient (bossList [0]);
		// The first boss comes after 10 normal waves. Later gaps are set to 15 in SpawnBoss.
		spawnsTillBoss = 10;
		// Starts one second after the first Spawn and repeats every second. Spawn and
		// CheckBossStatus stop and restart it around each boss phase.
		InvokeRepeating ("CheckSpawn", 2, 1);
	}

	void CheckSpawn(){
		// Enemies still alive equal spawned minus killed. For example, 10 spawned and 8 killed
		// leaves 2, which is below 3, so a wave spawns at once.
		if (scoreHolder.spawnCounter - scoreHolder.deathCounter < 3) {
			Spawn ();
		}
	}

	void IncreaseSpawnRate(float increament){
		// The increase is skipped rather than clamped. At 1.45, adding 0.1 would give 1.55, so
		// spawnRate stays 1.45.
		if (increament + spawnRate < 1.5f) {
			spawnRate += increament;
		}
	}

	void Spawn(){
		// Drops any pending timed Spawn, so an early call from CheckSpawn or CheckBossStatus
		// replaces the scheduled one instead of adding a second wave.
		CancelInvoke ("Spawn");
		// With spawnsTillBoss at 10, calls 1–10 raise enemySpawn to 10 and spawn waves. Call 11
		// finds 10 >= 10 and starts the boss phase, which schedules no further Spawn.
		if (enemySpawn >= spawnsTillBoss) {
			// Polls once per second until the field is clear. CheckSpawn is cancelled so no new
			// normal waves arrive meanwhile.
			InvokeRepeating ("TryBossSpawn", 0, 1);
			enemySpawn = 0;
			CancelInvoke ("CheckSpawn");
			IncreaseSpawnRate(0.1f);
		} else {
			enemySpawn++;
			SpawnEnemy ();
		}
	}



	void CallSpawn(){
		// Turns a formation's base delay into the real delay. For example, 5 s at spawnRate 1.25
		// gives 4 s.
		Invoke ("Spawn", nxtSpawnTime / spawnRate);

	}

	void TryBossSpawn(){
		// Waits until every counted spawn is dead, then cancels itself so the boss is spawned only
		// once.
		if (scoreHolder.spawnCounter <= scoreHolder.deathCounter) {
			SpawnBoss ();
			CancelInvoke ("TryBossSpawn");
		}
	}

	void CheckBossStatus(){
		// First runs 4 s after SpawnBoss, 2 s after the boss method has raised spawnCounter, so
		// equality here means the boss wave is cleared. It then restarts the normal loop and
		// CheckSpawn.
		if (scoreHolder.spawnCounter == scoreHolder.deathCounter) {
			Spawn ();
			CancelInvoke ("CheckBossStatus");
			spawner.runAmbient = true;
			InvokeRepeating ("CheckSpawn", 1, 1);

		}
	}

	void SetAmbient(int i){
		// Maps a boss id to the Spawner's ambient stage. Ids outside 1..8 leave ambientStage
		// unchanged.
		switch (i) {
		case 1:
		case 2:
			spawner.ambientStage = 0;
			break;
		case 3:
			spawner.ambientStage = 1;
			break;
		case 4:
		case 8:
			spawner.ambientStage = 2;
			break;
		case 5:
		case 6:
			spawner.ambientStage = 5;
			break;
		case 7:
			spawner.ambientStage = 3;
			break;
		}

	}
	void SpawnBoss(){
		spawner.Stars (false);
		spawner.runAmbient = false;

		levelBanner.text = "Boss Wave";
		levelBanner.GetComponent<Animator> ().SetTrigger ("Flash");

		// The method name is built from the current stage before the increment. The boss appears
		// after 2 s, which gives the banner flash time to play.
		Invoke ("SpawnBoss"+bossList[bossStage], 2);
		InvokeRepeating ("CheckBossStatus", 4, 1);
		bossStage++;
		// Wraps to the start without reshuffling, so the same boss order repeats.
		if (bossStage>7) {
			bossStage = 0;
		}
		// Prepares the ambient stage for the next boss in the list, not the one just spawned.
		SetAmbient (bossList [bossStage]);

		spawnsTillBoss = 15;
	}

	void SpawnEnemy(){
		
		// The int overload returns 0..100 inclusive. With singleChance 40 and formationChance 30,
		// rolls 0–39 give a single, 40–69 a formation, and 70–100 a small formation.
		float a = Random.Range (0, 101);

		if (a < singleChance) {
			SpawnSingle ();
			IncreaseSpawnRate(0.005f);
		}
		else if (a<singleChance+formationChance) {
			SpawnFormation ();
			IncreaseSpawnRate(0.008f);
		} else {
			SpawnSmallFormation();
			IncreaseSpawnRate(0.008f);
		}


	}

	void SpawnSingle(){

        // The int overload returns 0..3, so each case has a 1 in 4 chance.
        switch (Random.Range (0, 4)) {
		case 0:
			SpawnNormal ();
			break;
		case 1:
			if (Random.value < 0.5f)
				SpawnNormal ();
			else
				SpawnPowerUp ();
			break;
		case 2:
			bool rn = Random.value > 0.5f;
			if (rn) {
				SpawnNMove2 ();
			} else {
				SpawnMove2 ();

			}
			break;
		case 3:
			SpawnMove3 ();
			break;


		}
		// Single spawns divide by spawnRate here and call Invoke directly instead of using
		// CallSpawn. For example, a roll of 3 at spawnRate 1.2 gives 2.5 s.
		nxtSpawnTime = Random.Range (2f, 4f)/spawnRate;
		Invoke ("Spawn", nxtSpawnTime);
	}

	void SpawnNormal(){
		float s = Random.Range (1.35f, 2);
		float r =Random.Range (4f, 10f);

		// j is 0..9. A roll of 8 is replaced by Special[3], so Enemys[8] never comes from this
		// method.
		int j = Random.Range (0, 10);
		if (j == 8) {
			spawner.Spawn (spawner.Special[3], 1.1f, s, r, false);
		}
		else if (j == 10) {
			spawner.Spawn (spawner.Special[4], 1.1f, s, r, false);
		}
		else {
			spawner.Spawn (spawner.Enemys[j], 1.1f, s, r, false);
		}
		scoreHolder.spawnCounter++;
	}

	void SpawnMove2(){
		float b = Random.Range (0.4f, 0.9f);
		float r = Random.Range (4f, 10f);
		float s = Random.Range (1.23f, 2.5f);
		spawner.Spawn (spawner.Enemys[8], 1.1f, s, r, b);
		scoreHolder.spawnCounter++;
	}

	void SpawnMove3(){
		float s = Random.Range (1.2f, 2.5f);
		float fs =Random.Range (4f, 10f);
		float fh = Random.Range (0f, 3f);
		float tw = Random.Range (1.2f, 2.5f);
		spawner.Spawn (spawner.Enemys[10], 1.1f, s, fs, fh, tw);
		scoreHolder.spawnCounter++;
	}

	void SpawnNMove2(){
		// i is 0..9, and a roll of 8 is shifted to 9.
		int i = Random.Range (0,10);
		if (i == 8||i==10) {
			i++;
		}
		float r = Random.Range (1.23f, 2.5f);
		float s = Random.Range (4f, 10f);
		float a = Random.Range (0.4f, 0.9f);

		spawner.SpawnNewMove2 (spawner.Enemys[i], 1.1f, r, s, a);
		scoreHolder.spawnCounter++;

	}

	void SpawnPowerUp(){
		float s = Random.Range (1.27f, 2.3f);

		float a = Random.Range (6f, 10f);
		// Power-up type 0..2 from the int overload.
		int i = Random.Range (0, 3);
		spawner.powerUp (spawner.powerUpObj, 1.1f, s, i, a);
		scoreHolder.spawnCounter++;
	}


	void SpawnFormation(){
		
		Invoke ("NoRecentFormation", 10);
		// Runs the formation named by the current list entry. After the twelfth entry the list is
		// reshuffled and the stage reset, so each formation runs once per cycle.
		Invoke ("SpawnFormation" + formationList[formationStage], 0);
		formationStage++;
		if (formationStage > 11) {
			RefreshFormationList ();
		}

		// Queued after the formation invoke. It reads the nxtSpawnTime that the formation methods
		// set.
		Invoke ("CallSpawn", 0);
	}

	void SpawnSmallFormation(){
		Invoke ("SpawnSmallFormation" + sFormationList[sFormationStage], 0);
		sFormationStage++;
		// Unlike formations, the small-formation list is not reshuffled on wrap, so the same
		// 19-entry order repeats.
		if (sFormationStage > 18) {
			sFormationStage = 0;

		}
		Invoke ("CallSpawn", 0);
	}

	void RefreshBossSpawnList(){
		// The pool holds ids 1..7. The capacity of 1 only sets the starting allocation.
		List<ushort> f = new List<ushort> (1);

		bossList = new ushort[8];

		// The pool gets ids 1..7. Boss id 8 is excluded because it is placed directly in slot 1.
		for (ushort i = 1; i < 8; i++) {
            f.Add (i);
		}
		int r;

		for (ushort i = 0; i < bossList.Length; i++) {
			r = Random.Range (0, f.Count);


			// Slot 1 is always boss 8, and the roll made for it is discarded. The other seven
			// slots draw without replacement and empty the pool exactly, giving an order such as
			// 3, 8, 6, 1, 7, 2, 5, 4.
			if (i == 1) {
				bossList [1] = 8;
			} else {
				bossList [i] = f [r];
				f.RemoveAt(r);
			}
		}
		bossStage = 0;
	}

	void SpawnBoss1(){
		// Counts the three escorts plus the boss.
		scoreHolder.spawnCounter += 4;
		spawner.Spawn (spawner.Enemys [3], 1.1f, 1.25f, 4, !t);
		spawner.Spawn (spawner.Enemys [3], 1.1f, 1.65f, 4, !t);
		spawner.Spawn (spawner.Enemys [3], 1.1f, 2.5f, 4, !t);
		spawner.Boss_1 (spawner.Bosses [0], 1.1f, 1.65f, 5f, 300, 15);
	}

	void SpawnBoss2(){
		// Counts three escorts, the power-up and the boss.
		scoreHolder.spawnCounter+=5;
		spawner.Spawn (spawner.Enemys [5], 1.1f, 1.25f, 6, !t);
		spawner.Spawn (spawner.Enemys [5], 1.1f, 1.65f, 6, !t);		
		spawner.Spawn (spawner.Enemys [5], 1.1f, 2.5f, 6, !t);
		spawner.powerUp (spawner.powerUpObj, 1.25f, 1.65f, 2, 6f);
		spawner.Boss_1 (spawner.Bosses [1], 1.2f, 1.7f, 5, 300, 10);
	}

	void SpawnBoss3(){
		scoreHolder.spawnCounter++;
		spawner.Boss_3 (spawner.Bosses [2], 1.6f, 1.65f, 7, 300, 4);
	}

	void SpawnBoss4(){
		scoreHolder.spawnCounter++;
		spawner.Boss_1 (spawner.Bosses [3], 1.6f, 1.65f, 5, 300, 4);
	}

	void SpawnBoss5(){
		scoreHolder.spawnCounter++;
		spawner.Boss_5 (spawner.Bosses [4], 1.1f, 1.65f, 4.2f, 300, 4.2f);
	}

	void SpawnBoss6(){
		scoreHolder.spawnCounter++;
		spawner.Boss_5 (spawner.Bosses [5], 1.1f, 1.65f, 4.3f, 200, 4);
	}

	void SpawnBoss7(){
		// Counts the boss and the power-up.
		scoreHolder.spawnCounter+=2;
		spawner.Boss_1 (spawner.Bosses [6], 1.1f, 1.65f, 5, 200, 14);
		spawner.powerUp (spawner.powerUpObj, 1.1f, 2.1f, 0, 6f);
	}

	void SpawnBoss8(){
		scoreHolder.spawnCounter++;
		spawner.Boss_final (spawner.MegaBoss [3], 1.13f, 1.65f);
	}
//========================================== FORMATIONS ===================================
	void NoRecentFormation(){
		
	}

	void RefreshFormationList(){
		List<ushort> f = new List<ushort> (1);

		formationList = new ushort[12];

		for (ushort i = 1; i < 13; i++) {
			f.Add (i);
		}
		int r;

		// Each pick removes the chosen id from the pool, so the 12 slots receive every id 1..12
		// exactly once.
		for (ushort i = 0; i < formationList.Length; i++) {
			r = Random.Range (0, f.Count);
			formationList [i] = f [r];
			f.RemoveAt (r);
		}
		formationStage = 0;

	}


	void SpawnFormation1(){
		// Five enemies are counted before they are created, so the boss-phase equality check
		// accounts for them.
		scoreHolder.spawnCounter += 5;

		spawner.Spawn (spawner.Enemys[4], 1.2f, 1.42f, -10, 300, 7, !t);
		spawner.Spawn (spawner.Enemys[4], 1.15f, 1.42f, 20, 300, 7, !t);
		spawner.Spawn (spawner.Enemys[4], 1.1f, 1.65f, 50, 250, 7, !t);
		spawner.Spawn (spawner.Enemys[4], 1.15f, 2f, -20, 300, 7, !t);
		spawner.Spawn (spawner.Enemys[4], 1.2f, 2f, 10, 300, 7, !t);

		// Formation delays are base seconds. CallSpawn divides them by spawnRate.
		nxtSpawnTime = Random.Range (4f,6f);
	}

	void SpawnFormation2(){
		scoreHolder.spawnCounter += 6;

		spawner.Spawn (spawner.Enemys[5], 1.2f, 1.25f, 12, !t);
		spawner.Spawn (spawner.Enemys[5], 1.2f, 1.65f, 12, !t);
		spawner.Spawn (spawner.Enemys[5], 1.2f, 2.5f, 12, !t);

		spawner.Spawn (spawner.Enemys[3], 2.5f, 1.25f, 4, !t);
		spawner.Spawn (spawner.Enemys[3], 2.5f, 1.65f, 4, !t);
		spawner.Spawn (spawner.Enemys[3], 2.5f, 2.5f, 4, !t);

		nxtSpawnTime = Random.Range (5f, 7f);
	}

	void SpawnFormation3(){
		scoreHolder.spawnCounter += 5;
		spawner.Spawn (spawner.Enemys[3], 1.1f, 1.2f, 6, !t);
		spawner.Spawn (spawner.Enemys[3], 1.3f, 1.4f, 6, !t);
		spawner.Spawn (spawner.Enemys[3], 1.8f, 2f, 6, !t);

		spawner.Spawn (spawner.Enemys[3], 2.2f, 1.22f, 6, !t);
		spawner.Spawn (spawner.Enemys[3], 2.5f, 2.2f, 6, !t);

		nxtSpawnTime = Random.Range (5f, 7f);
	}
		
	void SpawnFormation4(){
		// Counts nine Spawn calls plus the Boss_1 call.
		scoreHolder.spawnCounter += 10;
		spawner.Spawn (spawner.Enemys[8], 1.1f, 2.5f, 7, 0);
		spawner.Spawn (spawner.Enemys[8], 1.15f, 2.5f, 7, 0);
		spawner.Spawn (spawner.Enemys[8], 1.2f, 2.5f, 7, 0);
		spawner.Spawn (spawner.Enemys[8], 1.3f, 1.2f, 7, 0.8f);
		spawner.Spawn (spawner.Enemys[8], 1.4f, 1.2f, 7, 0.8f);
		spawner.Spawn (spawner.Enemys[8], 1.5f, 1.2f, 7, 0.8f);

		spawner.Spawn (spawner.Enemys[8], 1.6f, 1.2f, 7, 0.8f);
		spawner.Spawn (spawner.Enemys[8], 1.7f, 1.2f, 7, 0.8f);
		spawner.Spawn (spawner.Enemys[8], 1.8f, 1.2f, 7, 0.8f);
		spawner.Boss_1 (spawner.Special [0], 1.4f, 1.65f, 4, 200, 6);

		nxtSpawnTime = Random.Range (5.5f, 8f);
	}

	void SpawnFormation5(){
		// Counts five enemies plus the power-up.
		scoreHolder.spawnCounter += 6;
		spawner.Spawn (spawner.Enemys[9], 1.1f, 1.35f, 5, !t);
		spawner.Spawn (spawner.Enemys[9], 1.2f, 1.65f, 5, !t);

		spawner.Spawn (spawner.Enemys[9], 1.5f, 1.65f, 6, 600, 5, !t);
		spawner.Spawn (spawner.Enemys[9], 1.8f, 2.1f, -6, 600, 5, !t);
		spawner.Spawn (spawner.Enemys[9], 2f, 1.3f, 6, 600, 5, !t, 0.2f);

		spawner.powerUp (spawner.powerUpObj, 1.25f, 1.3f, Random.Range(0,3), 5f);

		nxtSpawnTime = Random.Range (4f, 6f);
	}

	void SpawnFormation6(){
		// Counts two rows of four plus three middle enemies.
		scoreHolder.spawnCounter += 11;
		spawner.Spawn (spawner.Enemys[10], 1.1f, 1.23f, 7, 3, 2.5f);
		spawner.Spawn (spawner.Enemys[10], 1.2f, 1.23f, 7, 4, 2.5f);
		spawner.Spawn (spawner.Enemys[10], 1.3f, 1.23f, 7, 5, 2.5f);
		spawner.Spawn (spawner.Enemys[10], 1.4f, 1.23f, 7, 6, 2.5f);

		spawner.Spawn (spawner.Enemys[3], 2f, 1.65f, 4, !t);
		spawner.Spawn (spawner.Enemys[3], 2.2f, 1.65f, 4, !t);
		spawner.Spawn (spawner.Enemys[3], 2.4f, 1.65f, 4, !t);

		spawner.Spawn (spawner.Enemys[10], 1.1f, 2.5f, 7, 3, 1.23f);
		spawner.Spawn (spawner.Enemys[10], 1.2f, 2.5f, 7, 4, 1.23f);
		spawner.Spawn (spawner.Enemys[10], 1.3f, 2.5f, 7, 5, 1.23f);
		spawner.Spawn (spawner.Enemys[10], 1.4f, 2.5f, 7, 6, 1.23f);

		nxtSpawnTime = Random.Range (4.5f,7f);
	}

	void SpawnFormation7(){
		scoreHolder.spawnCounter += 12;
		spawner.Spawn (spawner.Enemys[7], 1.1f, 1.65f, 7, !t);
		spawner.Spawn (spawner.Enemys[7], 1.2f, 1.65f, 7, !t);
		spawner.Spawn (spawner.Enemys[7], 1.3f, 1.65f, 7, !t);
		spawner.Spawn (spawner.Enemys[7], 1.4f, 1.65f, 7, !t);

		spawner.Spawn (spawner.Enemys[7], 1.5f, 2.5f, 7, !t);
		spawner.Spawn (spawner.Enemys[7], 1.6f, 2.5f, 7, !t);
		spawner.Spawn (spawner.Enemys[7], 1.7f, 2.5f, 7, !t);
		spawner.Spawn (spawner.Enemys[7], 1.8f, 2.5f, 7, !t);

		spawner.Spawn (spawner.Enemys[8], 1.9f, 1.25f, 7, 0.7f);
		spawner.Spawn (spawner.Enemys[8], 2f, 1.25f, 7, 0.7f);
		spawner.Spawn (spawner.Enemys[8], 2.1f, 1.25f, 7, 0.7f);
		spawner.Spawn (spawner.Enemys[8], 2.2f, 1.25f, 7, 0.7f);

		nxtSpawnTime = Random.Range (5.5f,7f);
	}

	void SpawnFormation8(){
		scoreHolder.spawnCounter += 5;
		spawner.Spawn (spawner.Special [3], 1.2f, 1.65f, 12, !t);
		spawner.Spawn (spawner.Special [3], 1.4f, 2.5f, 12, !t);
		spawner.Spawn (spawner.Special [3], 1.55f, 1.25f, 12, !t);
		spawner.Spawn (spawner.Special [3], 1.8f, 2.5f, 12, !t);
		spawner.Spawn (spawner.Special [3], 2f, 2.5f, 12, !t);

		nxtSpawnTime = Random.Range (6.5f,8);
	}


	void SpawnFormation9(){
		scoreHolder.spawnCounter+=6;
		spawner.Spawn (spawner.Special[5], 1.3f, 1.65f, 30, !t);
		spawner.Spawn (spawner.Special[5], 1.8f, 2.5f, 30, !t);
		spawner.Spawn (spawner.Special[5], 2.05f, 1.25f, 30, !t);
		spawner.Spawn (spawner.Special[5], 2.3f, 2.5f, 30, !t);
		spawner.Spawn (spawner.Special[5], 2.8f, 2.6f, 30, !t);
		spawner.Spawn (spawner.Special[5], 2.8f, 1.15f, 30, !t);

		// CallSpawn divides this by spawnRate again, so the scheduled delay is 83 s at any rate.
		// At spawnRate 1.2, for example, 99.6 / 1.2 = 83. CheckSpawn can still start a wave
		// earlier once fewer than three enemies remain.
		nxtSpawnTime = (88-5)*spawnRate;
	}

	void SpawnFormation10(){
		scoreHolder.spawnCounter+=9;
		spawner.Spawn (spawner.Enemys[10], 1.1f, 1.62f, 15, 5.5f,1.2f);
		spawner.Spawn (spawner.Enemys[10], 1.2f, 1.62f, 15, 5.5f,1.2f);
		spawner.Spawn (spawner.Enemys[10], 1.3f, 1.62f, 15, 5.5f,1.2f);
		spawner.Spawn (spawner.Enemys[10], 1.1f, 1.62f, 15, 5.5f,1.65f);
		spawner.Spawn (spawner.Enemys[10], 1.2f, 1.62f, 15, 5.5f,1.65f);
		spawner.Spawn (spawner.Enemys[10], 1.3f, 1.62f, 15, 5.5f,1.65f);
		spawner.Spawn (spawner.Enemys[10], 1.1f, 1.62f, 15, 5.5f,2.5f);
		spawner.Spawn (spawner.Enemys[10], 1.2f, 1.62f, 15, 5.5f,2.5f);
		spawner.Spawn (spawner.Enemys[10], 1.3f, 1.62f, 15, 5.5f,2.5f);
		nxtSpawnTime = Random.Range (4.5f,6f);
	}


	void SpawnFormation11(){
		scoreHolder.spawnCounter +=6;
		// The int overload returns 7 or 8, choosing one special type for all three pairs.
		int i = Random.Range(7,9);
		spawner.Spawn (spawner.Enemys[5], 1.1f, 1.25f, 20, !t);
		spawner.Spawn (spawner.Special[i], 1.2f, 1.25f, 20, !t);

		spawner.Spawn (spawner.Enemys[5], 1.1f, 1.65f, 20, !t);
		spawner.Spawn (spawner.Special[i], 1.2f, 1.65f, 20, !t);

		spawner.Spawn (spawner.Enemys[5], 1.1f, 2.5f, 20, !t);
		spawner.Spawn (spawner.Special[i], 1.2f, 2.5f, 20, !t);

		// The int overload gives 9, 10 or 11 seconds before spawnRate scaling.
		nxtSpawnTime = Random.Range (9, 12);
	}

	void SpawnFormation12(){
		scoreHolder.spawnCounter+=5;

		spawner.Spawn (spawner.Special [3], 1.2f, 1.65f, 12, !t);

		spawner.Spawn (spawner.Special [3], 1.4f, 2.5f, 12, !t);

		spawner.Spawn (spawner.Special [4], 1.55f, 1.25f, 12, !t);

		spawner.Spawn (spawner.Special [3], 1.8f, 2.5f, 12, !t);
		spawner.Spawn (spawner.Special [3], 2f, 2.5f, 12, !t);

		nxtSpawnTime = Random.Range (6.5f, 8);
	}

//========================================== Small FORMATIONS ===================================


	void RefreshSmallFormationList(){
		// Builds the same kind of no-repeat shuffle as RefreshFormationList, but over ids 1..19.
		List<ushort> f = new List<ushort> (1);

		sFormationList = new ushort[19];

		for (ushort i = 1; i < 20; i++) {
			f.Add (i);
		}
		int r;

		for (ushort i = 0; i < sFormationList.Length; i++) {
			r = Random.Range (0, f.Count);
			sFormationList [i] = f [r];
			f.RemoveAt (r);

		}
		sFormationStage = 0;

	}

	void SpawnSmallFormation1(){
		scoreHolder.spawnCounter+=3;

		spawner.Spawn (spawner.Enemys[9], 1.17f, 1.25f, 5f, !t);
		spawner.Spawn (spawner.Enemys[9], 1.1f, 1.42f, 5f, !t);
		spawner.Spawn (spawner.Enemys[9], 1.17f, 1.65f, 5f, !t);
		nxtSpawnTime = Random.Range (2f,4f);
	}

	void SpawnSmallFormation2(){
		scoreHolder.spawnCounter+=4;
		spawner.Spawn (spawner.Enemys[3], 1.17f, 1.4f, 7, !t);
		spawner.Spawn (spawner.Enemys[3], 1.1f, 1.65f, 7, !t);
		spawner.Spawn (spawner.Special[4], 1.17f, 1.65f, 7, !t);
		spawner.Spawn (spawner.Enemys[3], 1.17f, 2f, 7, !t);

		nxtSpawnTime = Random.Range (3.5f,6f);

	}

	void SpawnSmallFormation3(){
		scoreHolder.spawnCounter+=3;

		int i = Random.Range(7,9);

		spawner.Spawn (spawner.Special[i], 1.25f, 1.45f, 20, !t);
		spawner.Spawn (spawner.Special[6], 1.1f, 1.65f, 20, !t);
		spawner.Spawn (spawner.Special[i], 1.25f, 1.83f, 20, !t);
		nxtSpawnTime = Random.Range (7f,12f);
	}

	void SpawnSmallFormation4(){
		scoreHolder.spawnCounter+=2;
		spawner.Spawn (spawner.Special[6], 1.1f, 1.65f, 15, !t);
		spawner.Spawn (spawner.Special[4], 1.1f, 1.65f, 15, !t);
		nxtSpawnTime = Random.Range (2f,4.5f);
	}

	void SpawnSmallFormation5(){
		scoreHolder.spawnCounter+=3;
		// One enemy type is picked from these indices and used for both side spawns.
		int[] j = new int[]{1, 4, 6, 7};

		int i = j [Random.Range (0, j.Length)];

		// The two calls differ only in the sign of the fourth argument.
		spawner.Spawn (spawner.Enemys[i], 1.1f, 1.4f, -7, 200, 9, !t, 0);
		spawner.Spawn (spawner.Enemys[i], 1.1f, 1.4f, 7, 200, 9, !t, 0);
		spawner.Spawn (spawner.Special[4], 1.17f, 1.4f, 9, !t);

		nxtSpawnTime = Random.Range (3.5f,6f);
	}

	void SpawnSmallFormation6(){
		scoreHolder.spawnCounter+=3;
		spawner.Spawn(spawner.Enemys[8], 1.1f, 2.5f, 7, 0.8f);
		spawner.Spawn(spawner.Enemys[8], 1.18f, 2.5f, 7, 0.8f);
		spawner.Spawn(spawner.Enemys[8], 1.26f, 2.5f, 7, 0.8f);
		nxtSpawnTime = Random.Range (2f,3.5f);
	}

	void SpawnSmallFormation7(){
		scoreHolder.spawnCounter+=2;
		spawner.Spawn (spawner.Enemys[3], 1.1f, 1.25f, 5, !t);
		spawner.Spawn (spawner.Enemys[3], 1.1f, 2.5f, 5, !t);
		nxtSpawnTime = Random.Range (2.5f,4.5f);
	}

	void SpawnSmallFormation8(){
		scoreHolder.spawnCounter+=3;
		spawner.Spawn (spawner.Enemys[9], 1.25f, 1.2f, 5, !t);
		spawner.Spawn (spawner.Enemys[9], 1.1f, 1.65f, 5, !t);
		spawner.Spawn (spawner.Enemys[9], 1.25f, 2.5f, 5, !t);
		nxtSpawnTime = Random.Range (2.5f,4.5f);
	}

	void SpawnSmallFormation9(){
		scoreHolder.spawnCounter+=2;
		int[] j = new int[]{0, 3, 5, 7, 9};
		int i = j [Random.Range (0, j.Length)];
		spawner.Spawn (spawner.Enemys[i], 1.1f, 1.5f, 8, !t);
		spawner.Spawn (spawner.Enemys[i], 1.1f, 1.85f, 8, !t);
		nxtSpawnTime = Random.Range (2.5f,4.5f);
	}

	void SpawnSmallFormation10(){
		scoreHolder.spawnCounter+=2;
		spawner.Spawn (spawner.Enemys[10], 1.1f, 1.2f, 10, 5.5f,2.5f);
		spawner.Spawn (spawner.Enemys[10], 1.1f, 2.5f, 10, 5.5f,1.2f);

		nxtSpawnTime = Random.Range (3.5f,5.5f);
	}

	void SpawnSmallFormation11(){
		scoreHolder.spawnCounter+=2;
		spawner.Spawn (spawner.Special [6], 1.1f, 1.65f, 15, !t);
		// This power-up type comes from 0..3, while the other power-up calls use 0..2 or fixed
		// values.
		spawner.powerUp (spawner.powerUpObj, 1.1f, 1.65f, Random.Range (0, 4), 15f);
		nxtSpawnTime = Random.Range (4.5f,6f);
	}

	void SpawnSmallFormation12(){
		scoreHolder.spawnCounter +=3;

		int[] j = new int[]{2, 6, 7};
		int i = j [Random.Range (0, j.Length)];
		int[] k = new int[]{9, 5, 3, 0, 7};
		int a = k [Random.Range (0, k.Length)];

		spawner.Spawn (spawner.Enemys[a], 1.1f, 1.65f, 9, !t);
		// This middle enemy passes t (true), whereas its neighbours pass !t.
		spawner.Spawn (spawner.Enemys[i], 1.2f, 1.65f, -7, 200, 9, t, 0);
		spawner.Spawn (spawner.Enemys[a], 1.3f, 1.65f, 9, !t);

		nxtSpawnTime = Random.Range (4.5f,6f);
	}

	void SpawnSmallFormation13(){
		scoreHolder.spawnCounter+=3;

		spawner.Spawn (spawner.Enemys[7], 1.1f, 1.31f, 7, 300, 4, t, 0);
		spawner.Spawn (spawner.Enemys[7], 1.2f, 1.31f, 7, 300, 4, t, 0.4f);
		spawner.Spawn (spawner.Enemys[7], 1.3f, 1.31f, 7, 300, 4, t, 0.8f);

		nxtSpawnTime = Random.Range (3f,5f);
	}

	void SpawnSmallFormation14(){
		scoreHolder.spawnCounter+=2;

		spawner.Spawn (spawner.Enemys[11], 1.1f, 2.25f, 10, 200, 6, t, 0.5f);
		spawner.Spawn (spawner.Enemys[11], 1f, 2.25f, 10, 200, 6, t, 0);

		nxtSpawnTime = Random.Range (3f,5f);
	}
		
	void SpawnSmallFormation15(){
		scoreHolder.spawnCounter+=3;

		int[] j = new int[]{2, 3, 6, 7};

		int i = j [Random.Range (0, j.Length)];

		spawner.Spawn (spawner.Enemys[i], 1.23f, 1.65f, 6, 200, 17, t, 1);

		// Spawns the extra enemy about 80% of the time. The counter is raised only in that branch,
		// so the total stays at 3 or 4 to match what was created.
		if (Random.value > 0.2f) {
			spawner.Spawn (spawner.Special[6], 1.1f, 1.65f, 17, !t);
			scoreHolder.spawnCounter++;
		}

		spawner.Spawn (spawner.Special[7], 1.33f, 1.65f, 17, !t);

		spawner.Spawn (spawner.Enemys[i], 1.23f, 1.65f, 6, 200, 17, t, 0 	);

		nxtSpawnTime = Random.Range(7.5f,12f);

	}

	void SpawnSmallFormation16(){
		scoreHolder.spawnCounter +=2;

		// Picks one of two enemy types with equal odds. Both branches count toward the 2 already
		// added.
		if(Random.value > 0.5f)
			spawner.Spawn (spawner.Enemys[3], 1.1f, 1.25f, 6, !t);
		else
			spawner.Spawn (spawner.Enemys[9], 1.1f, 1.25f, 6, !t);

		spawner.Spawn (spawner.Special[4], 1.17f, 1.25f, 6, !t);

		nxtSpawnTime = Random.Range (3.5f,6f);
	}

	void SpawnSmallFormation17(){
		scoreHolder.spawnCounter+=3;

		spawner.Spawn (spawner.Special[3], 1.1f, 1.65f, 9, !t);

		// The middle enemy is Enemys[3] or Enemys[9] with equal odds. It is already part of the 3
		// counted above.
		if (Random.value > 0.5f) 
			spawner.Spawn (spawner.Enemys[3], 1.2f, 1.65f, 9, !t);
		else
			spawner.Spawn (spawner.Enemys[9], 1.2f, 1.65f, 9, !t);

		spawner.Spawn (spawner.Special[3], 1.3f, 1.65f, 9, !t);

		nxtSpawnTime = Random.Range (4f,6f);
	}

	void SpawnSmallFormation18(){
		scoreHolder.spawnCounter+=2;

		// A mirrored pair: the two calls differ only in the sign of the fourth argument.
		spawner.Spawn (spawner.Special[8], 1.1f, 1.4f, -7, 200, 9, !t, 0);
		spawner.Spawn (spawner.Special[8], 1.1f, 1.4f, 7, 200, 9, !t, 0);
	}

	void SpawnSmallFormation19(){
		// Counts two Enemys[3] and two Special[8] spawns.
		scoreHolder.spawnCounter+=4;

		spawner.Spawn (spawner.Enemys[3], 1.1f, 1.5f, 12, !t);
		spawner.Spawn (spawner.Special[8], 1.2f, 1.5f, 12, !t);
		spawner.Spawn (spawner.Enemys[3], 1.1f, 1.85f, 12, !t);
		spawner.Spawn (spawner.Special[8], 1.2f, 1.85f, 12, !t);


	}

	void SpawnSmallFormation20(){
		scoreHolder.spawnCounter+=0;
	}


		
}
