/*
 * Each frame, sets the assigned audio source to volume 0.5 while the "Sound" preference is 1, and
 * mutes it otherwise.
 */
using UnityEngine;

public class BgMusicSetting : MonoBehaviour {

	public AudioSource audioSource;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			if(audioSource.volume != 0.5f)
			{
				audioSource.volume = 0.5f;
			}
		}
		else
		{
			if(audioSource.volume > 0.0f)
			{
				audioSource.volume = 0;
			}
		}
	}
		
}
