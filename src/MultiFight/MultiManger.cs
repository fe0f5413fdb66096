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
        if(pla.Length > 0 && ene.Length > 0)
        {  
        }
    }
}
