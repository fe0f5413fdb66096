using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GokuP : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	public GameObject plaa;//play
	public float speed;
	public float jumpHigh;
	float speedGoc, jumpHighGoc;

	bool R, L;//huongqua phai roi bÃªn trais
	public bool ground;//mat dat
	public bool doubleJump;//nhayx 2 lan
	public Transform ce;//mat dat
	public LayerMask las;//mat dat
	public bool att;//tan cong

	public float attTimer;//att
	public float MaxAttTimer;//att
	public bool SS;
	public Transform ban;//ban luke sinh
	public Transform cc;
	public GameObject skil1;//SKil1
	public GameObject skil2;//SKil1
	public GameObject skil22;//SKil1
	//Skill
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	public float St;
	public float HetS;

	public float t1;//thoi gian hoi phuchoi skil1
	public float t2;//thoi gian hoi phuchoi skil2
	public float t3;//thoi gian hoi phuchoi skil3
	public float max1;//thoi gian hoi phuchoi skil1
	public float max2;//thoi gian hoi phuchoi skil2
	public float max3;//thoi gian hoi phuchoi skil3

	//hurt
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	float ht1, ht2;

	public bool die;//ket thuc mau
	public bool chet;//chet
	public float demm;//quai ko di chuyen trong 2,5s

	public bool hoi;
	public float Hoii;
	float hho;

	public Transform stat;//tÃ¬m playzz
	public Transform attt;//tÃ¬m playzz
	public bool sightAtt;//tÃ¬m playzz
	public LayerMask mas;//tÃ¬m playzz

	// Use this for initialization
	void Start () {
		// Saved once so skills that zero speed and jumpHigh can restore them.
		speedGoc = speed;
		jumpHighGoc = jumpHigh;
		demm = 0;
		plaa = GameObject.FindGameObjectWithTag ("ene");
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		// Searched again every frame until an object tagged "ene" exists; until then the facing
		// coroutines are not started.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		}
		//thoi gian tung skill
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// St grows only while hoi holds and is zeroed otherwise, so SS needs one unbroken recovery
		// longer than 1.5 s. hho reaches at most 3.5 s, so a draw of 1.5 s or less never sets SS.
		if (St > 1.5f) {
			SS = true;

		}

		if (SS) {
			HetS += Time.deltaTime;
			// HetS is zeroed every frame while hoi holds, so the 10 s countdown to clear SS runs
			// only outside recovery and ends only when no skill is active.
			if (HetS > 10f && !hoi && !sk1 && !sk2 && !sk3) {//sau 10s hoi tim lam play minh mat dau
				SS = false;
				HetS = 0;

			}

		}
		if (hoi) {//hoi tim tung thua cua play
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			HetS = 0;
			St += Time.deltaTime;
			// Together with the normal increments above, each cooldown runs at three times real
			// time during recovery.
			t1 += 2 * Time.deltaTime;//hoi rat nhanh lan skills
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		} else {
			Hoii = 0;
			St = 0;
		}
		if (demm < 3) {
			demm += Time.deltaTime;
		}
		Aniim ();
		if (HealthPla.Mau <= 0) {//het mau se chay ham chet

			chet = true;
		}
		// demm is capped at 3, so random movement and skills stay blocked for the first 3 s after
		// Start and unblock for good after that.
		if (!hurt && demm >3f && !chet && !die && !sk1 && !sk2 && !sk3 && !hoi) {//khi bi tan cong thi dung tat ca
			Movve ();
		}

		// Movve above already ran with the ground value from the previous frame; this refresh is
		// what clears doubleJump below.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);//mat dat
		//bat dau hoi tim neu quai sau playr
		if (plaa != null && transform.position.x> plaa.transform.position.x) {
			StartCoroutine (XOOay1 ());
		} else if (plaa != null) {
			StartCoroutine (XOOay2 ());
		}
		if (ground) {//mat dat cho nhay 2
			doubleJump = false;
		}
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			// Refreshed only while not hurt and not using a skill; otherwise the last result stays
			// in sightAtt.
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		if (sightAtt && !hurt && !sk1 && !sk2 && !sk3 && !chet) {
			Attackk ();
			// Attacking cancels a recovery in progress.
			hoi = false;

		} else {
			att = false;
		}
		//skil1
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.3f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		//skill2
		if (sk2) {
			// speed and jumpHigh are zeroed while sk2 or sk3 runs and restored from the values
			// saved in Start, so changing them during a skill is lost.
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.3f) {
				speed = speedGoc;
				jumpHigh = jumpHighGoc;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		//skill3
		if (sk3) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3f) {
				speed = speedGoc;
				jumpHigh = jumpHighGoc;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		if (hurt1) {
			hoi = false;
			// This runs once per frame for as long as hurt1 holds, about hu1 seconds, not once per
			// hit.
			HealthPla.TruMau ();

			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				// Ending the light hurt keeps hurt true if the heavy hurt is still running, and
				// the reverse below, so hurt drops only when both timers have expired.
				hurt= hurt2;
				hurt1= false;
			}
		} 
		if (hurt2) {
			hoi = false;
			HealthPla.TruNhiuMau ();

			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt= hurt1;
				hurt2= false;
			}
		}
	}
	IEnumerator XOOay1()//bat dau hoi tim
	{
		yield return new WaitForSeconds (0.5f);//keo dai
		if (!sk3) {

			transform.localScale = new Vector3 (-4.2f, 4.2f, 1f);//right

		}
	}

	IEnumerator XOOay2()//bat dau hoi tim neu quai sau playr
	{
		yield return new WaitForSeconds (0.5f);
		if (!sk3) {

			transform.localScale = new Vector3 (4.2f, 4.2f, 1f);//left
		}
	}
	//animation
	void Aniim()
	{			
		//aniamtion
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("SS", SS);


	}
	//===================================================================================

		//move
	void Movve()
	{
		// Random.Range with ints excludes the upper bound, so roll is 1 to 149, drawn once per
		// frame. Moving takes 10 of 149 values, stopping takes 4, and each skill, the jump and the
		// recovery need one exact value, so at 60 frames per second a skill fires about every 2.5
		// s once its cooldown allows.
		int roll = Random.Range (1, 150);

		if (!hurt) {
			if (roll >= 1 && roll <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);//tien

				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);//lui
				}
			}
			if (roll > 10 && roll < 15) {
				if (ground) {
					mybody.velocity = new Vector2 (0f, mybody.velocity.y);//dung yen

				}
			}

			if (roll == 80) {
				Jumpp ();
			}


			if (roll == 83 && !att) {
				HoiSkil ();
			}
			//skill
			if (roll == 20 && t1 >= max1)//skil1
			{
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
				Skill1 ();
			}

			if (roll == 30 && t2 >= max2) {
				Skill2 ();

			}
			if (roll == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
				Skill3 ();

			}
		}


	}


	public void HoiSkil()//hoi sau 1 loan bi att dung yen de hoi
	{
		// The float overload includes both ends, so a recovery lasts 1 to 3.5 s.
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}
	//=============================pointmove
	public void Jumpp()//move nhay
	{
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		// On the ground both branches set the same velocity and use up the air jump. In the air
		// exactly one extra jump is allowed until ground is seen again.
		if (!doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;

		}

	}

	//attack==============
	public void Attackk ()
	{
		att = true;
		if (transform.localScale.x > 0) {
			// Attacking creeps forward at a quarter of speed in the facing direction.
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);//tien
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);//lui
		}

	}
	//===============skill1
	public void Skill1()
	{
		// Only this skill needs ground. All three refuse to start while another skill, hurt or
		// recovery is active.
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1());
		}
	}
	IEnumerator SKK1()//ban ngay
	{
		// Five shots land at 0.3, 0.5, 0.7, 0.9 and 1.1 s, inside the 1.3 s that sk1 stays on. A
		// shot is skipped if die or hurt holds at that moment, but later shots still fire.
		yield return new WaitForSeconds (0.3f);//keo dai
		if (!die && !hurt)
		{
			GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
			// The prefab's own x scale is negated when this object faces left, so the projectile
			// points the same way it does.
			if (transform.localScale.x < 0) {
				float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
				scaleX =-scaleX;
				BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);//phong skill
			}
		}
		yield return new WaitForSeconds (0.2f);//keo dai
		if (!die && !hurt)
		{
			GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
			if (transform.localScale.x < 0) {
				float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
				scaleX =-scaleX;
				BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);//phong skill
			}
		}
		yield return new WaitForSeconds (0.2f);//keo dai
		if (!die && !hurt)
		{
			GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
			if (transform.localScale.x < 0) {
				float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
				scaleX =-scaleX;
				BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);//phong skill
			}
		}
		yield return new WaitForSeconds (0.2f);//keo dai
		if (!die && !hurt)
		{
			GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
			if (transform.localScale.x < 0) {
				float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
				scaleX =-scaleX;
				BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);//phong skill
			}
		}
		yield return new WaitForSeconds (0.2f);//keo dai
		if (!die && !hurt)
		{
			GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
			if (transform.localScale.x < 0) {
				float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
				scaleX =-scaleX;
				BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);//phong skill
			}
		}
	}
	//=============skill2
	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi) {
			t2 = 0;
			sk2 = true;
			StartCoroutine (SKK2());
		}
	}
	IEnumerator SKK2()//ban ngay cong
	{
		// SS is read once at the start, so the whole burst uses skil2 or skil22 even if SS changes
		// partway through.
		if (!SS) {
			yield return new WaitForSeconds (0.3f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil2, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
			yield return new WaitForSeconds (0.2f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil2, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
			yield return new WaitForSeconds (0.2f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil2, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
			yield return new WaitForSeconds (0.2f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil2, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
			yield return new WaitForSeconds (0.2f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil2, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
		} else {
			yield return new WaitForSeconds (0.3f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil22, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
			yield return new WaitForSeconds (0.2f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil22, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
			yield return new WaitForSeconds (0.2f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil22, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
			yield return new WaitForSeconds (0.2f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil22, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
			yield return new WaitForSeconds (0.2f);//keo dai
			if (!die && !hurt) {
				GameObject BanC = Instantiate (skil22, cc.transform.position, Quaternion.identity);

				if (transform.localScale.x < 0) {
					float scaleX = BanC.transform.localScale.x;//bat skill tu trai sang phai
					scaleX = -scaleX;
					BanC.transform.localScale = new Vector3 (scaleX, BanC.transform.localScale.y, 1);//phong skill
				}


			}
		}

	}

	//skill3
	public void Skill3()
	{
		// Unlike the other skills this only sets the flag. Update holds it for 3 s and the facing
		// coroutines do not flip while it holds.
		if (!hurt && !sk1 && !sk2 && !hoi) {
			t3 = 0;
			sk3 = true;
		}
	}

	//===============================
	void OnTriggerEnter2D(Collider2D col)//hurt isttrage
	{
		if (col.tag == "danh") {//bi chem nag
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// The int range excludes 9, so roll is 1 to 8 and the knock-up with die happens one
			// time in eight.
			int roll = Random.Range (1, 9);
			if(roll == 1)
			{
				die = true;
				// The push always points away from the collider: positive x when this object is to
				// its right.
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed , jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed , jumpHigh);
				}
			}else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2 , 0);
			} else
			{
				mybody.velocity = new Vector2 (-speed/2 , 0);
			}


		}
		//danh que

		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int roll = Random.Range (1, 9);
			if(roll == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed , jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed , jumpHigh);
				}
			}else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2 , 0);
			} else
			{
				mybody.velocity = new Vector2 (-speed/2 , 0);
			}
		}//bi hut nang
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int roll = Random.Range (1, 9);
			if(roll == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else
			{
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}
		//che
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			// No velocity is set here, so this object keeps its current motion while hurt.
			die = true;

		}//bay
		if (col.tag == "bay") {
			hurt = true;
			hurt1= true;
			die = true;

			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed , jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed , jumpHigh);
			}
		}

		if (col.tag == "kik") {
			hurt = true;
			hurt2= true;
			die = true;

			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed , jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed , jumpHigh);
			}
		}
	
	}
	void OnTriggerStay2D(Collider2D col)//hurt isttrage
	{
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu") {
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			// Repeated each physics step while touching, at twice the jump value, with no sideways
			// push.
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}

		// OnTriggerStay2D runs every physics step of the overlap, so the one-in-eight knock-up is
		// rolled again on each step.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int roll = Random.Range (1, 9);
			if(roll == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else
			{
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}

	}
}
