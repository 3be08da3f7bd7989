/*
 * Moves one soldier from startPosition toward positionToAttack. Within 5 units it turns to face
 * targetToLookAt and attacks it repeatedly. Each attack sends a damage message to the object
 * tagged GamePlayController: the amount depends on the soldier's object name and the message on
 * the target's name. The rocket troop also messages itself to launch a rocket. The state is kept
 * as a string, which EnemyAnimationController reads and resets to "Standing". Nothing happens once
 * EnemyDamage marks the enemy killed or while Time.timeScale is not 1.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {

	public float speed = 10.0f;
	public GameObject lightOfGun;
	public GameObject targetToLookAt;
	public GameObject positionToAttack;
	public GameObject startPosition;
	private bool attackTarget;
	public float timeToAttackAgain;
	private float timer;
	/// <summary>
	/// Used only to produce state strings: presentState holds an enum name such as "Attacking".
	/// </summary>
	public enum enemyState
	{
		Runing,
		Attacking,
		Standing,
		dieing,
		dead
	}
	public string presentState;
	public EnemyDamage eDamage;
	/// <summary>
	/// Start resets all six damage values, so values set in the inspector for them are overwritten.
	/// </summary>
	public float gunDamageOnPlayer = 0.2f;
	public float rifleDamageOnPlayer = 0.3f;
	public float rocketDamageOnPlayer = 0.4f;
	public float gunDamageOnTarget = 0.1f;
	public float rifleDamageOnTarget = 0.2f;
	public float rocketDamageOnTarget = 0.5f;
	/// <summary>
	/// True while the soldier is still approaching. It is cleared on arrival and never set again,
	/// so the soldier never moves after that.
	/// </summary>
	public bool runningPlayer;
	// Use this for initialization
	void Start () {
		gunDamageOnPlayer = 0.2f;
		rifleDamageOnPlayer = 0.3f;
		rocketDamageOnPlayer = 0.4f;
		gunDamageOnTarget = 0.1f;
		rifleDamageOnTarget = 0.2f;
		rocketDamageOnTarget = 0.5f;
		runningPlayer = true;
		eDamage = this.gameObject.GetComponent<EnemyDamage>();
		presentState = ""+enemyState.Runing;
		attackTarget = false;
		timer = 0.0f;
		// The soldier spawns at startPosition facing the attack point, so MoveTowards carries it
		// straight ahead.
		this.gameObject.transform.position = startPosition.transform.position;
		transform.LookAt(positionToAttack.gameObject.transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		if(!eDamage.KilledStatusOfEnemy)
		{
			if(Time.timeScale == 1)
			{
				// Example: at speed 10 and 0.02 s per frame, the soldier moves 0.2 units per
				// frame.
				float step = speed * Time.deltaTime;
				// Movement needs all three conditions. Once the state leaves "Runing", the soldier
				// stops for good, even if it is farther than 5 units away.
				if(Vector3.Distance(this.gameObject.transform.position,positionToAttack.gameObject.transform.position) > 5.0f && presentState == "Runing" && runningPlayer)
				{
					transform.position = Vector3.MoveTowards(transform.position, positionToAttack.transform.position, step);
				}
				else
				{
					if(runningPlayer)
					{
						// Runs once on arrival, turning the soldier from the attack point to the
						// real target.
						runningPlayer = !runningPlayer;
						this.gameObject.transform.LookAt(targetToLookAt.transform.position);
					}
					// attackTarget works as a cooldown latch. An attack fires at once, then timer
					// counts up, and the next attack fires on the frame after timer passes
					// timeToAttackAgain. Example: with timeToAttackAgain set to 2, attacks come
					// about every 2 seconds plus one frame.
					if(!attackTarget)
					{
						presentState = ""+enemyState.Attacking;
						attackTarget = true;
						timer = 0.0f;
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
			}
		}
	}

	/// <summary>
	/// Sends one damage message per call. A target name that matches none of the five branches, or
	/// a soldier name other than the three listed, sends nothing. RequireReceiver logs an error if
	/// the GamePlayController object has no matching method.
	/// </summary>
	void AttackTarget()
	{
		transform.LookAt(targetToLookAt.transform.position);
		if(this.gameObject.name == "Marine_Troop_gun")
		{
			if(targetToLookAt.name == "Player1Position")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player1Damaged",gunDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "Player2Position")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player2Damaged",gunDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "Player3Position")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player3Damaged",gunDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "Player4Position")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player4Damaged",gunDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "TargetTruck")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("TargetObject",gunDamageOnTarget,SendMessageOptions.RequireReceiver);
			}
		}
		else if(this.gameObject.name == "Marine_Troop_rifle")
		{
			if(targetToLookAt.name == "Player1Position")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player1Damaged",rifleDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "Player2Position")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player2Damaged",rifleDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "Player3Position")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player3Damaged",rifleDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "Player4Position")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player4Damaged",rifleDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "TargetTruck")
			{
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("TargetObject",rifleDamageOnTarget,SendMessageOptions.RequireReceiver);
			}
		}
		else if(this.gameObject.name == "Marine_Troop_RocketGun")
		{
			if(targetToLookAt.name == "Player1Position")
			{
				// LaunchRocketNow goes to components on this same object and is sent before the
				// damage message.
				this.gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.RequireReceiver);
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player1Damaged",rocketDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "Player2Position")
			{
				this.gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.RequireReceiver);
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player2Damaged",rocketDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "Player3Position")
			{
				this.gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.RequireReceiver);
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player3Damaged",rocketDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "Player4Position")
			{
				this.gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.RequireReceiver);
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("Player4Damaged",rocketDamageOnPlayer,SendMessageOptions.RequireReceiver);
			}
			else if(targetToLookAt.name == "TargetTruck")
			{
				this.gameObject.SendMessage("LaunchRocketNow", SendMessageOptions.RequireReceiver);
				GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("TargetObject",rocketDamageOnTarget,SendMessageOptions.RequireReceiver);
			}
		}
	}

	/// <summary>
	/// Shows the muzzle flash for 0.04 s of scaled game time.
	/// </summary>
	public IEnumerator LightOnForGun()
	{
		Debug.Log("lightOfGunOnCalled");
		lightOfGun.SetActive(true);
		yield return new WaitForSeconds(0.04f);
		lightOfGun.SetActive(false);
	}

	/// <summary>
	/// Called by EnemyAnimationController when a fire clip starts.
	/// </summary>
	public void LightOfGunON()
	{
		StartCoroutine(LightOnForGun());
	}
}
