/*
 * Tracks one soldier's health and kill flag, which both soldier controllers read every frame. Head
 * hits and plain GetDamage kill at once. Body hits take 50 of the 100 health and leg hits take 35.
 * The first kill retags the object and adds one to WaveController.TotalSoildersKilled.
 */
using UnityEngine;

public class EnemyDamage : MonoBehaviour {

	private int health;
	public bool KilledStatusOfEnemy;
	// Use this for initialization
	void Start () {
		health = 100;
		KilledStatusOfEnemy = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void GetDamage()
	{
		Debug.Log("Got Hitted");
		if(!KilledStatusOfEnemy)
		{
			KilledStatusOfEnemy = true;
			this.gameObject.tag = "Wave1Killed";
			WaveController.TotalSoildersKilled++;
		}
	}

	void GetDamageOnHead()
	{
		Debug.Log("Health Of Enemy "+health);
		if(!KilledStatusOfEnemy)
		{
			KilledStatusOfEnemy = true;
			this.gameObject.tag = "Wave1Killed";
			WaveController.TotalSoildersKilled++;
		}
	}

	void GetDamageOnBody()
	{
		Debug.Log("Health Of Enemy "+health);
		if(!KilledStatusOfEnemy)
		{
			health = health - 50;
			if(health <= 0)
			{
				KilledStatusOfEnemy = true;
				this.gameObject.tag = "Wave1Killed";
				WaveController.TotalSoildersKilled++;
			}
		}
	}

	void GetDamageOnLegOrSolder()
	{
		Debug.Log("Health Of Enemy "+health);
		if(!KilledStatusOfEnemy)
		{
			// Example: three leg hits take health from 100 to 65, 30 and -5, killing on the third.
			// Two body hits kill at exactly 0.
			health = health - 35;
			if(health <= 0)
			{
				KilledStatusOfEnemy = true;
				this.gameObject.tag = "Wave1Killed";
				WaveController.TotalSoildersKilled++;
			}
		}
	}

}
