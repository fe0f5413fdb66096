/*
 * Keeps the first team's health in the static Mau, the value that the result screens and
 * HuyControl watch. In the fight scenes the maximum starts at 100. After two seconds it is reset
 * from the count of tagged objects, and health is refilled.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

public class HealthPla : MonoBehaviour
{
    public float mauMax;
    public float ma;
    public static float Mau;
    public int a, b;

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "Fightt" || SceneManager.GetActiveScene().name == "watch")
        {
            mauMax = 100;
            StartCoroutine(Mauu());
        }
        // Runs before the coroutine ends, so Mau is 100 for the first two seconds in the fight
        // scenes.
        Mau = mauMax;

    }

    IEnumerator Mauu()
    {
        yield return new WaitForSeconds(1);
        a = GameObject.FindGameObjectsWithTag("pla").Length;
        b = GameObject.FindGameObjectsWithTag("ene").Length;
        yield return new WaitForSeconds(1);

        // Example: two pla objects and one ene give 3, so the maximum becomes 120. Totals other
        // than 2 or 3 give 190.
        if (a + b == 2)
        {
            mauMax = 70;
        }
        else if(a+b == 3)
        {
            mauMax = 120;
        }
        else
        {
            mauMax = 190;
        }
        Mau = mauMax;
    }


    void Update()
    {
        // These per-frame counts only update the inspector fields. The scaling below does not use
        // them.
        a = GameObject.FindGameObjectsWithTag("pla").Length;
        b = GameObject.FindGameObjectsWithTag("ene").Length;
        ma = Mau;
        if (Mau >= 0)
        {
            this.transform.localScale = new Vector3(Mau / mauMax, 1, 1);
        }
        else
        {
            // A negative Mau would otherwise give a negative scale and flip the bar.
            this.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    public static void TruMau()
    {
        // Rate-based: about 2 points per second when called every frame.
        Mau = Mau - (2 * Time.deltaTime);
    }

    public static void TruNhiuMau()
    {
        Mau = Mau - (3 * Time.deltaTime);
    }
}
