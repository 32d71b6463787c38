/*
 * Enables the script entry for the level held by the tagged Continue object, locks the
 * switch-player button unless a saved preference matches or the level is 13, then destroys the
 * Continue object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStarter : MonoBehaviour {

    public MonoBehaviour[] script;
	private int startingLevel;

    public Sprite lockedPlayerSwitch;

    void Awake () {
		Continue level = GameObject.FindGameObjectWithTag ("Continue").GetComponent<Continue>();
		startingLevel = level.level;
		// Levels are 1-based, so level 1 enables script[0].
		script [startingLevel - 1].enabled = true;
		

        if (PlayerPrefs.GetInt("premiumStatus") != 41253 && startingLevel != 13)
        {
            GameObject playerSwitchButton = GameObject.FindGameObjectWithTag("SwitchPlayer");
            Destroy(playerSwitchButton.GetComponent<Button>());
            Destroy(playerSwitchButton.GetComponent<UnityEngine.EventSystems.EventTrigger>());
            playerSwitchButton.GetComponent<Image>().sprite = lockedPlayerSwitch;
        }

        Destroy (level.gameObject);
    }
}
