/*
 * Finds the object named "adTo" at start and destroys it half a second later.
 */
using UnityEngine;
using System.Collections;

public class deleteAD : MonoBehaviour
{
    public GameObject ten;
    void Start()
    {
        ten = GameObject.Find("adTo");
        StartCoroutine(Del());
    }

    IEnumerator Del()
    {
        yield return new WaitForSeconds(.5f);
        Destroy(ten);
    }
}
