/*
 * Drives animation and gun sound for one soldier, picking clip names by the object's name: rifle,
 * gun or rocket troop. Each frame it reads the state string that EnemyController sets. "Attacking"
 * plays one fire cycle, flashes the gun light, queues an aiming pose and sets the state to
 * "Standing". "Runing" keeps the run clip playing. Nothing changes while Time.timeScale is not 1.
 * Once EnemyDamage reports the kill, a death clip is started a single time.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class EnemyAnimationController : MonoBehaviour {
	public EnemyController eControllerScript;
	private bool playOnce;
	public EnemyDamage eDamage;
	public AudioClip[] audioClips;
	// Use this for initialization
	void Start () {
		playOnce = false;
		eControllerScript = this.gameObject.GetComponent<EnemyController>();
		eDamage = this.gameObject.GetComponent<EnemyDamage>();

		// The sounds played during attacks are chosen separately in Update through PlayOneShot.
		if(this.gameObject.name == "Marine_Troop_rifle")
		{
			animation.GetClip("Fire_standing").wrapMode = WrapMode.Loop;
			Debug.Log(""+animation.GetClip("Fire_standing").wrapMode);
			audio.clip = audioClips[0];
		}
		else if(this.gameObject.name == "Marine_Troop_gun")
		{
			animation.GetClip("MG_TwoHands_shooting_squat").wrapMode = WrapMode.Loop;
			Debug.Log(""+animation.GetClip("MG_TwoHands_shooting_squat").wrapMode);
			audio.clip = audioClips[1];
		}
		audio.loop = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!eDamage.KilledStatusOfEnemy)
		{
			if(Time.timeScale == 1)
			{
				if(this.gameObject.name == "Marine_Troop_gun")
				{
					// States are compared as strings that match the names in
					// EnemyController.enemyState, including the spelling "Runing".
					if(eControllerScript.presentState == "Attacking")
					{
						Debug.Log("In Attacking state");
						// The IsPlaying guard starts one fire cycle. Setting the state to
						// "Standing" afterwards stops a new cycle until EnemyController sets
						// "Attacking" again after its cooldown.
						if(!animation.IsPlaying("MG_TwoHands_shooting_squat"))
						{
							animation.Play("MG_TwoHands_shooting_squat");
							eControllerScript.LightOfGunON();
							if(PlayerPrefs.GetInt("Sound") == 1)
							{
								audio.PlayOneShot(audioClips[0]);
							}
							animation.PlayQueued("MG_Combat_mode_squat");
							eControllerScript.presentState = "Standing";
						}
					}
					else if(eControllerScript.presentState == "Runing")
					{
						if(!animation.IsPlaying("MG_Combat_run"))
						{
							animation.Play("MG_Combat_run");
						}
					}
				}
				else if(this.gameObject.name == "Marine_Troop_rifle")
				{
					if(eControllerScript.presentState == "Attacking")
					{
						if(!animation.IsPlaying("Fire_standing"))
						{
							animation.Play("Fire_standing");
							eControllerScript.LightOfGunON();
							if(PlayerPrefs.GetInt("Sound") == 1)
							{
								audio.PlayOneShot(audioClips[1]);
							}
							animation.PlayQueued("Pointing_standing");// Since One cycle has done then calling this
							eControllerScript.presentState = "Standing";
						}
					}
					else if(eControllerScript.presentState == "Runing")
					{
						if(!animation.IsPlaying("Run"))
						{
							animation.Play("Run");
						}
					}
				}
				else if(this.gameObject.name == "Marine_Troop_RocketGun")
				{
					// The rocket troop plays no sound or gun light here. Its firing effect is the
					// LaunchRocketNow message that EnemyController sends.
					if(eControllerScript.presentState == "Attacking")
					{
						if(!animation.IsPlaying("MRG_Fire_standing"))
						{
							eControllerScript.presentState = "Standing";
							animation.Play("MRG_Fire_standing");
							animation.PlayQueued("MRG_Pointing_standing");
						}
					}
					else if(eControllerScript.presentState == "Runing")
					{
						if(!animation.IsPlaying("MRG_Run"))
						{
							animation.Play("MRG_Run");
						}
					}
				}
			}
		}
		else
		{
			// playOnce keeps the death clip from being started again on later frames.
			if(!playOnce)
			{
				playOnce = true;

				if(this.gameObject.name == "Marine_Troop_gun")
				{
					animation.Play("MG_Die_on_belt");
				}
				else if(this.gameObject.name == "Marine_Troop_rifle")
				{
					animation.Play("Daying_on_belt");
				}
				else if(this.gameObject.name == "Marine_Troop_RocketGun")
				{
					animation.Play("MRG_Daying_on_belt");
				}
			}
		}
	}
}
