/*
 * Relays on-screen control calls to the scene's GuyHo and mirrors its state on the HUD. Start
 * keeps this object active only where its NetworkView is owned locally. Each frame Update re-finds
 * the player and the "ene"-tagged object when they are missing. It hides Chan while the game is
 * paused, while no such object exists, or once the player's mau is zero or below. It shows each of
 * b1, b2 and b3 once t1–t3 reach max1–max3, and the other methods each forward one call to the
 * player.
 */
using UnityEngine;

public class DK9 : MonoBehaviour {
	public GuyHo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	GameObject En;
	float a;
	float b;
	float c;
	float aMax;
	float bMax;
	float cMax;

	// Use this for initialization
	void Start () {
		if (GetComponent<NetworkView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<GuyHo> (); 
	}

	// Update is called once per frame
	void Update () {
		if (En == null)
			En = GameObject.FindGameObjectWithTag ("ene");
        
		if (player == null)
			player = FindObjectOfType<GuyHo> ();
		// Until a GuyHo exists, the indicators keep whatever state they last had.
		if (player == null) return;

		if (Time.timeScale == 0 || En == null || player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else {
			b1.SetActive (false);
		}

		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive (false);
		}

		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else {
			b3.SetActive (false);
		}

	}

	public void cLeft()
	{
		player.Left ();
	}
	public void cRight()
	{
		player.Right ();
	}

	public void cThoi()
	{
		player.Thooi ();
	}

	public void dJumpp()
	{
		player.JuMp ();
	}

	public void eAttackkkk()
	{
		player.ATTACKK ();
	}
	public void fHoi()
	{
		player.HoiSkil ();
	}
	public void gThoiHoi()
	{
		player.ThoiHoi ();
	}
	public void hSkill1()
	{
		player.Skill1 ();
	}
	public void iSkill2()
	{
		player.Skill2 ();
	}
	public void kSkill3()
	{
		player.Skill3 ();
	}
}
