/*
 * Runs a scripted demo level as a chain of timed steps that poll every half second. Start sets up
 * the UI and schedules the first check. When a check's condition holds, it raises the shared phase
 * counter, spawns the next enemy, shows matching help text, cancels itself and schedules the next
 * step. Progress is judged by comparing ScoreHolder's spawnCounter with deathCounter, so each step
 * raises spawnCounter by the number of enemies it spawns. ShowInfo picks its text from phase, so
 * each step raises phase before the text for that step is shown.
 */
using UnityEngine;
using UnityEngine.UI;   

public class DemoLevel : MonoBehaviour
{
    ScoreHolder scoreHolder; Spawner spawner; Text levelBanner;
    int n; float time;
    public GameObject demoInfo;
    Text infoText;
    PlayerController player;
    Animator infoAnim;
    /// <summary>
    /// Index of the current demo step, from 0 to 6. It selects the text in ShowInfo, and only the
    /// step methods change it.
    /// </summary>
    int phase;
    void Start()                                                                               //Initialization of required values.
    {
        // The info text object is created as a child of the GameController object, and its Text
        // and Animator are cached for every later phase.
        GameObject info = Instantiate(demoInfo, GameObject.FindGameObjectWithTag("GameController").GetComponent<Transform>());
        infoText = info.GetComponent<Text>();
        scoreHolder = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<ScoreHolder>();
        spawner = GetComponent<Spawner>();
        scoreHolder.levelText.text = "DEMO";
        levelBanner = GameObject.FindGameObjectWithTag("levelBanner").GetComponent<Text>();
        levelBanner.text = "Demo";
        levelBanner.GetComponent<Animator>().SetTrigger("Flash");
        spawner.ambientStage = 2; spawner.helpLevel.text = "Demo"; spawner.helpText.text = " -Information is given";
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        infoAnim = infoText.gameObject.GetComponent<Animator>();
        // ShowInfo runs at 2.7 s while phase is still 0, so it shows the switch instructions.
        // Polling for the switch starts a tenth of a second later.
        Invoke("ShowInfo", 2.7f);
        InvokeRepeating("CheckIfSwitched", 2.8f, 0.5f);
    }

    void CheckIfSwitched()                                                                                  //Checks for player switch.
    {
        // Any mode other than base_mode counts as a switch.
        if (player.mode != (int)PlayerController.Mode.base_mode)
        {
            phase++;
            // The counter is raised by three before the three spawns. If spawnCounter and
            // deathCounter are both 5, spawnCounter becomes 8, and CheckIfDead passes only once
            // deathCounter reaches 8.
            scoreHolder.spawnCounter = scoreHolder.spawnCounter + 3;
            spawner.Spawn(spawner.Special[1], 1.1f, 1.24f, 20);
            spawner.Spawn(spawner.Special[1], 1.1f, 1.64f, 20);
            spawner.Spawn(spawner.Special[1], 1.1f, 2.4f, 20);
            ShowInfo();
            // The poll is cancelled so this step runs only once. The next poll is then started,
            // after a 2.5 s delay.
            CancelInvoke("CheckIfSwitched");
            InvokeRepeating("CheckIfDead", 2.5f, 0.5f);
        }
    }

    void CheckIfDead()                                                                                          //Checks for player death.
    {
        // Passes once every enemy counted in spawnCounter has been counted in deathCounter.
        if (scoreHolder.spawnCounter <= scoreHolder.deathCounter)
        {
            phase++;
            infoAnim.SetBool("Fade", true);
            levelBanner.text = "NEW TROOPS!";
            levelBanner.GetComponent<Animator>().SetTrigger("Flash");
            // The info text fades out and the banner flashes alone for 2.5 s before the shield
            // spawns.
            Invoke("SpawnSuperShield", 2.5f);
            CancelInvoke("CheckIfDead");
        }
    }

    void SpawnSuperShield()                                                                    //Spawns a Super Shield. Same procedure for subsequent methods.
    {
        // Clears the fade set in CheckIfDead so the new text is visible again.
        infoAnim.SetBool("Fade", false);
        scoreHolder.spawnCounter++;
        spawner.Spawn(spawner.Special[6], 1.1f, 1.64f, 17);
        ShowInfo();
        // Polling waits 1 s after the spawn before the first comparison.
        InvokeRepeating("CheckIfShieldDead", 1, 0.5f);
    }

    void CheckIfShieldDead()
    {
        if (scoreHolder.spawnCounter <= scoreHolder.deathCounter)
        {
            phase++;
            scoreHolder.spawnCounter++;
            ShowInfo();
            spawner.Spawn(spawner.Special[7], 1.1f, 1.64f, 17);
            CancelInvoke("CheckIfShieldDead");
            // The laser troop check uses the same spawn-then-compare pattern, with one spawn
            // counted per step.
            InvokeRepeating("CheckIfLaserDead", 1, 0.5f);
        }
    }

