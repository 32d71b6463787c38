/*
 * Spawns an ambient prefab every delay seconds while the Spawner's runAmbient is on, picking the
 * prefab by the Spawner's ambientStage. Each one is parented under the GameController canvas right
 * after this spawner. The timer pauses while ambient is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmbientSpawner : MonoBehaviour
{
    #region Declarations
    private Transform canvas;
    public GameObject[] ambientPrefab;
    private Spawner spawnManager;
    private GameObject spawnedObject;
    private int currentAmbientStage;
    private float time;
    public float delay;
    #endregion
    #region Methods
    void Start()
    {
        spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<Spawner>();
        canvas = GameObject.FindGameObjectWithTag("GameController").transform;
        // Starting at delay makes the first spawn happen on the first frame that ambient runs.
        time = delay;
    }
    void Update()
    {
        // The stage is read every frame and indexes ambientPrefab, so it must stay below the array
        // length.
        currentAmbientStage = spawnManager.ambientStage;
        if (spawnManager.runAmbient)
        {
            time += Time.deltaTime;
        }
        if (time >= delay && spawnManager.runAmbient)
        {
            Spawn();
            time = 0;
        }
    }
    void Spawn()
    {
        spawnedObject = Instantiate(ambientPrefab[currentAmbientStage], transform.position, transform.rotation);
        // Parented without keeping world position; the position is then set explicitly below.
        spawnedObject.transform.SetParent(canvas, false);
        // Stages above 4 spawn at height/1.25, 80% up the screen, instead of at the spawner's
        // height.
        if (currentAmbientStage > 4)
        {
            spawnedObject.transform.position = new Vector3(transform.position.x, Screen.height / 1.25f, 0);
        }
        else
        {
            spawnedObject.transform.position = transform.position;
        }
        // As the next sibling, it is drawn just above the spawner.
        spawnedObject.transform.SetSiblingIndex(transform.GetSiblingIndex() + 1);
    }
    #endregion
}
