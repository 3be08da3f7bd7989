using UnityEngine;

/// <summary>
/// Stretches this object's X scale to the screen aspect ratio. For example, 1920 by 1080 gives
/// about 1.78.
/// </summary>
public class scaleGUI : MonoBehaviour {
	private float screenwidth ; 
	private float screenheight ;
	// Use this for initialization
	void Start () {
		screenwidth = Screen.width;
		screenheight = Screen.height;
		Screen.fullScreen=true;
		transform.localScale=new Vector3(screenwidth/screenheight,transform.localScale.y,transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