    void CheckIfLaserDead()
    {
        if (scoreHolder.spawnCounter <= scoreHolder.deathCounter)
        {
            phase++;
            scoreHolder.spawnCounter++;
            ShowInfo();
            spawner.Spawn(spawner.Special[8], 1.1f, 1.64f, 17);
            CancelInvoke("CheckIfLaserDead");
            InvokeRepeating("CheckIfMGDead", 1, 0.5f);
        }
    }

    void CheckIfMGDead()
    {
        if (scoreHolder.spawnCounter <= scoreHolder.deathCounter)
        {
            // Phase is not raised here. SpawnMineLauncher raises it to 5 after the banner delay.
            infoAnim.SetBool("Fade", true);
            CancelInvoke("CheckIfMGDead");
            levelBanner.text = "New Boss!";
            levelBanner.GetComponent<Animator>().SetTrigger("Flash");
            Invoke("SpawnMineLauncher", 2.5f);
        }
    }

    void SpawnMineLauncher()
    {
        phase++;
        ShowInfo();
        scoreHolder.spawnCounter++;
        infoAnim.SetBool("Fade", false);
        // The boss goes through Boss_final rather than Spawn, and it counts as one entry in
        // spawnCounter.
        spawner.Boss_final(spawner.MegaBoss[3], 1.13f, 1.65f);
        InvokeRepeating("CheckBossCondition", 3f, 0.5f);
    }

    void CheckBossCondition()
    {
        if (scoreHolder.spawnCounter <= scoreHolder.deathCounter)
        {
            levelBanner.text = "AND MORE!";
            levelBanner.GetComponent<Animator>().SetTrigger("Flash");
            infoAnim.SetBool("Fade", true);
            CancelInvoke("CheckBossCondition");
            Invoke("Conclusion", 2.5f);
            // Phase becomes 6 here, well before Conclusion runs 2.5 s later, so the final screen
            // shows the premium text.
            phase++;
        }
    }

    void Conclusion()                                                                                       //The final info screen.
    {
        ShowInfo();
    }

    void ShowInfo()                                                                                         //Fills up the screen at every Phase.
    {
        // Cases 0 to 6 match the values phase takes through the chain. Any other value leaves the
        // text unchanged.
        switch (phase)
        {
            case 0:
                {
                    infoAnim.SetBool("Fade", false);
                    infoText.text = "<size=35>Player Switch</size>\n" +
                        "<size=25>Double Tap the button between movement controls to switch</size>";
                    break;
                }
            case 1:
                {
                    infoText.text = "<size=35>Try Them!</size>\n" +
                        "<size=25>Kill the enemies to proceed</size>";
                    break;
                }
            case 2:
                {
                    infoText.text = "<size=35>Super Shield</size>\n" +
                        "<size=25>Damage the core by using Laser SpaceShip</size>";
                    break;
                }
            case 3:
                {
                    infoText.text = "<size=35>Laser Troop</size>\n" +
                        "<size=25>Stay away from his path when he shoots</size>";
                    break;
                }
            case 4:
                {
                    infoText.text = "<size=35>Machine Gun Troop</size>\n" +
                        "<size=25>Advisable to take it down using Missle Spaceship</size>";
                    break;
                }
            case 5:
                {
                    infoText.text = "<size=35>Mine Launcher</size>\n" +
                        "<size=25>KILL IT!</size>";
                    break;
                }
            case 6:
                {
                    infoAnim.SetBool("Fade", false);
                    infoText.text = "<size=35>PREMIUM</size>\n\n" +
                        "<size=25>+AD-Free+\nRevive\nContinue\nStartingPowerUp\n\n+New+\nTroops\nBoss\n\n+Endless Mode+</size>";
                    // Child 0 of the info text is a button. It is shown only on the final screen
                    // and is wired to SceneChange.
                    infoText.GetComponent<Transform>().GetChild(0).gameObject.SetActive(true);
                    infoText.GetComponent<Transform>().GetChild(0).GetComponent<Button>().onClick.AddListener(SceneChange);
                    break;
                }
        }
    }

    void SceneChange()                                                                                    //Handles the scene change through button.
    {
        // Removes the listener added in phase 6 before the scene change.
        infoText.GetComponent<Transform>().GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        // UIController performs the load of the MainMenu scene.
        GameObject.FindGameObjectWithTag("GameController").GetComponent<UIController>().SceneChange("MainMenu");
    }
}
