/*
 * Makes the button non-interactable whenever the time scale is 0, and restores it otherwise,
 * checking every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0)
        {
            GetComponent<Button>().interactable = false;
        }
        else
        {
            GetComponent<Button>().interactable = true;
        }
    }
}
