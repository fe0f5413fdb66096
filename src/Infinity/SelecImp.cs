/*
 * Builds a level fight. The player's fighter spawns at cekk at once, its controller follows after
 * 2.5 seconds, and the level's enemy appears at check after 30 seconds.
 */
using System.Collections;
using UnityEngine;

public class SelecImp : MonoBehaviour
{
    public GameObject[] pla;
    public GameObject[] contr;
    public GameObject[] ene;
    public int k , n;
    public Transform check, cekk;

    void Start()
    {
        k = PlayerPrefs.GetInt("pla1");
        n = PlayerPrefs.GetInt("sprit");
        // k comes from the pla1 key that Ran1dom saves and must be at least 1 for this index.
        Instantiate(pla[k - 1], new Vector3(cekk.transform.position.x, cekk.transform.position.y, pla[k - 1].transform.position.z), Quaternion.identity);

        StartCoroutine(Chienn());
        StartCoroutine(Adv());
    }
    
    IEnumerator Chienn()
    {
        yield return new WaitForSeconds(2.5f);
        Instantiate(contr[k-1], this.transform.position, Quaternion.identity);
    }

    IEnumerator Adv()
    {
        yield return new WaitForSeconds(30);
        // n comes from the sprit key that bangIm sets to the chosen level. Level 1 spawns ene[0].
        Instantiate(ene[n - 1], new Vector3(check.transform.position.x, check.transform.position.y, ene[n - 1].transform.position.z), Quaternion.identity);
    }
}
