using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Phong : MonoBehaviour {
    public float speed;
    public float ngang;
    public float jumpH;
    public GameObject oper;
    public float a;
    public float b;
    public int n; // bằng 0 là ném kẻ địch , bằng 1 là ném vào người chơi
    private Vector3 lookPos;
    public float chet;
	// Use this for initialization
	void Start () {
        // Float Random.Range includes both ends, so the horizontal launch speed lies in [-a, b].
        ngang = Random.Range(-a, b);
        GetComponent<Rigidbody2D>().velocity = new Vector2(ngang, jumpH);
        if (n == 0)
        {
            oper = GameObject.FindGameObjectWithTag("ene");
        }
        if (n == 1)
        {
            oper = GameObject.FindGameObjectWithTag("pla");
        }
        // The projectile flies its launch arc first, then turns toward the target after 0.5 to 1
        // s.
        StartCoroutine(BayNao(Random.Range(0.5f, 1f)));
    }

    // Update is called once per frame
    void Update () {
        // Looked up again every frame so a replaced target is still found when BayNao fires.
        if (n == 0)
        {
            oper = GameObject.FindGameObjectWithTag("ene");
        }
        if (n == 1)
        {
            oper = GameObject.FindGameObjectWithTag("pla");
        }



        Destroy(gameObject, chet);
	}

    IEnumerator BayNao(float delay)
    {
        // yield on a new YieldInstruction that waits for [delay] seconds.
        yield return new WaitForSeconds(delay);
        // With no target the projectile keeps its launch arc.
        if (oper == null) yield break;
        lookPos = oper.transform.position - transform.position;
        
        // For example, a target at offset (1, 1) gives 45 degrees.
        float angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);



        GetComponent<Rigidbody2D>().velocity = lookPos.normalized * speed;

    }


}
