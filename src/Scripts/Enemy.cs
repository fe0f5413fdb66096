/*
 * Drives a physics-based enemy that wanders, lunges, jumps at random, turns toward the object
 * tagged "pla" and reacts to trigger hits. Start schedules repeating Movee and Attackk calls.
 * These only set flags and velocity. Update reads those flags each frame, runs the att and hurt
 * timers, applies walking velocity and passes state to the Animator through Aniim. The trigger
 * handlers set hurt, die and knockback velocity, and Update's hurt timer later clears them. When
 * Mau reaches zero or below, chet is set and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
    public float speed;
    public float jumpHigh;

    public bool di;

    private Rigidbody2D mybody;
    private Animator myanim;

    public float ScaleX;
    public float ScaleY;
    public GameObject plaa;
    public bool ground;
    public bool doubleJump;

    public bool die;
    public bool hurt;
    public bool chet;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ce;
    public LayerMask mas;
    public float hu;
    private float ht1;
    public float diee;

    public float Mau;
    public float maumax;

    void Start()
    {
        // Health starts full and only falls through the hurt drain in Update, so a maumax of zero
        // sets chet on the first frame.
        Mau = maumax;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // This is null if no object with the tag exists yet; Update retries the lookup while it
        // stays null.
        plaa = GameObject.FindGameObjectWithTag("pla");
        // Each Random.Range interval is rolled once here, so each enemy keeps a fixed repeat
        // period (for example 2.4 seconds) for its lifetime. Movee first runs after 1 second and
        // Attackk after 0.1 seconds.
        InvokeRepeating("Movee", 1, Random.Range(2f, 3f));
        InvokeRepeating("Attackk", .1f, Random.Range(2f, 4f));
    }

    void Update()
    {
        // Integer Random.Range excludes the upper bound, so there are 169 possible values and a
        // jump is attempted on about one frame in 169. The rate therefore depends on frame rate:
        // roughly once every 2.8 seconds at 60 frames per second.
        int roll = Random.Range(1, 170);
        if (roll == 3)
        {
            Jumph();
        }
        // This uses the grounded value from the previous frame, because the overlap check below
        // has not run yet.
        if (ground)
        {
            doubleJump = false;
        }
        if (plaa == null)
        {

            plaa = GameObject.FindGameObjectWithTag("pla");
        }
        // The enemy counts as grounded when any collider on layer mask mas lies within 0.1 units
        // of the ce transform.
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, mas);
        Aniim();
        // Facing follows the target's side with a half-second lag, because the coroutines change
        // the scale only after 0.5 seconds.
        if (plaa != null && plaa.transform.position.x > transform.position.x)
        {
            StartCoroutine(XOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOay());
        }
        // The attack state lasts MaxAttTimer seconds after Attackk sets it. The timer only counts
        // while att is true and returns to zero when the state ends.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        if (Mau <= 0)
        {
            chet = true;
        }
        // The object stays for one more second, during which Aniim keeps passing chet to the
        // Animator.
        if (chet)
        {
            Destroy(this.gameObject, 1);
        }
        // While hurt, health drains at 2 per second, and after hu seconds both hurt and die are
        // cleared. For example, an hu of 1.5 costs about 3 health per hit. A new hit during the
        // window sets hurt again but does not reset ht1.
        if (hurt)
        {
            Mau -= 2 * Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu)
            {
                die = false;
                ht1 = 0;
                hurt = false;
            }
        }

        // Walking happens only inside the one-second windows opened by Movee, and only while not
        // knocked back or dying, so knockback velocity is kept. Direction comes from the sign of
        // localScale.x, which XOay and XOay1 set.
        if (!die && !chet && !hurt && di)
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
    }

    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
    }
    /// <summary>
    /// Jumps from the ground, or once more in the air; doubleJump is cleared again when Update sees
    /// ground.
    /// </summary>
    public void Jumph()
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
    /// Opens a one-second walking window that thoi closes. With a 2 to 3 second repeat, the enemy
    /// walks about a third to a half of the time.
    /// </summary>
    void Movee()
    {
        di = true;
        StartCoroutine(thoi());
    }
    IEnumerator thoi()
    {
        yield return new WaitForSeconds(1);
        di = false;
    }
    /// <summary>
    /// Sets att, which Update clears after MaxAttTimer, and lunges at a third of speed in the
    /// facing direction, for example 2 units per second when speed is 6. Update's walking line
    /// overwrites this velocity on any frame where di is true.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 3, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 3, mybody.velocity.y);
        }
    }

    /// <summary>
    /// With a positive ScaleX this gives a negative localScale.x, which walking and Attackk read as
    /// facing left.
    /// </summary>
    IEnumerator XOay()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-ScaleX, ScaleY, 1);
    }
    IEnumerator XOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(ScaleX, ScaleY, 1);
    }

    /// <summary>
    /// Every tag sets hurt, which starts the health drain in Update. For "danh", "da" and "cau", a
    /// roll of 1 in 8 (Random.Range(1, 9) yields 1 to 8) also sets die and launches the enemy away
    /// from the hitting collider at 10 units with jumpHigh upward. Otherwise it is pushed 5 units
    /// sideways with no vertical speed. Only "danh" plays the AudioSource.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }
        // "box" sets die without changing velocity, while "bay" and "kik" always set die and
        // launch.
        if (col.tag == "box")
        {
            hurt = true;
            die = true;
        }
        if (col.tag == "bay")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }

        if (col.tag == "kik")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
    }
    /// <summary>
    /// This runs on every physics step while the overlap lasts. "cau" re-rolls its 1-in-8 launch
    /// each step, "box" and "giu" keep hurt set so the drain continues, and "len" keeps setting an
    /// upward speed of twice jumpHigh.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            die = true;

        }
        if (col.tag == "giu")
        {
            hurt = true;
        }
        if (col.tag == "len")
        {
            hurt = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }
    }
}
