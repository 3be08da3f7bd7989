/*
 * Each time the object is enabled, plays the gate sound once when "Sound" is 1, then hides the
 * object after timeToDisable seconds of real time, ignoring Time.timeScale.
 */
using UnityEngine;

public class DisableGameObjectAfterTime : MonoBehaviour {

	public float timeToDisable;
	private float tempTime;
	private bool tempTimeStart;
	public AudioClip gateOpenSound;
	// Use this for initialization
	void Start () {
		tempTimeStart = true;
		tempTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		if(tempTimeStart)
		{
			if(PlayerPrefs.GetInt("Sound") == 1)
			{
				audio.PlayOneShot(gateOpenSound);
			}
			tempTimeStart = false;
			tempTime = Time.realtimeSinceStartup;
		}
		else
		{
			if(Time.realtimeSinceStartup - tempTime > timeToDisable)
			{
				// Setting the flag back before hiding makes the sound play again on the first
				// frame after the object is re-enabled.
				tempTimeStart = true;
				this.gameObject.SetActive(false);
			}
		}
	}
}
