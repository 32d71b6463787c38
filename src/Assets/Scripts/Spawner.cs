/*
 * Instantiates enemy, boss and power-up prefabs at positions given relative to the screen,
 * configures each one's movement or boss script with screen-scaled values, and parents it under
 * the canvas. Every spawn method overwrites the shared spawnPoint and spawnedObject fields, so
 * ReturnSpawn gives back only the most recent object. Horizontal position multiplies Screen.width
 * by x, but vertical position and every size or speed argument divide a screen dimension, so
 * larger arguments produce smaller values. Stars toggles a tagged particle system that Start must
 * look up first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spawner : MonoBehaviour {
    public Transform canvas;
    GameObject spawnedObject;
    Vector3 spawnPoint;

    public GameObject powerUpObj;
    public GameObject[] Enemys;
    public GameObject[] Bosses;
    public GameObject[] Special;
    public GameObject[] MegaBoss;

    public Text helpText;
    public Text helpLevel;
    public bool runAmbient = false;
    public bool ambientClearing = false;
    public int ambientStage;

    ParticleSystem stars;

    void Start()
    {
        // The tag lookup happens only here, so Stars depends on Start having already run.
        stars = GameObject.FindGameObjectWithTag("Stars").GetComponent<ParticleSystem>();
    }

    public void Stars(bool active)
    {
        if (active)
            stars.Play();
        else
            stars.Pause();
    }

    /// <summary>
    /// This variant sets movementType true. Amplitude and w divide Screen.height, and speed divides
    /// Screen.width, so on a 1920x1080 screen an amplitude of 10 gives 108 and a speed of 4 gives
    /// 480.
    /// </summary>
    public void Spawn(GameObject obj, float x, float y, float amplitude, float w, float speed, bool fire, float phase = 0f)
    {
        // x is a fraction of the width, but y divides the height: x 0.5 and y 4 on a 1920x1080
        // screen give the point (960, 270).
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);

        Movement moveObject = spawnedObject.GetComponent<Movement>();
        moveObject.amplitude = Screen.height / amplitude;
        moveObject.w = Screen.height / w;
        moveObject.movementType = true;
        moveObject.speed = Screen.width / speed;
        moveObject.fire = fire;
        // phase is given in multiples of PI, so 0.5 becomes PI/2.
        moveObject.phase = Mathf.PI * phase;

        // With worldPositionStays false, the instantiated position is reinterpreted relative to
        // the canvas, so the next line restores the world-space spawn point.
        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }

    /// <summary>
    /// Overload choice depends on the last argument's type. A bool selects this overload, and a
    /// float selects the Move2 overload below. An integer literal converts to float, never to bool.
    /// </summary>
    public void Spawn(GameObject obj, float x, float y, float speed, bool fire)
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);

        Movement moveObject = spawnedObject.GetComponent<Movement>();
        moveObject.movementType = false;
        moveObject.speed = Screen.width / speed;
        moveObject.fire = fire;

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }

    /// <summary>
    /// The prefab must already carry a Move2 component, because this overload configures that
    /// component and does not touch Movement.
    /// </summary>
    public void Spawn(GameObject obj, float x, float y, float speed, float delayTurn)
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);

        Move2 moveScript = spawnedObject.GetComponent<Move2>();
        moveScript.speed = Screen.width / speed;
        moveScript.delayTurn = delayTurn;

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }

    public void Spawn(GameObject obj, float x, float y, float speed, float delayTurn, float targetHeight)
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);

        Move3 moveScript = spawnedObject.GetComponent<Move3>();
        moveScript.speed = Screen.width / speed;
        moveScript.delayTurn = delayTurn;
        // targetHeight is also a divisor, so 3 on a screen 1080 tall gives 360.
        moveScript.targetHeight = Screen.height / targetHeight;

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }

    public void Spawn(GameObject obj, float x, float y, float speed)
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);

        Movement moveObject = spawnedObject.GetComponent<Movement>();
        moveObject.movementType = false;
        moveObject.speed = Screen.width / speed;

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;

        // The object starts invincible. After 3.5 seconds, Invoke calls the Movement method named
        // Stop, looked up by its string name, so that string must keep matching the method's name.
        spawnedObject.GetComponent<Health>().invincible = true;
        moveObject.Invoke("Stop", 3.5f);
    }

    /// <summary>
    /// Boss_1, Boss_3 and Boss_5 differ only in which boss component receives the same three
    /// screen-scaled values.
    /// </summary>
    public void Boss_1(GameObject obj, float x, float y, float amplitude, float w, float speed)
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);

        Boss1 boss1 = spawnedObject.GetComponent<Boss1>();
        boss1.amplitude = Screen.height / amplitude;
        boss1.w = Screen.height / w;
        boss1.speed = Screen.width / speed;

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }

    public void Boss_3(GameObject obj, float x, float y, float amplitude, float w, float speed)
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);

        Boss3 boss3 = spawnedObject.GetComponent<Boss3>();
        boss3.amplitude = Screen.height / amplitude;
        boss3.w = Screen.height / w;
        boss3.speed = Screen.width / speed;

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }

    public void Boss_5(GameObject obj, float x, float y, float amplitude, float w, float speed)
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);

        Boss5 boss5 = spawnedObject.GetComponent<Boss5>();
        boss5.amplitude = Screen.height / amplitude;
        boss5.w = Screen.height / w;
        boss5.speed = Screen.width / speed;

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }

    /// <summary>
    /// No script values are set here, so the prefab's own settings drive the final boss.
    /// </summary>
    public void Boss_final(GameObject obj, float x, float y)
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }

    /// <summary>
    /// Returns null until one of the spawn methods has run.
    /// </summary>
    public GameObject ReturnSpawn()
    {
        return spawnedObject;
    }

    public void powerUp(GameObject obj, float x, float y, int pwrUpInt, float speed)
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);
        spawnedObject.GetComponent<PowerUp>().speed = Screen.width / speed;
        // The caller chooses powerInt, and this method passes it through unchanged.
        spawnedObject.GetComponent<PowerUp>().powerInt = pwrUpInt;

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }
    public void SpawnNewMove2(GameObject obj, float x, float y, float speed, float delayTurn)//add new Move2 to obj
    {
        spawnPoint = new Vector3(Screen.width * x, Screen.height / y, 0);
        spawnedObject = Instantiate(obj, spawnPoint, obj.transform.rotation);
        // Any existing Movement is disabled rather than removed, so the added Move2 moves the
        // object while Movement stays attached.
        if(spawnedObject.GetComponent<Movement>() != null)
        {
            spawnedObject.GetComponent<Movement>().enabled = false;
        }
        Move2 moveScript = spawnedObject.AddComponent<Move2>();
        moveScript.speed = Screen.width / speed;
        moveScript.delayTurn = delayTurn;

        spawnedObject.transform.SetParent(canvas, false);
        spawnedObject.transform.position = spawnPoint;
    }
}
