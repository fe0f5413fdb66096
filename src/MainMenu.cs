/*
 * Main-menu buttons. They load three scenes named in the inspector, quit the application, or erase
 * all saved PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public string ten1, ten2, ten3;
    public string wa;

    public void Fightt()
    {
        SceneManager.LoadScene(ten1);
    }

    public void Surva()
    {
        SceneManager.LoadScene(ten2);
    }

    public void Tett()
    {
        SceneManager.LoadScene(ten3);
    }
    
    public void Quitt()
    {
        Application.Quit();
    }

    public void Dele()
    {
        // This also removes tiep, so TienLennn falls back to one unlocked level.
        PlayerPrefs.DeleteAll();
    }
}
