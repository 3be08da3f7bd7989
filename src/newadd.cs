using UnityEngine;

public class newadd : MonoBehaviour {
	//Unique code given by Unity
	public string zoneId;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Position and size are each 20% of the screen, e.g. at 1920x1080 a 384x216 button at (384,
	/// 216).
	/// </summary>
	void OnGUI () {
		//Show an ad when pressing the button
		if (GUI.Button(new Rect(Screen.width*0.2f, Screen.height*0.2f, Screen.width*0.2f, Screen.height*0.2f), "Show ad")) {
			// zoneId must match a zone configured for Unity Ads.
			UnityAdsHelper.ShowAd(zoneId);
		}
	}
}
