/*
 * Reads the six team picks that Ran1dom saved and spawns a prefab for each non-zero pick.
 * First-team fighters appear at plaa and second-team fighters at enee. After a further 2.5 seconds
 * it adds the controller that matches the first pick.
 */
using System.Collections;
using UnityEngine;

public class SelectPla2v2 : MonoBehaviour
{
    public GameObject[] pla;
    public GameObject[] pla2;
    public GameObject[] ene;
    public GameObject[] contr;
    public int k, k2, k3; 
    public int n, n2, n3;
    public Transform plaa;
    public Transform enee;

    void Start()
    {
        k = PlayerPrefs.GetInt("pla1");
        k2 = PlayerPrefs.GetInt("pla11");
        k3 = PlayerPrefs.GetInt("pla111");
        n = PlayerPrefs.GetInt("pla2");
        n2 = PlayerPrefs.GetInt("pla22");
        n3 = PlayerPrefs.GetInt("pla222");

        StartCoroutine(Chienn());
    }

    IEnumerator Chienn()
    {
        // Spawning waits 0.25 seconds after Start.
        yield return new WaitForSeconds(0.25f);
        // Saved values are 1-based, so k = 3 spawns pla[2]. The x and y come from the spawn point,
        // while z is taken from the prefab so it keeps its own depth.
        if (k != 0) { Instantiate(pla[k - 1], new Vector3(plaa.transform.position.x, plaa.transform.position.y, pla[k - 1].transform.position.z), Quaternion.identity); }
        // The first-team extra slots draw from pla2 rather than pla, so only the first pick uses
        // pla.
        if (k2 != 0) { Instantiate(pla2[k2 - 1], new Vector3(plaa.transform.position.x, plaa.transform.position.y, pla2[k2 - 1].transform.position.z), Quaternion.identity); }
        if (k3 != 0) { Instantiate(pla2[k3 - 1], new Vector3(plaa.transform.position.x, plaa.transform.position.y, pla2[k3 - 1].transform.position.z), Quaternion.identity); }

        // All three second-team slots draw from the same ene array.
        if (n != 0) { Instantiate(ene[n - 1], new Vector3(enee.transform.position.x, enee.transform.position.y, ene[n - 1].transform.position.z), Quaternion.identity); }
        if (n2 != 0) { Instantiate(ene[n2 - 1], new Vector3(enee.transform.position.x, enee.transform.position.y, ene[n2 - 1].transform.position.z), Quaternion.identity); }
        if (n3 != 0) { Instantiate(ene[n3 - 1], new Vector3(enee.transform.position.x, enee.transform.position.y, ene[n3 - 1].transform.position.z), Quaternion.identity); }

        yield return new WaitForSeconds(2.5f);
        // Indexes contr the same way as the first spawn, so k must be at least 1 by this point.
        Instantiate(contr[k - 1], this.transform.position, Quaternion.identity);
    }
}
