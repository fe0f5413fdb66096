/*
 * Ends a level fight like ResultMenuFight. On a win it also raises the saved unlock level in the
 * tiep key and in TienLennn.Len.
 */
using System.Collections;
using UnityEngine;

public class ResulImpos : MonoBehaviour
{
    public GameObject win;
    public GameObject lose;
    public GameObject thoat;
    public int NN;

    void Update()
    {
        // NN is the level after the one that was played. For example, sprit 5 gives NN 6.
        NN = PlayerPrefs.GetInt("sprit") + 1;
        if (HealthEne.Mau <= 0 || HealthPla.Mau <= 0)
        {
            StartCoroutine(KetThuc());
        }
    }

    IEnumerator KetThuc()
    {
        yield return new WaitForSeconds(1);

        if (HealthEne.Mau <= 0 && HealthPla.Mau > 0)
        {
            win.SetActive(true);
            // Progress is only raised, never lowered, so replaying an earlier level keeps the
            // higher unlock.
            if (TienLennn.Len < NN)
            {
                TienLennn.Len = NN;
                PlayerPrefs.SetInt("tiep", TienLennn.Len);
            }
        }

        if (HealthEne.Mau > 0 && HealthPla.Mau <= 0)
        {
            lose.SetActive(true);
        }
        yield return new WaitForSeconds(2);

        thoat.SetActive(true);
    }
}
