using UnityEngine;

//keeps the object at sortOrder in the draw order while enabled
public class UISortingOrder : MonoBehaviour
{
    public int sortOrder;

    void Update()
    {
        GetComponent<RectTransform>().SetSiblingIndex(sortOrder);
    }
}
