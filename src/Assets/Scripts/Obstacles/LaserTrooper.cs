/*
 * Plays a launch sound and the "Launch" animation trigger when Launch is called. Its own Animator
 * runs only between entering a BulletEnd trigger and entering End. Its volume copies the
 * ExploSound source.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaserTrooper : MonoBehaviour
{
    #region Declarations
    public Animator anim;
    private AudioSource audioSource;
    #endregion
    #region Methods
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = GameObject.FindGameObjectWithTag("ExploSound").GetComponent<AudioSource>().volume;
        // Stays off until the BulletEnd trigger switches it on.
        GetComponent<Animator>().enabled = false;    
    }

    public void Launch()
    {
        audioSource.Play();
        anim.SetTrigger("Launch");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("BulletEnd"))
        {
            GetComponent<Animator>().enabled = true;
        }
        else if (other.CompareTag("End")){
            GetComponent<Animator>().enabled = false;
        }
    }
    #endregion
}
