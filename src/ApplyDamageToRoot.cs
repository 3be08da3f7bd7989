/*
 * Relays a hit on one tagged collider part to the object in targetToSendMessage, turning a generic
 * hit into a head, body or leg-specific damage message chosen by this object's tag.
 */
using UnityEngine;

public class ApplyDamageToRoot : MonoBehaviour {

	public GameObject targetToSendMessage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A rocket hit is passed on as a plain GetDamage, not a part-specific message.
	/// </summary>
	void GetDamageByRocket()
	{
		targetToSendMessage.SendMessage("GetDamage",SendMessageOptions.RequireReceiver);
	}

	void GetDamage()
	{
		// Any tag other than these three sends nothing.
		if(this.gameObject.tag == "EnemyHead")
		{
			targetToSendMessage.SendMessage("GetDamageOnHead",SendMessageOptions.RequireReceiver);
		}
		else if(this.gameObject.tag == "EnemyBody")
		{
			targetToSendMessage.SendMessage("GetDamageOnBody",SendMessageOptions.RequireReceiver);
		}
		else if(this.gameObject.tag == "EnemyLegsAndSolders")
		{
			targetToSendMessage.SendMessage("GetDamageOnLegOrSolder",SendMessageOptions.RequireReceiver);
		}
	}

}
