using UnityEngine;
using UnityEngine.SceneManagement;

//on the GameController canvas: scene change, screen effect and tap sound
public class UIController : MonoBehaviour
{
    public Animator screenEffect;
    public AudioSource tapSound;

    public void SceneChange(string scene)
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
    }

    public void FireEffect()
    {
        if (PlayerPrefs.GetInt("screenEffect") == 1)
            screenEffect.SetTrigger("Fire");
    }

    public void TapEffect()
    {
        tapSound.Play();
    }
}
