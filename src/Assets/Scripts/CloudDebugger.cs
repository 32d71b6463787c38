/*
 * Keeps a single debug panel alive across scene loads and exposes static methods that write
 * database, status, action and vibration messages into its text children. Each writer does nothing
 * while its text field is null, so messages sent before Awake has found the texts are dropped.
 */
using UnityEngine;
using UnityEngine.UI;


public class CloudDebugger : MonoBehaviour
{
    private static CloudDebugger instance;
    public static Text statusText;
    public static Text databaseText;
    public static Text actionText;
    public static Text vibTxt;
    public static CloudDebugger Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // A later copy destroys its own object and returns, so the static text fields keep
        // pointing at the first panel's children.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);

        // Texts are found under the first child, at child indices 0, 1, 2 and 5. If a Text
        // component is missing, setup returns early, and the later fields stay null, so their
        // writers stay silent.
        if (gameObject.activeSelf)
        {
            databaseText = transform.GetChild(0).GetChild(0).GetComponent<Text>();

            if (databaseText == null) return;
            databaseText.text = "Ready to Debug";

            statusText = transform.GetChild(0).GetChild(1).GetComponent<Text>();

            if (statusText == null) return;
            statusText.text = "Ready to Debug";

            actionText = transform.GetChild(0).GetChild(2).GetComponent<Text>();

            if (actionText == null) return;
            actionText.text = "Ready to Debug";

            vibTxt = transform.GetChild(0).GetChild(5).GetComponent<Text>();

            
        }
    }

    public static void UpdateDatabase(string database)
    {
        if (databaseText == null) return;
        databaseText.text = database;
    }

    public static void UpdateStatus(string status)
    {
        if (statusText == null) return;
        statusText.text = status;
    }

    public static void UpdateAction(string action)
    {
        if (actionText == null) return;
        actionText.text = action;
    }

    public void AddCoins()
    {
        CloudSave.AddCoins(100);   
    }

    public static void EDebugVibration(string str)
    {
    }

    public static void DebugVibration(string str)
    {
        if (vibTxt == null) return;
        vibTxt.text = str;
    }

    /// <summary>
    /// This appends instead of replacing, so repeated calls build up a running log in the vibration
    /// text.
    /// </summary>
    public static void CDebugVibration(string str)
    {
        if (vibTxt == null) return;
        vibTxt.text += str;
    }
}
