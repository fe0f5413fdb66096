/*
 * Three seconds after Start, spawns random enemies again and again at one of the first two cekk
 * points.
 */
using UnityEngine;

public class CreateEne : MonoBehaviour
{
    public int max;
    public Transform[] cekk;
    public GameObject[] Enemyy;

    void Start()
    {
        // The interval is drawn only once, so every spawn uses the same gap, somewhere between 1
        // and 2 seconds.
        InvokeRepeating("Taoquan", 3,Random.Range(1f,2f));
    }
    
    void Taoquan()
    {
        // a is 0 or 1, so cekk needs at least two points. b is 0..max-1.
        int a = Random.Range(0, 2);
        int b = Random.Range(0, max);
        Instantiate(Enemyy[b], new Vector3(cekk[a].transform.position.x, cekk[a].transform.position.y, Enemyy[b].transform.position.z), Quaternion.identity);
    }
}
