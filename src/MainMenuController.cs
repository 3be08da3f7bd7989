/*
 * Runs the main menu. It sets up the sound preference and its toggle buttons, calls
 * Constants.SetStageAndLevelNumber, and on play starts an asynchronous scene load whose progress
 * Update shows on a slider. Escape quits the application.
 */
using UnityEngine;


public class MainMenuController : MonoBehaviour 
{
	public GameObject playButton;
	public GameObject moreGamesButton;
	public GameObject soundOnButton;
	public GameObject soundOffButton;
	public UISlider progressBar;

		public AudioSource[] audioListener;

	private AsyncOperation async = null;
	private bool loading;

	void Start ()
	{
		// On first run the SoundSattle flag is unset, so sound is switched on and the flag is
		// stored; later runs keep the saved choice.
		if (PlayerPrefs.GetInt("SoundSattle") != 1)
		{
			PlayerPrefs.SetInt("SoundSattle",1);
			PlayerPrefs.SetInt("Sound",1);
		}
		if(PlayerPrefs.GetInt("Sound")==1)
		{
			PlayerPrefs.SetInt("Sound",1);
			// The visible button shows the current state: the on button while sound is 1, the off
			// button otherwise.
			soundOnButton.SetActive(true);
			soundOffButton.SetActive(false);
		}
		else
		{
			PlayerPrefs.SetInt("Sound",0);
			soundOnButton.SetActive(false);
			soundOffButton.SetActive(true);
		}
		
		Constants.SetStageAndLevelNumber();
		loading = false;
		progressBar.gameObject.SetActive(false);
		UIEventListener.Get(playButton).onClick += MyClick; 
		UIEventListener.Get(moreGamesButton).onClick += MyClick;
		UIEventListener.Get(soundOnButton).onClick += MyClick; 
		UIEventListener.Get(soundOffButton).onClick += MyClick;
	}

	/// <summary>
	/// Buttons are told apart by name.
	/// </summary>
	void MyClick (GameObject TempGO)
	{
		if (TempGO.name == playButton.name)
		{
			loading = true;
			progressBar.gameObject.SetActive(true);
			
			// Loads scene 1 from scene 0, and scene 0 from any other scene.
			if (Application.loadedLevel == 0)
			{
				async = Application.LoadLevelAsync(1);
			}
			else
			{
				async = Application.LoadLevelAsync(0);
			}
		}
		else if (TempGO.name == moreGamesButton.name)
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
		else if (TempGO.name == soundOnButton.name)
		{
			// Clicking the visible on button turns sound off and swaps in the off button, then
			// applies the new volume to every AudioSource; the off button does the reverse.
			PlayerPrefs.SetInt("Sound",0);
			soundOnButton.SetActive(false);
			soundOffButton.SetActive(true);
			UpdateSoundSettings();
		}
		else if (TempGO.name == soundOffButton.name)
		{
			PlayerPrefs.SetInt("Sound",1);
			soundOffButton.SetActive(false);
			soundOnButton.SetActive(true);
			UpdateSoundSettings();
		}
	}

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

	void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}

		if (loading)
		{
		// AsyncOperation.progress stops at 0.9 until the scene activates, so dividing by 0.9 maps
		// loading to 0 to 1; for example, 0.45 shows as 0.5.
		progressBar.sliderValue = async.progress / 0.9f;
		}
	}
}
