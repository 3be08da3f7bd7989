using UnityEngine;

public class LaunherStart : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Applies a one-time push upward and forward in local space when the launcher spawns.
		gameObject.rigidbody.AddRelativeForce(0,1200,1400);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
