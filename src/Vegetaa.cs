/*
 * Drives a 2D fighter. Public methods set movement, jump, attack, charge and skill flags, and
 * Update advances the timers that clear those flags, applies horizontal velocity and passes the
 * flags to the Animator through Aniim. Trigger and collision callbacks set the hurt flags, die and
 * knockback velocity from the tag of what was touched. While hurt1 or hurt2 stays set, Update
 * calls HealthPla every frame. The counters t1, t2 and t3 grow with time and reset to zero when
 * their skill fires. Charging (hoi) speeds the counters up and builds St, which switches SS on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Vegetaa : MonoBehaviour
{	
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// These hold the inspector values of speed and jumpHigh, captured in Start, so that sk3 can
	/// zero both and later restore them.
	/// </summary>
	float speedGoc, jumpHighGoc;
	/// <summary>
	/// Left and Right each set one of these flags and clear the other, and Thooi clears both, so at
	/// most one is true at a time.
	/// </summary>
	private bool R;
	private bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	/// <summary>
	/// Once set, att stays true until attTimer passes MaxAttTimer.
	/// </summary>
	public bool att;
	public float attTimer;
	public float MaxAttTimer;

    public bool SS;
    public Transform ban;
    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil22;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// These count how long each skill flag has been up. The skill ends after more than 1.3 s for
    /// sk1, 0.7 s for sk2 and 3 s for sk3.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// St counts continuous charge time, and HetS counts how long SS has been on.
    /// </summary>
    public float St;
    public float HetS;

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
    /// These are the durations of the two hurt states, timed by ht1 and ht2.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    public bool dinh;

    void Start ()
	{
        speedGoc = speed;
        jumpHighGoc = jumpHigh;
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	void Update ()
	{
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // St goes above 2 only after more than 2 seconds of unbroken hoi, because any frame
        // without hoi resets St to 0.
        if (St > 2)
        {
            SS = true;
        }

        if (SS)
        {
            HetS += Time.deltaTime;
            // SS switches off only after more than 10 s, and only while no skill or charge is
            // active. If one is active, HetS keeps growing and SS ends on the first frame they are
            // all clear.
            if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0;
            }
        }

        if (hoi == true)
        {
            HetS = 0;
            St += Time.deltaTime;
            // Together with the lines above, charging adds three times the frame time. For
            // example, 2 s of hoi adds 6 to each counter.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
        }

        // Nothing here clears chet once it is set.
        if (HealthPla.Mau < 0f)
        {
            chet = true;
        }
        // Aniim runs before the ground check below, so the Animator receives the previous frame's
        // ground value.
        Aniim();

		// ground is true when a circle of radius 0.1 around ce overlaps any collider on the las
		// layers.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f ,las);
        // Input velocity is skipped while the character is hurt, against a wall in the air (dinh)
        // or in the die state. In those cases the body keeps whatever velocity knockback gave it.
        if (hurt == false && dinh == false && die == false)
        {
            if (L)
            {
                // Only x is replaced and y is kept, so gravity and jumps carry on. While sk3
                // holds, speed is 0, so this stops the character.
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }


            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
       

        if (ground)
		{
			// Touching ground makes the air jump available again.
			doubleJump = false;
		}

		if (att)
		{
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}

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
            if (demSkil2 > 0.7f)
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
            // Both values are zeroed on every frame that sk3 holds. They are restored from the
            // Start copies only when its timer passes 3 s.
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
        // While hurt1 holds, charging is cancelled and HealthPla.TruMau is called once per frame.
        // After hu1 seconds, hurt takes the value of hurt2, so hurt stays true if the other hurt
        // state is still running.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2)
        {
            hoi = false;
            // This mirrors the hurt1 block but calls TruNhiuMau for hu2 seconds, and then hands
            // hurt over to hurt1.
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
    /// The parameter names must match the Animator's. speed is sent as the absolute x velocity, so
    /// the Animator gets the same value for either direction.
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
        myanim.SetBool("SS", SS);
	}

	public void Left()
    {
        if (sk3 == false)
        {
            // The sign of the x scale encodes facing. ATTACKK and both skill coroutines read it to
            // choose a direction.
            this.transform.localScale = new Vector3(-4.2f, 4.2f, 1f);
            L = true;
            R = false;
        }
    }

	public void Right()
    {
        if (sk3 == false)
        {

            this.transform.localScale = new Vector3(4.2f, 4.2f, 1);
            R = true;
            L = false;

        }
    }
	
	/// <summary>
	/// Horizontal motion stops at once and vertical motion is kept.
	/// </summary>
	public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    public void HoiSkil()
    {
        hoi = true;
    }

    public void ThoiHoi()
    {
        hoi = false;
    }


    /// <summary>
    /// From the ground this sets the upward velocity. In the air it does so only once until
    /// landing, for example jump, jump again, and a third call does nothing.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

	public void ATTACKK()
	{
		att = true;
        if (this.transform.localScale.x > 0)
        {
            // The attack lunges at a quarter of speed toward the facing side. For example, speed 8
            // gives 2.
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
	}

    /// <summary>
    /// Skill1 fires only when the character is grounded, not hurt, not charging, and neither other
    /// skill is active. Firing restarts t1 from 0.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false)
        {
            if (sk3 == false)
            {
                if (sk2 == false)
                {
                    if (hoi == false)
                    {
                        if (ground)
                        {
                            t1 = 0;
                            sk1 = true;
                            StartCoroutine(SKK1());
                            
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns five skil1 copies at 0.3, 0.5, 0.7, 0.9 and 1.1 s, all inside sk1's 1.3 s window. A
    /// shot is skipped if die or hurt is set at that moment, but later shots still fire.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        if (!die && !hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            // The spawned copy's x scale is negated when the character faces left, so it points
            // the same way.
            if (this.transform.localScale.x < 0)
            {
                var scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x < 0)
            {
                var scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x < 0)
            {
                var scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x < 0)
            {
                var scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x < 0)
            {
                var scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Unlike Skill1, Skill2 does not require ground.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false)
        {
            if (sk3 == false)
            {
                if (sk1 == false)
                {
                    if (hoi == false)
                    {
                        t2 = 0;
                        sk2 = true;

                        StartCoroutine(SKK2());
                        
                    }

                }
            }
        }
    }


    /// <summary>
    /// SS is read when the coroutine starts, so the choice between skil2 and skil22 is fixed at
    /// cast time. Unlike SKK1, this spawns even if the character was hurt during the 0.3 s wait.
    /// </summary>
    IEnumerator SKK2()
    {
        if (SS == false)
        {
            yield return new WaitForSeconds(0.3f);
            GameObject BanC;
            BanC = Instantiate(skil2, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x < 0)
            {
                var scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            GameObject BanC;
            BanC = Instantiate(skil22, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x < 0)
            {
                var scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        
        

    }

    /// <summary>
    /// Skill3 only sets the flag. Update then freezes movement and jumping for 3 s, and Left and
    /// Right ignore input during that time.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false)
        {
            if (sk1 == false)
            {
                if (sk2 == false)
                {
                    if (hoi == false)
                    {
                        t3 = 0;
                        sk3 = true;
                        
                    }
                }
            }
        }
    }



    /// <summary>
    /// Each tag is checked separately. Random.Range with ints excludes 9, so roll is 1 to 8, giving
    /// a 1 in 8 chance of die with a full-speed knockback up and away. Otherwise the push is half
    /// speed and horizontal with y set to 0. Only "danh" plays the AudioSource.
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
                // The push goes to positive x when this object is to the right of the collider, so
                // it always points away from the collider.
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

        // box sets die without changing velocity.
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
    /// This runs every physics step while the overlap lasts. It keeps the hurt flags set, re-rolls
    /// the 1 in 8 chance for "cau" each step, and for "len" resets the upward velocity to twice
    /// jumpHigh each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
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



    /// <summary>
    /// Contact with a wall while airborne sets dinh, which blocks the L and R velocity in Update.
    /// Any non-wall contact, or wall contact while grounded, sets dinh back to false.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
