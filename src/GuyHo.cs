/*
 * Drives a networked, player-controlled fighter. Input methods set flags and velocities on the
 * Rigidbody2D, Update advances the timers that end attacks, skills and hurt phases, and trigger
 * and collision callbacks start hurt states. Each frame it broadcasts Mauu so every peer scales
 * the MMa bar and copies mau into HelPla.Mau, and the owning peer also broadcasts its animation
 * flags through Aniim. The skill timers t1–t3 count up only after an "ene"-tagged object has been
 * found, and no skill starts while another skill, a hurt state or resting is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuyHo : MonoBehaviour
{
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// These hold the speed and jumpHigh values captured in Start; Skill3 zeroes the live fields
	/// and restores them from these when it ends.
	/// </summary>
	float speedGoc, jumpHighGoc;
	bool R;
	bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
    public bool att;
    public float attTimer;
    //chieu danh + thoi gian danh
    public float MaxAttTimer;
    public GameObject skil1;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the combined flag, while hurt1 and hurt2 are two health-drain phases that last hu1
    /// and hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die marks a knockdown that is cleared when a hurt phase ends; chet is set once mau is zero
    /// or below and is never cleared in this class.
    /// </summary>
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;

    public bool hoi;
    public bool dinh;

    GameObject plaa;

    public GameObject MMa;

    // Use this for initialization
    void Start ()
	{
        speedGoc = speed;
        jumpHighGoc = jumpHigh;
        // Health starts full and all skill timers start at zero, so no skill counts as ready until
        // its max has elapsed.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        MMa = GameObject.FindGameObjectWithTag("Mau");
    }


	void Update()
	{
        // The skill timers stay frozen until an "ene"-tagged object exists, and the lookup repeats
        // each frame until one is found.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }
        // Resting adds twice the frame time on top, so with an opponent present the timers run
        // three times as fast; with max1 = 6, t1 becomes ready after 2 seconds of rest.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (mau <= 0)
        {
            chet = true;
        }
        // The call is sent every frame and buffered, so peers that connect later replay it too.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.AllBuffered);

        if (GetComponent<NetworkView>().isMine)
        {
            // Only the owner sends its state, with the absolute horizontal speed. The ground value
            // sent is the previous frame's, because the overlap check below runs after this call.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.AllBuffered, ground, att,sk1,sk2,sk3,hurt,die,hoi,chet, Mathf.Abs(mybody.velocity.x));
        }

        
		//ground
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		//move + dung 
		if(!hurt && !dinh && !die && !hoi)
		{
			// L and R keep reapplying velocity every frame until Thooi clears them. While hurt,
			// stuck to a wall in the air, knocked down or resting, the body keeps whatever
			// velocity physics gives it.
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
        //ground & doubleJump
        if (ground)
			doubleJump = false;
        //attack
        if(att)
        {
            attTimer += Time.deltaTime;
            if(attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        //skil1
        if(sk1)
        {
            // Skill1 lasts about 0.5 seconds and Skill2 about 3; while a skill is inactive its
            // counter is held at zero, so the next use starts fresh.
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 0.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        //skill2
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 3)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        //skill3
        if (sk3)
        {
            // For the 3 seconds of Skill3 the character can neither move nor jump, and Left and
            // Right are ignored.
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if(demSkil3 > 3)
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
        //hurt
        if (hurt1)
        {
            hoi = false;
            // The drain is 1.5 health per second for hu1 seconds, so hu1 = 2 removes about 3
            // health. ht1 is not reset when hurt1 is set again mid-phase, so repeated hits don't
            // lengthen the phase.
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                // hurt stays true if the other phase is still running.
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2)
        {
            hoi = false;
            // hurt2 drains 2.5 per second, and both phases can drain at the same time.
            mau -= 2.5f * Time.deltaTime;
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
    [RPC]
    void Mauu()
    {
        HelPla.Mau = mau;
        // The bar scale is mau divided by MauMax, so 30 of 100 gives 0.3; zero or negative health
        // gives an empty bar instead of a negative scale.
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
	{
		myanim.SetBool ("ground",gr);
		myanim.SetBool ("att",at);
		myanim.SetBool ("skil1",s1s);
		myanim.SetBool ("skil2",s2s);
		myanim.SetBool ("skil3",s3s);
		myanim.SetBool ("hurt",hurtt);
		myanim.SetBool ("die",diee);
        myanim.SetBool ("hoi", hhoh); 
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed", sp);
	}
	public void Left()
	{
        // Turning is ignored during Skill3. The facing is stored as the sign of the x scale, which
        // ATTACKK and SKK1 read.
        if(!sk3)
        {
            transform.localScale = new Vector3(-4.3f, 4.3f, 1);
            L = true;
            R = false;
        }    
	}
	public void Right()
	{
        if (!sk3)
        {
            transform.localScale = new Vector3(4.3f, 4.3f, 1);
            R = true;
            L = false;
        }    
	}
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
    public void HoiSkil()
    {
        // While hoi is set, steering is blocked, skills can't start and the skill timers recover
        // faster; any hurt phase clears it.
        hoi = true;    
    }

    public void ThoiHoi()
    {
        hoi = false;
    }
	public void JuMp()
	{
		// A grounded jump leaves doubleJump false, so one more jump is allowed in the air; landing
		// clears doubleJump in Update.
		if(ground)
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if(!ground && !doubleJump)
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

    public void ATTACKK()
    {
        // The lunge is a quarter of speed in the facing direction, so speed 8 gives 2; Update ends
        // att after MaxAttTimer.
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed /4 , mybody.velocity.y);
        }
        else 
        {
            mybody.velocity = new Vector2(- speed /4, mybody.velocity.y);
        }
    }

    public void Skill1()
    {
        if (!hurt && !sk3&&!sk2 &&!hoi)
        {
            // t1 restarts from zero, so the HUD's test t1 >= max1 fails again until max1 seconds
            // pass; max1 itself is not checked here.
            t1 = 0;
            sk1 = true;
            // The spawn runs on every peer through SK1K, so each peer creates its own projectile.
            GetComponent<NetworkView>().RPC("SK1K",RPCMode.All);
        }
    }

    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }
    IEnumerator SKK1()
    {
        // The projectile appears 0.3 seconds later, using the position and facing the character
        // has by then.
        yield return new WaitForSeconds(0.3f);

        GameObject BanC = Instantiate(skil1, transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanC.transform.localScale.x;
            scaleX = - scaleX;
            BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
        }
    }



    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1&&!hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        if (!hurt && !sk1&&!sk2 &&!hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, so roll is 1 to 8 and one hit in
            // eight knocks the character down.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    // A knockdown launches the body away from the collider at full speed and jump
                    // height. Other hits push it away at half speed with zero vertical velocity.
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
        // "cau" hits start the stronger drain phase and push the body without ever knocking it
        // down.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // "box" knocks the character down without a push, while "bay" and "kik" always knock down
        // and launch it, starting the weak and the strong drain phase respectively.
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
    /// Stay callbacks repeat while the overlap lasts, so these flags are set again continuously and
    /// the hurt phases are re-armed until contact ends.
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
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
			die = true;
			// "len" launches the body straight up at twice jump height for as long as contact
			// lasts.
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;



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

    void OnCollisionStay2D(Collision2D col)
    {
        // Each contact report overwrites dinh, so a non-wall contact in the same step can clear it
        // again.
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
