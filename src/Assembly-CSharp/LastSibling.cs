/*
 * Makes this UI element the last sibling so it draws on top, either once at start or every frame
 * if update is set.
 */
using UnityEngine;

public class LastSibling : MonoBehaviour
{
    public bool update;

    void Start()
    {
        if (!update)
            GetComponent<RectTransform>().SetAsLastSibling();
    }

    void Update()
    {
        if (update)
            GetComponent<RectTransform>().SetAsLastSibling();

    }
}
