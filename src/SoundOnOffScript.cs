/*
 * Once at start, sets every AudioSource then in the scene to volume 1 if the Sound preference is
 * 1, otherwise to 0.
 */
using UnityEngine;

public class SoundOnOffScript : MonoBehaviour
{

	public AudioSource[] audioListener;

	void Start()
	{
		if (PlayerPrefs.GetInt("Sound")==1)
		{
			audioListener = FindObjectsOfType<AudioSource>();
			for (int i=0;i<audioListener.Length;i++)
			{
				audioListener[i].volume = 1;
			}
		}
		else
		{
			audioListener = FindObjectsOfType<AudioSource>();
			for (int i=0;i<audioListener.Length;i++)
			{
				audioListener[i].volume = 0;
			}
			
		}
	}
}
