/*
 * Every frame sets the Button's interactable to the opposite of enemyDisable, so other code only
 * flips the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class shootButton : MonoBehaviour
{
    public bool enemyDisable;

    // Update is called once per frame
    void Update()
    {
        if (enemyDisable)
        {
            GetComponent<Button>().interactable = false;
        }
        else
        {
            GetComponent<Button>().interactable = true;
        }
    }
}
