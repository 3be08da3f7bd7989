/*
 * Blinks thisSprite on and off after it receives BlinkSpriteMethod, toggling once every
 * timeToBlink seconds of frame time and starting hidden.
 */
using UnityEngine;

public class BlinkSprite : MonoBehaviour {

	private float timeOfStart;
	private bool startBlink;
	public float timeToBlink= 0.5f;
	public GameObject thisSprite;
	private int counter;
	// Use this for initialization
	void Start () {
		thisSprite.SetActive(false);
		counter = 0;
		startBlink = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(startBlink)
		{
			if(timeOfStart > timeToBlink)
			{
				if(thisSprite.activeSelf)
				{
					thisSprite.SetActive(false);
					// counter counts shows, so blinking ends hidden right after the fourth show
					// (counter 4 > 3).
					if(counter > 3)
					{
						startBlink = false;
						timeOfStart = 0.0f;
						counter = 0;
					}
				}
				else
				{
					thisSprite.SetActive(true);
					counter++;
				}
				timeOfStart = 0.0f;
			}
			else
			{
				timeOfStart += Time.deltaTime;
			}
		}
	}

	void BlinkSpriteMethod()
	{
		// Calls that arrive while a blink is running are ignored, so the cycle is not restarted.
		if(!startBlink)
		{
			timeOfStart = 0.0f;
			startBlink = true;
			counter = 0;
		}
	}
}
