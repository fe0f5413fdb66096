/*
 * Drives a 2D character: public input methods only set direction, jump, attack and skill flags or
 * velocity, and Update turns those flags into walking, advances every timer, and pushes the state
 * into the Animator through Aniim. Trigger and collision callbacks set hurt, hurt1, hurt2, die and
 * dinh. Update then runs each hurt phase for hu1 or hu2 seconds, calling HealthPla on every frame
 * of it. Facing is stored only as the sign of transform.localScale.x, which ATTACKK and the SKK1
 * coroutine read to aim. The skill flags sk1, sk2 and sk3 expire on fixed timers in Update, and
 * sk3 also zeroes speed and jumpHigh until it ends.
 */
using UnityEngine;
using System.Collections;

public class Fros : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Values of speed and jumpHigh captured in Start; the sk3 branch of Update zeroes the live
    /// fields every frame and copies these back once skill 3 ends.
    /// </summary>
    float speedGoc, jumpHighGoc;
    /// <summary>
    /// Held-direction flags set by Left and Right and cleared by Thooi; Update turns them into
    /// horizontal velocity each frame.
    /// </summary>
    private bool R;
    private bool L;

    /// <summary>
    /// Refreshed every Update by an overlap circle of radius 0.1 at ce against las; it gates the
    /// ground jump in JuMp and is sent to the Animator.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set by the air jump in JuMp and cleared whenever ground is true, which allows exactly one
    /// extra jump per stretch in the air.
    /// </summary>
    public bool doubleJump;
    public Transform ce;

    public LayerMask las;

    public bool att;
    /// <summary>
    /// attTimer counts up only while att is true; once it passes MaxAttTimer, att clears and the
    /// timer restarts at zero.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public GameObject skil1;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds spent in the current skill; each counter is held at zero while its skill is off.
    /// Skill 1 ends after 1.3 s, skill 2 after 1.2 s and skill 3 after 3.0 s.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill was last started; Skill1, Skill2 and Skill3 reset them, and Update
    /// advances them at normal rate, or three times as fast while hoi is true.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    public bool hurt; //Bị Danh
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hu1 and hu2 are the lengths in seconds of the hurt1 and hurt2 phases; ht1 and ht2 count up
    /// toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    public bool die; //Chết

    public bool chet; //Chết
    public bool hoi;
 
    /// <summary>
    /// True while touching a "wall"-tagged collider off the ground; it blocks the L and R movement
    /// in Update.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// Caches components and the base movement values; Update dereferences mybody and myanim, which
    /// are only set here.
    /// </summary>
    void Start()
    {
        speedGoc = speed;
        jumpHighGoc = jumpHigh;
        t1 = 0.0f;
        t2 = 0.0f;
        t3 = 0.0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        // Each timer gains deltaTime, and with hoi it gains another 2x; e.g. a 0.02 s frame then
        // adds 0.06 s.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi==true)
        {
            t1 += 2.0f * Time.deltaTime;
            t2 += 2.0f * Time.deltaTime;
            t3 += 2.0f * Time.deltaTime;
        }
        // Strict less-than, so a health of exactly 0 does not set chet; nothing in this class sets
        // chet back to false.
        if(HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is refreshed, so the Animator receives the previous frame's
        // ground value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Walking only overwrites x velocity; with neither flag set, horizontal motion is left to
        // physics and knockback.
        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

        if (ground) //neu cham dat thi the k nhay lan 2
        {
            doubleJump = false;
        }

        // att stays true for just over MaxAttTimer seconds; calling ATTACKK again while it is true
        // does not reset attTimer.
        if (att == true) // Huy animation danh
        {
            attTimer = attTimer + Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0.0f;
                att = false;
            }
        }

        // A skill 1 started with demSkil1 at 0 ends on the first frame where the summed deltaTime
        // passes 1.3 s; the else branch keeps the counter at zero between uses.
        if (sk1) //skill 1
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.3f)
            {
                demSkil1 = 0.0f;
                sk1 = false;
            }
        }
        else { demSkil1 = 0.0f; }

        if (sk2) // skill2
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.2f)
            {
                demSkil2 = 0.0f;
                sk2 = false;
            }
        }
        else { demSkil2 = 0.0f; }

        // Zeroing speed and jumpHigh every frame also zeroes walking, jumping, ATTACKK's lunge and
        // trigger knockback while sk3 is active.
        if (sk3) // skill3
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3.0f)
            {
                speed = speedGoc;
                jumpHigh = jumpHighGoc;
                demSkil3 = 0.0f;
                sk3 = false;
            }
        }
        else { demSkil3 = 0.0f; }

        // While hurt1 is true, HealthPla.TruMau is called once per frame for the whole phase, not
        // once per hit, and hoi is cancelled.
        if (hurt1 == true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // die is cleared whenever either phase ends, even if the other phase is still
                // running.
                die = false;
                ht1 = 0.0f;
                // Hands hurt over to the other phase: if hurt2 is still active, hurt stays true
                // until that phase ends too.
                hurt = hurt2;
                hurt1 = false;
            }
        }

        // Same scheme as hurt1, but timed by hu2 and calling HealthPla.TruNhiuMau every frame.
        if (hurt2 == true)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0.0f;
                hurt = hurt1;
                hurt2 = false;
            }

        }
    }
    /// <summary>
    /// Copies the state flags into Animator parameters by name, so these strings must match the
    /// controller's parameters; speed is sent as the absolute x velocity, so direction does not
    /// affect it.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Faces negative x by setting localScale.x to -4.5; while sk3 is active the call is ignored,
    /// so both turning and walking stay locked.
    /// </summary>
    public void Left()
    {
        
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.5f, 4.5f, 1);
            L = true;
            R = false;
        }
        
    }
    /// <summary>
    /// Mirror of Left: faces positive x with scale 4.5 and sets R; it is also ignored during sk3.
    /// </summary>
    public void Right()
    {
        
        if (!sk3)
        {
            transform.localScale = new Vector3(4.5f, 4.5f, 1);
            R = true;
            L = false;
        }
    }

    /// <summary>
    /// Clears both direction flags and stops horizontal motion at once, keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// hoi triples the rate of the t1 to t3 timers and blocks all three skills until ThoiHoi or a
    /// hurt phase clears it.
    /// </summary>
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }

    /// <summary>
    /// On the ground, sets upward velocity to jumpHigh; in the air, allows one more jump until
    /// ground resets doubleJump. The second branch needs !ground, so a single call never runs both.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
           }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Starts the attack animation timer and lunges at a quarter of speed toward the facing side;
    /// e.g. speed 8 gives an x velocity of ±2.
    /// </summary>
    public void ATTACKK()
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
    /// Needs ground and no hurt, hoi, sk2 or sk3; it resets t1 and starts the SKK1 coroutine.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0.0f;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// Spawns skil1 at ban five times, at 0.3, 0.5, 0.7, 0.9 and 1.1 s after the call, all before
    /// sk1 expires at 1.3 s. Each shot is skipped if die or hurt is true at that moment, and it is
    /// mirrored on x when the character faces negative x.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1f);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1f);
            }
        }
    }

    /// <summary>
    /// Sets sk2 for 1.2 s unless hurt, hoi, sk1 or sk3 is active; unlike Skill1 it needs no ground
    /// and starts no coroutine.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi) 
        {
            t2 = 0.0f;
            sk2 = true;
        }
    }
    /// <summary>
    /// Sets sk3 for 3 s; Update then freezes speed and jumpHigh, and Left and Right stop
    /// responding.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi) 
        {
            t3 = 0.0f;
            sk3 = true;
        }
    }
    /// <summary>
    /// Entering a tagged trigger starts a hurt phase. For "danh", "da" and "cau", Random.Range(1,
    /// 9) gives 1 to 8, so one roll in eight sets die and launches the body away at (speed,
    /// jumpHigh); otherwise it is shoved away at half speed with y velocity zeroed. The push is
    /// positive when this body is to the right of the collider.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the "danh" tag plays the attached AudioSource.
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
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
        // "cau" starts a hurt2 phase rather than hurt1, so damage goes through TruNhiuMau.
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
        // "box" sets die and hurt2 without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always set die and launch the body away; "bay" uses hurt1 and "kik" uses
        // hurt2.
        if(col.tag == "bay")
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
    /// Runs on every physics step while overlapping, so a phase that ends while still inside is
    /// started again on the next step, and "cau" rolls its one-in-eight chance again on each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        // "len" launches the body straight up at twice jumpHigh and zeroes horizontal velocity.
        if(col.tag == "len")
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

    /// <summary>
    /// dinh follows the latest contact reported: it is true only for a "wall" contact while off the
    /// ground, and any other colliding object or being grounded clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }

    /// <summary>
    /// Leaving a wall clears dinh, because OnCollisionStay2D stops reporting that contact.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
