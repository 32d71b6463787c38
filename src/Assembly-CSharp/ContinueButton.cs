/*
 * Wires this object's UI button so each click passes its level to the Continue component found by
 * the "Continue" tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueButton : MonoBehaviour
{
    public int level;
    private Continue cont;

    private void Start()
    {
        cont = GameObject.FindGameObjectWithTag("Continue").GetComponent<Continue>();
        GetComponent<Button>().onClick.AddListener(() => cont.ContinueButton(level));
    }

    private void OnDestroy()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
}
