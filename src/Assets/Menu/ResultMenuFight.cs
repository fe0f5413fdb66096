/*
 * Watches the two shared health values and ends the fight once either reaches zero. It waits one
 * second and shows the win or lose panel. After another second it shows the exit and retry
 * objects. Laii reloads the scene named ten.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResultMenuFight : MonoBehaviour
{
    public GameObject win;
    public GameObject lose;
    public GameObject thoat;
    public GameObject lai;
    public int h, j;
    public string ten;


    void Update()
    {
        h = PlayerPrefs.GetInt("Ho");
        j = PlayerPrefs.GetInt("Jo");

        if (HealthEne.Mau <= 0 || HealthPla.Mau <= 0)
        {
            StartCoroutine(KetThuc());
        }
    }

    IEnumerator KetThuc()
    {
        yield return new WaitForSeconds(1);

        // If both values are at zero when this check runs, neither panel is shown, but the exit
        // and retry objects still appear.
        if (HealthEne.Mau <= 0 && HealthPla.Mau > 0)
        {
            win.SetActive(true);
        }

        if (HealthEne.Mau > 0 && HealthPla.Mau <= 0)
        {
            lose.SetActive(true);
        }
        yield return new WaitForSeconds(1f);

        thoat.SetActive(true);
        lai.SetActive(true);
    }

    public void Laii()
    {
        SceneManager.LoadScene(ten);
    }
}
