/*
 * On start, a coroutine plays the inspector-assigned clips in numeric order at this object's
 * position, one per timed step. Each clip goes through PlayAudioClip, which builds a temporary
 * GameObject with its own AudioSource, sets the clip and volume on it, and schedules the object
 * for destruction after the clip's length. Playback is gated by the "Sound" PlayerPrefs integer,
 * which is read again on every call, so changing the setting affects only later clips. The
 * position is read from transform.position at each step, so later clips follow the object if it
 * moves.
 */
using UnityEngine;
using System.Collections;

public class soundss : MonoBehaviour {
	/// <summary>
	/// PlayAudioClip reads clip.length, so each of these fields needs a clip assigned.
	/// </summary>
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip zombieAttack3;
	public AudioClip zombieAttack4;
	public AudioClip zombieAttack5;
	public AudioClip zombieAttack6;
	public AudioClip zombieAttack7;
	public AudioClip zombieAttack8;
	public AudioClip zombieAttack9;
	public AudioClip zombieAttack10;
	public AudioClip zombieAttack11;
	public AudioClip zombieAttack12;
	public AudioClip zombieAttack13;
	public AudioClip zombieAttack14;
	public AudioClip zombieAttack15;
	public AudioClip zombieAttack16;
	public AudioClip zombieAttack17;
	public AudioClip zombieAttack18;
	public AudioClip zombieAttack19;
	public AudioClip zombieAttack20;
	public AudioClip zombieAttack21;
	public AudioClip zombieAttack22;
	public AudioClip zombieAttack23;

	// Use this for initialization
	void Start () {
		// Start runs once per component, so re-enabling the object does not restart the sequence.
		StartCoroutine (waits());
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Returns immediately; the clip plays and is cleaned up on its own temporary object.
	/// </summary>
	void PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		
		// A fresh object for each call gives every clip its own AudioSource, position and volume.
		GameObject audioObject = new GameObject("One shot audio");
		audioObject.transform.position = position;
		AudioSource source = audioObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.minDistance=20;
		// Only a stored value of exactly 1 plays; GetInt returns 0 for a missing key, so sound
		// stays off until 1 is saved.
		if(PlayerPrefs.GetInt("Sound")==1)
		{
			source.Play();
		}
		// Destroy is scheduled whether or not the clip played, for example 3 seconds later for a
		// 3-second clip.
		Destroy(audioObject, clip.length);
	}

	/// <summary>
	/// Plays 23 clips with 20-second gaps, the last one about 440 seconds (22 × 20) after Start;
	/// the coroutine stops early if this object is disabled or destroyed.
	/// </summary>
	IEnumerator waits(){
		
		// Plays during Start itself, because the coroutine runs synchronously up to its first
		// yield.
		PlayAudioClip (zombieAttack1, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack2, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack3, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack4, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack5, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack6, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack7, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack8, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack9, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack10, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack11, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack12, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack13, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack14, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack15, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack16, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack17, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack18, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack19, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack20, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		PlayAudioClip (zombieAttack21, transform.position, 1f);

		yield return new WaitForSeconds (20f);
		
		PlayAudioClip (zombieAttack22, transform.position, 1f);
		yield return new WaitForSeconds (20f);
		// No wait follows the last clip, so the coroutine ends here while this clip's object waits
		// out its own destroy timer.
		PlayAudioClip (zombieAttack23, transform.position, 1f);
		
	}

}
