/*
 * Drives a fighter that acts on its own, aiming at the object tagged "ene". Each frame, counters
 * t1 to t3 grow with time, and faster during hoi. Random rolls in Movve pick walking, stopping,
 * jumping, hoi, or a skill whose counter has reached its max. A linecast from stat to attt
 * triggers the melee attack. The flags sk1 to sk3, hurt and hoi block movement and each other, and
 * Update clears each one after its own timer. Trigger contacts set the hurt states by tag. Aniim
 * copies the flags into Animator parameters every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GokuS4P : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;


    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Starting values kept so that sk3 can zero speed and jumpHigh and then restore them.
    /// </summary>
    float speedGoc, jumpHighGoc;
    bool R = false;
    bool L = false;

    public bool ground;
    public bool doubleJump;
    public Transform ce;

    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject skil1;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds each skill flag has been on. Each is reset to 0 in every frame its flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// These grow every frame and reset to 0 when their skill fires. Movve only picks a skill once
    /// its t value has reached the matching max.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// How long, in seconds, hurt1 and hurt2 last. ht1 and ht2 time them.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Counts up from 0 at start. Movve does not run until it exceeds 3, so the fighter stands
    /// still for the first three seconds.
    /// </summary>
    public float demm;
    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Length of the current hoi, drawn in HoiSkil as a random float between 1 and 3 seconds.
    /// </summary>
    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    // Use this for initialization
    void Start()
    {
        speedGoc = speed;
        jumpHighGoc = jumpHigh;
        demm = 0;
        // The target may not exist yet. Update retries the lookup in every frame while plaa is
        // null.
        plaa = GameObject.FindGameObjectWithTag("ene");
        t1 = t2 = t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        // During hoi the counters get an extra 2 * deltaTime, so they advance three times as fast.
        // For example, 0.5 s of hoi adds 1.5 s to each counter.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        // The gate for Movve below uses demm > 3, so the last step is allowed to carry the counter
        // past 3.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }


        Aniim();
        // chet is set here, and nothing in this class sets it back to false.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movement runs only after the startup delay, and only when the fighter is not hurt,
        // dying, using a skill or in hoi.
        if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !sk3 && !hoi)
        {
            Movve();

        }
        // Overlap circle of radius 0.1 at ce against layers las. It runs after Movve, so a jump in
        // Movve sees the previous frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts in every frame the target exists. The facing therefore follows
        // which side the target was on half a second earlier.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }

        if (ground)
        {
            doubleJump = false;
        }

        // sightAtt keeps its last value while hurt or in a skill. The attack check below excludes
        // those states anyway.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);

            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

        }


        // Seeing the target along the attack line cancels hoi.
        if (sightAtt && !hurt && !sk1 && !sk2 && !sk3 && !chet)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        // sk1 clears after just over 1.3 s, sk2 after just over 1 s, and sk3 after just over 3 s.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.3f)
            {
                demSkil1 = 0;
                sk1 = false;
            }

        }
        else
        {
            demSkil1 = 0;
        }

        if (sk2)
        {
            demSkil2 += Time.deltaTime;

            if (demSkil2 > 1f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        if (sk3)
        {
            // speed and jumpHigh are forced to 0 for the whole of sk3. Movement and knockback
            // therefore lose their push until the originals are restored.
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3f)
            {
                speed = speedGoc;
                jumpHigh = jumpHighGoc;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // TruMau is called every frame until ht1 passes hu1. After that, hurt stays true only if
        // hurt2 is still running. With hu1 = 0.5 and hu2 = 1 and both on, hurt stays true at 0.5 s
        // and becomes false at 1 s.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;

            if (ht1 > hu1)
            {

                // Ending either hurt timer also clears die.
                die = false;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }

        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;

            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = hurt1;
                hurt2 = false;
            }
        }
    }

    /// <summary>
    /// Faces left with a fixed scale of 4.2, unless sk3 is active when the half-second delay ends.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.2f, 4.2f, 1);
        }

    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk3)
        {
            transform.localScale = new Vector3(4.2f, 4.2f, 1);
        }

    }
    /// <summary>
    /// These names must match the parameters defined in the Animator controller.
    /// </summary>
    private void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hoi", hoi);
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so roll is 1 to 149. Rolls 1 to 10 walk
    /// in the facing direction. Rolls 11 to 14 stop the fighter if grounded. 80 jumps, 83 starts
    /// hoi, and 20, 30 and 40 try skills 1 to 3. At 60 fps a walk roll comes up about four times a
    /// second (10/149 × 60).
    /// </summary>
    private void Movve()
    {
        int roll = Random.Range(1, 150);

        if (!hurt)
        {
            if (roll >= 1 && roll <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }

                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }



            if (roll == 80)
            {

                Jumpp();

            }
            if (roll == 83 && !att)
            {
                HoiSkil();
            }

            if (roll == 20)
            {
                if (t1 >= max1)
                {

                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();

                }
            }

            if (roll == 30)
            {
                if (t2 >= max2)
                {

                    Skill2();

                }
            }
            if (roll == 40 && !att)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();

                }
            }

        }
    }

    /// <summary>
    /// Starts hoi with a random length of 1 to 3 seconds. Update ends it, and an attack or a hurt
    /// state also cancels it.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3f);
        hoi = true;
    }

    /// <summary>
    /// Both branches can run in one call. The air jump works only while doubleJump is false, and
    /// Update resets it in every grounded frame.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;

        }
    }

    /// <summary>
    /// Steps forward at a quarter of speed while attacking. The sign follows the facing from
    /// localScale.x.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);

        }

        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Resetting t1 stops Movve from picking this skill again until t1 climbs back to max1.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi)
        {



            t1 = 0;
            sk1 = true;

            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// Spawns up to five skil1 copies at ban, at 0.3, 0.5, 0.7, 0.9 and 1.1 s. Each copy is skipped
    /// if die or hurt is set at that moment. When the fighter faces left, a copy's x scale is
    /// negated so it faces the same way.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);

            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);

            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);

            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);

            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {

            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);

            }
        }

    }

    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi)
        {


            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }

    }
    /// <summary>
    /// After 0.3 s, dashes at five times speed in the facing direction. Update clears sk2 after 1
    /// s.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Only sets the flag and resets t3. Update applies the freeze and the timing.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {


            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Each tag is checked on its own. Random.Range(1, 9) gives 1 to 8, so "danh", "da" and "cau"
    /// set die one time in eight, launching the fighter away from the collider. Otherwise they push
    /// it horizontally at half speed and zero its vertical speed. "cau" starts hurt2, the other two
    /// start hurt1, and only "danh" plays the AudioSource.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }


        }




        if (col.tag == "da")
        {

            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }


        }


        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }


        }



        // "box" sets die without knockback. "bay" and "kik" always set die and launch the fighter
        // away from the collider.
        if (col.tag == "box")
        {

            hurt = true;
            hurt2 = true;
            die = true;

        }
        if (col.tag == "bay")
        {

            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }

        }

        if (col.tag == "kik")
        {

            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }

        }


    }


    /// <summary>
    /// Runs in every physics step while contact lasts, so these states keep being renewed and "cau"
    /// rolls its one-in-eight again at each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "giu" sets hurt1 without changing velocity.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;


        }

        // Launches straight up at twice jumpHigh. This is zero while sk3 has jumpHigh at 0.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);


        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }



        }
    }

}
