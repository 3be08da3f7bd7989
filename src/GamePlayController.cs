/*
 * Runs the in-game HUD for four defended positions and one target. It routes NGUI clicks and
 * presses to scene loads, pause handling and messages for the object tagged WeaponManager. It
 * tracks five health values that other objects lower or raise by message, and shows the game-over
 * panel once any of them reaches zero. Start must run before any click, since it subscribes the
 * handlers, resets the time scale and finds the weapon manager. Switching positions keeps each
 * position's last weapon in playersWeaponsOnLast and its view rotation in playerPositions.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour 
{
	public GameObject pauseButton;
	public GameObject resumeButton;
	public GameObject replayButton;
	public GameObject mainMenuButton;
	public GameObject pausePanel;
	public GameObject playerControlObject;
	public GameObject changeWeaponButton;
	public GameObject shootButton;
	public GameObject zoomButton;
	public GameObject openGateObject;
	public GameObject player1Button;
	public GameObject player2Button;
	public GameObject player3Button;
	public GameObject player4Button;
	public GameObject[] blinkObject; 
	public GameObject mainMenuFromLosePanel;
	public GameObject mainMenuFromLevelUp;
	public GameObject nextLevelButton;
	public GameObject retryLevelButton;
	public UISlider player1DamageBar;
	public UISlider player2DamageBar;
	public UISlider player3DamageBar;
	public UISlider player4DamageBar;
	public UISlider TargetObjectDamageBar;
	public GameObject gameOverPanel;
	public GameObject[] selectedPlayerSprites;
	public GameObject[] playerPositions;
	public GameObject tempForReferenceGO;
	/// <summary>
	/// Health values start at 100 in Start and are shown on the sliders as value/100; AddHealth
	/// caps them at 100, but nothing sets a floor, so they can go negative.
	/// </summary>
	private float player1Health;
	private float player2Health;
	private float player3Health;
	private float player4Health;
	private float TargetHealth;
	/// <summary>
	/// Latches true on the first full-speed frame where any health is at or below zero, so the
	/// game-over panel is activated only once.
	/// </summary>
	private bool GameOver;

	/// <summary>
	/// Index 0 to 3 of the active position; it indexes playerPositions and playersWeaponsOnLast,
	/// and picks which highlight sprite is shown.
	/// </summary>
	private int selectedPlayer;
	/// <summary>
	/// Per-position weapon index, saved when leaving a position and sent back as
	/// SelectedWeaponUpdate when returning to it; all four start at 0.
	/// </summary>
	public int[] playersWeaponsOnLast;

	public GameObject[] playerUnderAttackSprite;

	public AudioClip gateClosingSound;

	public GameObject ourAds;

	public AudioSource[] audioListener;
	
	
	void Start () 
	{
		playersWeaponsOnLast = new int[4];
		playersWeaponsOnLast[0] = 0;
		playersWeaponsOnLast[1] = 0;
		playersWeaponsOnLast[2] = 0;
		playersWeaponsOnLast[3] = 0;

		GameOver = false;
		player1Health = 100; 
		player2Health = 100; 
		player3Health = 100; 
		player4Health = 100; 
		TargetHealth = 100; 
		// MyClick tells buttons apart by name, so every subscribed button needs a distinct name;
		// the shoot button uses onPress to get both the press and the release.
		UIEventListener.Get(zoomButton).onClick += MyClick; 
		UIEventListener.Get(shootButton).onPress += MyPress; 
		UIEventListener.Get(changeWeaponButton).onClick += MyClick;
		UIEventListener.Get(resumeButton).onClick += MyClick;
		UIEventListener.Get(replayButton).onClick += MyClick;
		UIEventListener.Get(mainMenuButton).onClick += MyClick;
		UIEventListener.Get(pauseButton).onClick += MyClick;
		UIEventListener.Get(player1Button).onClick += MyClick;
		UIEventListener.Get(player2Button).onClick += MyClick;
		UIEventListener.Get(player3Button).onClick += MyClick;
		UIEventListener.Get(player4Button).onClick += MyClick;
		UIEventListener.Get(mainMenuFromLosePanel).onClick += MyClick;
		UIEventListener.Get(mainMenuFromLevelUp).onClick += MyClick;
		UIEventListener.Get(nextLevelButton).onClick += MyClick;
		UIEventListener.Get(retryLevelButton).onClick += MyClick;
		// Time scale survives scene loads and pause leaves it at 0.5, so it is reset here; Update
		// here and in WaveController act only at exactly 1.
		Time.timeScale =1;
		pausePanel.SetActive(false);

		// Play starts on position 0, with only its sprite highlighted.
		playerControlObject.transform.position = playerPositions[0].transform.position;
		
		selectedPlayer = 0;
		for (int i=0;i<selectedPlayerSprites.Length;i++)
		{
			if (i == selectedPlayer)
			{
				selectedPlayerSprites[i].SetActive(true);
			}
			else
			{
				selectedPlayerSprites[i].SetActive(false);
			}
		}

		// Every weapon message goes to this object with DontRequireReceiver, so a message with no
		// matching handler is silently ignored.
		tempForReferenceGO = GameObject.FindGameObjectWithTag("WeaponManager");
	}

	void MyClick (GameObject tempGO)
	{
		// Switching position disables zoom, saves the outgoing position's weapon from the
		// SelectedWeaponOfPlayer preference, then sends the incoming position's saved weapon and
		// moves the control object there. For example, leaving 0 while weapon 2 is selected stores
		// 2 in slot 0; going to 1 then sends slot 1's value.
		if (tempGO.name == player1Button.name)
		{

			tempForReferenceGO.SendMessage("DisableZoom",SendMessageOptions.DontRequireReceiver);
			playersWeaponsOnLast[selectedPlayer] =  PlayerPrefs.GetInt("SelectedWeaponOfPlayer");
			selectedPlayer = 0;
			tempForReferenceGO.SendMessage("SelectedWeaponUpdate",playersWeaponsOnLast[selectedPlayer],SendMessageOptions.DontRequireReceiver);
			playerControlObject.transform.position = playerPositions[0].transform.position;
			// Update copies the control object's rotation back to the selected position every
			// frame, so this rotation is the view the player left and reselecting a position
			// restores it.
			playerControlObject.transform.rotation = playerPositions[0].transform.rotation;
			for (int i=0;i<selectedPlayerSprites.Length;i++)
			{
				if (i == selectedPlayer)
				{
					selectedPlayerSprites[i].SetActive(true);
				}
				else
				{
					selectedPlayerSprites[i].SetActive(false);
				}
			}
		}
		else if (tempGO.name == player2Button.name)
		{

			tempForReferenceGO.SendMessage("DisableZoom",SendMessageOptions.DontRequireReceiver);
			
				playersWeaponsOnLast[selectedPlayer] =  PlayerPrefs.GetInt("SelectedWeaponOfPlayer");
			selectedPlayer = 1;
			tempForReferenceGO.SendMessage("SelectedWeaponUpdate",playersWeaponsOnLast[selectedPlayer],SendMessageOptions.DontRequireReceiver);
			playerControlObject.transform.position = playerPositions[1].transform.position;
			playerControlObject.transform.rotation = playerPositions[1].transform.rotation;
			for (int i=0;i<selectedPlayerSprites.Length;i++)
			{
				if (i == selectedPlayer)
				{
					selectedPlayerSprites[i].SetActive(true);
				}
				else
				{
					selectedPlayerSprites[i].SetActive(false);
				}
			}
		}
		else if (tempGO.name == player3Button.name)
		{

				tempForReferenceGO.SendMessage("DisableZoom",SendMessageOptions.DontRequireReceiver);
			
				playersWeaponsOnLast[selectedPlayer] =  PlayerPrefs.GetInt("SelectedWeaponOfPlayer");
			selectedPlayer = 2;
			tempForReferenceGO.SendMessage("SelectedWeaponUpdate",playersWeaponsOnLast[selectedPlayer],SendMessageOptions.DontRequireReceiver);
			playerControlObject.transform.position = playerPositions[2].transform.position;
			playerControlObject.transform.rotation = playerPositions[2].transform.rotation;
			for (int i=0;i<selectedPlayerSprites.Length;i++)
			{
				if (i == selectedPlayer)
				{
					selectedPlayerSprites[i].SetActive(true);
				}
				else
				{
					selectedPlayerSprites[i].SetActive(false);
				}
			}
		}
		else if (tempGO.name == player4Button.name)
		{

				tempForReferenceGO.SendMessage("DisableZoom",SendMessageOptions.DontRequireReceiver);

				playersWeaponsOnLast[selectedPlayer] =  PlayerPrefs.GetInt("SelectedWeaponOfPlayer");
			selectedPlayer = 3;
			tempForReferenceGO.SendMessage("SelectedWeaponUpdate",playersWeaponsOnLast[selectedPlayer],SendMessageOptions.DontRequireReceiver);
			playerControlObject.transform.position = playerPositions[3].transform.position;
			playerControlObject.transform.rotation = playerPositions[3].transform.rotation;
			for (int i=0;i<selectedPlayerSprites.Length;i++)
			{
				if (i == selectedPlayer)
				{
					selectedPlayerSprites[i].SetActive(true);
				}
				else
				{
					selectedPlayerSprites[i].SetActive(false);
				}
			}
		}
		else if (tempGO.name == pauseButton.name)
		{
			// Pause uses half speed rather than zero; because the gameplay updates test for
			// exactly 1, the HUD, game-over check and wave logic stop while the panel is shown.
			Time.timeScale = 0.5f;
			pausePanel.SetActive(true);
		}
		else if (tempGO.name == resumeButton.name)
		{
			// Resume restores normal speed, plays the gate clip only when the Sound preference is
			// 1, and activates the gate object before hiding the panel.
			Time.timeScale = 1;

			if(PlayerPrefs.GetInt("Sound")==1)
			{
				audio.PlayOneShot(gateClosingSound);
			}
			openGateObject.SetActive(true);
			pausePanel.SetActive(false);
		}
		else if (tempGO.name == replayButton.name)
		{
			
			// Reloads the current scene by index, then requests an interstitial ad.
			Application.LoadLevel(Application.loadedLevel);
			AdmobVNTIS_Interstitial._showInterstitialImmediately();

		}
		else if (tempGO.name == mainMenuButton.name)
		{
			// Scene 0 is loaded as the main menu.
			Application.LoadLevel(0);
		}
		else if (tempGO.name == changeWeaponButton.name)
		{
			tempForReferenceGO.SendMessage("ChangeWeapon",SendMessageOptions.DontRequireReceiver);
		}			
		else if (tempGO.name == zoomButton.name)
		{
			tempForReferenceGO.SendMessage("Zoom",SendMessageOptions.DontRequireReceiver);
		}	
		else if (tempGO.name == nextLevelButton.name)
		{
			// Reloads the current scene by name.
			Application.LoadLevel(Application.loadedLevelName);
		}
	}

	/// <summary>
	/// Holding the shoot button sends Shoot on press and StopShoot on release, so fire lasts as
	/// long as the press; every press and release is logged.
	/// </summary>
	void MyPress (GameObject tempGO, bool ispressed) 
	{
		if(ispressed)
		{
			if (tempGO.name == shootButton.name)
			{
				tempForReferenceGO.SendMessage("Shoot",SendMessageOptions.DontRequireReceiver);
			
			}
		}
		else
		{
			if (tempGO.name == shootButton.name)
			{			
				tempForReferenceGO.SendMessage("StopShoot",SendMessageOptions.DontRequireReceiver);				
			}
		}
		Debug.Log("Is Pressed"+ispressed);
	}


	/// <summary>
	/// These damage receivers are private and called only by message. Each one flashes its
	/// blinkObject entry and subtracts the damage. blinkObject needs five entries, with the fifth
	/// used for the target.
	/// </summary>
	void Player1Damaged(float damage)
	{			
			blinkObject[0].SendMessage("BlinkSpriteMethod",SendMessageOptions.DontRequireReceiver);
		player1Health-= damage;
	}

	void Player2Damaged(float damage)
	{			
			blinkObject[1].SendMessage("BlinkSpriteMethod",SendMessageOptions.DontRequireReceiver);
		player2Health-= damage;
	}

	void Player3Damaged(float damage)
	{			
			blinkObject[2].SendMessage("BlinkSpriteMethod",SendMessageOptions.DontRequireReceiver);
		player3Health-= damage;
	}

	void Player4Damaged(float damage)
	{			
			blinkObject[3].SendMessage("BlinkSpriteMethod",SendMessageOptions.DontRequireReceiver);
		player4Health-= damage;
	}

	void TargetObject(float damage)
	{			
		blinkObject[4].SendMessage("BlinkSpriteMethod",SendMessageOptions.DontRequireReceiver);

		TargetHealth-= damage;
	}


	void Update () 
	{
		// Gated on full speed, so nothing here runs while paused or after WaveController ends the
		// level, since both set 0.5.
		if (Time.timeScale == 1)
		{
			// Stores the live view rotation in the selected position, to be read back when MyClick
			// reselects that position.
			playerPositions[selectedPlayer].transform.rotation = playerControlObject.transform.rotation;
			player1DamageBar.sliderValue = player1Health/100; 
			player2DamageBar.sliderValue = player2Health/100; 
			player3DamageBar.sliderValue = player3Health/100; 
			player4DamageBar.sliderValue = player4Health/100; 

			TargetObjectDamageBar.sliderValue = TargetHealth/100;

			// Losing any one of the four positions or the target ends the game; for example, a
			// target at 5 taking 10 damage drops to -5, meets the <= 0 test, and the panel opens.
			if ( (player1Health <= 0 || player2Health <= 0 || player3Health <= 0 || player4Health <= 0 || TargetHealth <= 0) )
			{
				if (!GameOver)
				{
					gameOverPanel.SetActive(true);
				}
				GameOver = true;
			}
		}
	}

	/// <summary>
	/// Heals all five values by the same amount, clamping each at 100; for example, 90 plus 20
	/// gives 110, stored as 100. RecieveHealth sends this message with its heathToAdd.
	/// </summary>
	void AddHealth(float health)
	{
		player1Health+= health;
		if (player1Health > 100)
		{
			player1Health = 100;
		}

		player2Health+= health; 
		if (player2Health > 100)
		{
			player2Health = 100;
		}

		player3Health+= health; 
		if (player3Health > 100)
		{
			player3Health = 100;
		}

		player4Health+= health; 
		if (player4Health > 100)
		{
			player4Health = 100;
		}

		TargetHealth+= health; 
		if (TargetHealth > 100)
		{
			TargetHealth = 100;
		}

	}

	/// <summary>
	/// Sets every AudioSource found at call time to volume 1 when the Sound preference is 1,
	/// otherwise to 0; sources created later keep their own volume. WaveController sends this
	/// message at start and after each wave.
	/// </summary>
	void UpdateSoundSettings()
	{
		if (PlayerPrefs.GetInt("Sound")==1)
		{
			audioListener = FindObjectsOfType<AudioSource>();
			for (int i=0;i<audioListener.Length;i++)
			{
				audioListener[i].volume = 1;
			}
		}
		else
		{
			audioListener = FindObjectsOfType<AudioSource>();
			for (int i=0;i<audioListener.Length;i++)
			{
				audioListener[i].volume = 0;
			}

		}
	}
}
