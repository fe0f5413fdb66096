/*
 * Freezes game time on Start and restores it once at least one pla object and one ene object
 * exist. It never pauses again afterwards.
 */
using UnityEngine;

public class MultiManger : MonoBehaviour
{
    public GameObject[] pla , ene;

    void Start()
    {
        Time.timeScale = 0;
       
    }

    void Update()
    {
        pla = GameObject.FindGameObjectsWithTag("pla");
        ene = GameObject.FindGameObjectsWithTag("ene");
        if(pla.Length > 0 && ene.Length > 0)
        {  
            Time.timeScale = 1;
        }
    }
}
