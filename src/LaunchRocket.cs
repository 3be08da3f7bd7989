using UnityEngine;

public class LaunchRocket : MonoBehaviour {

	public GameObject Rocket;
	public GameObject Position;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Spawns the rocket at Position but uses this object's rotation.
	/// </summary>
	void LaunchRocketNow()
	{
		Debug.Log("Rocket rotation " + transform.rotation);
		Instantiate(Rocket,Position.transform.position, transform.rotation);
	}
}
