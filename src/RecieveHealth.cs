/*
 * Sends its heathToAdd amount to AddHealth on the object tagged GamePlayController, then destroys
 * its own GameObject.
 */
using UnityEngine;

public class RecieveHealth : MonoBehaviour {

	public float heathToAdd = 20f;

	void AddHealth()
	{
		GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("AddHealth", heathToAdd, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
