/*
 * Tank counterpart of the soldier logic, in one component. It drives toward positionToAttack,
 * stops within 5 units, faces targetToLookAt and sends tankDamageOnTarget as a TargetObject
 * message on every attack. Unlike the soldiers, it keeps its state as an enum, plays its own shoot
 * and run clips, and holds its own kill flag, which a rocket hit sets. When killed, it shows
 * fireOnDestroy once.
 */
using UnityEngine;
using System.Collections;

public class EnemyControllerTank : MonoBehaviour {

	public float speed = 10.0f;
	public float tankDamageOnTarget = 0.5f;
	public GameObject lightOfGun;
	public GameObject targetToLookAt;
	public GameObject positionToAttack;
	public GameObject startPosition;
	private bool attackTarget;
	public float timeToAttackAgain;
	private float timer;
	public enum enemyState
	{
		Runing,
		Attacking,
		dead,
		Standing
	}
	public enemyState presentState;
	public bool runningPlayer;
	public bool KilledStatusOfEnemy;
	private int health;
	public GameObject fireOnDestroy;
	public AudioClip audioClip;
	private bool playOnce;
	// Use this for initialization
	void Start () {
		tankDamageOnTarget = 0.5f;
		runningPlayer = true;
		presentState = enemyState.Runing;
		attackTarget = false;
		timer = 0.0f;
		this.gameObject.transform.position = startPosition.transform.position;
		transform.LookAt(positionToAttack.gameObject.transform.position);
		playOnce = false;
		audio.loop = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(!KilledStatusOfEnemy)
		{
			if(Time.timeScale == 1)
			{
				float step = speed * Time.deltaTime;
				if(Vector3.Distance(this.gameObject.transform.position,positionToAttack.gameObject.transform.position) > 5.0f && presentState == enemyState.Runing && runningPlayer)
				{
					transform.position = Vector3.MoveTowards(transform.position, positionToAttack.transform.position, step);
				}
				else
				{
					if(runningPlayer)
					{
						runningPlayer = !runningPlayer;
						this.gameObject.transform.LookAt(targetToLookAt.transform.position);
					}
					if(!attackTarget)
					{
						presentState = enemyState.Attacking;
						attackTarget = true;
						timer = 0.0f;
						// Later in this frame the Attacking branch below starts the shoot clip and
						// a second flash.
						LightOfGunON();
						AttackTarget();
					}
					else
					{
						timer += Time.deltaTime;
						if(timer > timeToAttackAgain)
						{
							attackTarget = false;
						}
					}
				}

				// Runs in the same frame as the movement logic above, so a new attack starts its
				// animation at once.
				if(presentState == enemyState.Attacking)
				{
					if(!animation.IsPlaying("Tank_Shoot"))
					{
						animation.Play("Tank_Shoot");
						LightOfGunON();
						if(PlayerPrefs.GetInt("Sound") == 1)
						{
							audio.PlayOneShot(audioClip);
						}
						animation.PlayQueued("Tank_Idle");// Since One cycle has done then calling this
						// Switching to Standing lets the shoot clip play only once per attack.
						presentState = enemyState.Standing;
					}
				}
				else if(presentState == enemyState.Runing)
				{
					if(!animation.IsPlaying("Tank_Running"))
					{
						animation.Play("Tank_Running");
					}
				}
			}
		}
		else
		{
			if(!playOnce)
			{
				playOnce = true;
				fireOnDestroy.SetActive(true);
			}
		}
	}

	void AttackTarget()
	{
		GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("TargetObject",tankDamageOnTarget,SendMessageOptions.RequireReceiver);
	}
	
	/// <summary>
	/// Waits 0.02 s before turning the light on, then keeps it on for another 0.02 s.
	/// </summary>
	public IEnumerator LightOnForGun()
	{
		Debug.Log("lightOfGunOnCalled");
		yield return new WaitForSeconds(0.02f);
		lightOfGun.SetActive(true);
		yield return new WaitForSeconds(0.02f);
		lightOfGun.SetActive(false);
	}
	
	public void LightOfGunON()
	{
		StartCoroutine(LightOnForGun());
	}

	/// <summary>
	/// One rocket hit kills the tank. Later hits are ignored, so the kill count rises only once.
	/// </summary>
	void GetDamageByRocket()
	{
		Debug.Log("Got Hitted");
		if(!KilledStatusOfEnemy)
		{
			KilledStatusOfEnemy = true;
			this.gameObject.tag = "Wave1Killed";
			WaveController.TotalSoildersKilled++;
		}
	}

}
