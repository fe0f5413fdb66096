/*
 * Pause menu. Dung shows the menu and stops game time, and Tipp hides it and resumes. VeMain
 * restores time before changing scenes, because Time.timeScale stays in effect across scene loads.
 * Audioo toggles the global volume. Likke opens a fixed web page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauMe : MonoBehaviour
{
    public string tenn;
    public GameObject PauMeenu;

    public void Dung()
    {
        PauMeenu.SetActive(true);
        Time.timeScale = 0;
    }

    public void VeMain()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(tenn);
    }

    public void Tipp()
    {
        Time.timeScale = 1;
        PauMeenu.SetActive(false);
    }

    public void Audioo()
    {
        // Only an exact 0 switches to 1. Any other volume goes to 0.
        if(AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
    }    
    
    public void Likke()
    {
        Application.OpenURL("https://fanpage.example/game-page");
    }
}
