using UnityEngine;
using UnityEngine.SceneManagement;

//carries the chosen level from the menu to the game scene (read by GameStarter)
public class Continue : MonoBehaviour
{
    public int level;

    public void ContinueButton(int i)
    {
        bool premium = CloudSave.IsCloudActive ? CloudSave.Premium == 41253 : PlayerPrefs.GetInt("premiumStatus") == 41253;
        int maxLevel = CloudSave.IsCloudActive ? CloudSave.MaxLevel : PlayerPrefs.GetInt("MaxLevel");

        //level 1 and demo are open to all
        if (i != 1 && i != 13)
        {
            //continue and endless mode are premium
            if (!premium)
            {
                Debug.Log("Level " + i + ": Premium required");
                return;
            }
            //MaxLevel holds the highest level unlocked
            if (i != 12 && i > maxLevel)
            {
                Debug.Log("Level " + i + ": Locked, reach it first (unlocked up to level " + Mathf.Max(maxLevel, 1) + ")");
                return;
            }
        }

        level = i;
        DontDestroyOnLoad(gameObject);
        SceneManager.LoadScene("1");
    }
}
