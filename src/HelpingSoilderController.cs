/*
 * Drives a helper soldier as a two-state machine. While Searching it picks a random object tagged
 * Wave1 and switches to Attacking; it then faces that object each frame until its tag is no longer
 * Wave1, and searches again. Each frame also plays the idle or firing animation to match the
 * state.
 */
using UnityEngine;
using System.Collections;

public class HelpingSoilderController : MonoBehaviour {

	public enum helperMode 
	{
		Attacking, Searching
	}

	private helperMode selfMode;

	public AudioClip fireClip;
	GameObject targetToAttack;

	public GameObject lightOfGun;  

	void Start () {
		selfMode = helperMode.Searching; 
		// Once mode makes the fire clip stop at its end, so Update replays it and fires the muzzle
		// flash on every cycle.
		animation["MR_Fire_squat"].wrapMode = WrapMode.Once ;		
	}
	
	void Update () 
	{	
		if (selfMode == helperMode.Searching)
		{
			GameObject[] targets = GameObject.FindGameObjectsWithTag("Wave1");
			if (targets.Length > 0)
			{
				// The upper bound in int Random.Range is exclusive, so any target in the array
				// may be chosen.
				targetToAttack = targets[ Random.Range(0,targets.Length)]; 
				selfMode = helperMode.Attacking;
			}
		}
		else if (selfMode == helperMode.Attacking)
		{
			// Only a change of the target's tag ends the attack and sends the helper back to
			// searching.
			if (targetToAttack.tag == "Wave1")
			{
				transform.LookAt(targetToAttack.transform.position);
			}
			else
			{
				selfMode = helperMode.Searching;
			}
		}

		if (selfMode == helperMode.Searching)
		{
			if (!animation.IsPlaying("MR_IDLE"))
			{
				animation.Play("MR_IDLE");
			}
		}
		else if (selfMode == helperMode.Attacking)
		{
			if (!animation.IsPlaying("MR_Fire_squat"))
			{
				LightOfGunON();
				animation.Play("MR_Fire_squat");
			}
		}
	}

	/// <summary>
	/// Plays the fire clip only when the Sound preference is 1, and shows the gun light for 0.02
	/// seconds of scaled time.
	/// </summary>
	public IEnumerator LightOnForGun()
	{
		if(PlayerPrefs.GetInt("Sound")==1)
		{
			audio.PlayOneShot(fireClip);
		}
		lightOfGun.SetActive(true);
		yield return new WaitForSeconds(0.02f);
		lightOfGun.SetActive(false);
	}

	public void LightOfGunON()
	{
		StartCoroutine(LightOnForGun());
	}
}
