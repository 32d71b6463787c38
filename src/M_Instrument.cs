using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class M_Instrument : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(this.gameObject.name + ": X: " + (transform.position.x / Screen.width) + " Y: " + (Screen.height / transform.position.y));
    }
}
