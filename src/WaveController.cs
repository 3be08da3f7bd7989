/*
 * Spawns up to five enemy waves by activating preset objects, and compares kills with spawns using
 * public static counters. When every spawned soldier is dead it either activates the next wave or,
 * once the level's wave count is reached, slows time to half speed and requests ads. It then
 * advances Constants.LevelNo and StageNo, saves them to PlayerPrefs, and shows the level-up or
 * mission-completed panel. Start must run first, because it resets the statics.
 */
using UnityEngine;

public class WaveController : MonoBehaviour 
{
	public GameObject[] wave1;
	public GameObject[] wave2;
	public GameObject[] wave3;
	public GameObject[] wave4;
	public GameObject[] wave5;
	public GameObject[] Players;
	public GameObject[] PlayerLooksAt;
	public GameObject[] playerTargets;
	public GameObject[] playerTargetsSprites;

	/// <summary>
	/// These are static, so they outlive a scene load; Start resets all three.
	/// </summary>
	public static int presentWave;
	/// <summary>
	/// The kill count is stored plus one, so the real number of kills is TotalSoildersKilled - 1.
	/// </summary>
	public static int TotalSoildersKilled=1;
	public static int TotalSoildersCreated;

	public UILabel totalSoildersLabel;
	public UILabel killedSoilderLabel;
	public UILabel waveMsgLabel;
	public UILabel generatedWaveMsg;
	
	public float timeLastRecordForWaveGenerate = 0;
	public GameObject levelUpPanel;
	public GameObject closeGateObject;
	public GameObject missionCompletedPanel;

	public GameObject number1;
	public GameObject number2;
	public GameObject number3;
	public GameObject OurAds;

	public GameObject waveClearMsg;
	public GameObject waveGenerateMsg;
	public float waveGenerateMsgTime = 3f;




	void Start () 
	{

		// Shows only the target and sprite for the current stage; for example, StageNo 2 enables
		// index 1. Both arrays need at least three entries.
		for (int i=0;i<3;i++)
		{
			if (i == (Constants.StageNo-1))
			{
				playerTargets[i].SetActive(true);
				playerTargetsSprites[i].SetActive(true);
			}
			else
			{
				playerTargets[i].SetActive(false);
				playerTargetsSprites[i].SetActive(false);
			}
		}


		for (int i=0; i< wave1.Length;i++)
		{
			wave1[i].SetActive(true);
		}

		presentWave = 1;
		TotalSoildersCreated = 0;
		TotalSoildersKilled= 1;
		// realtimeSinceStartup ignores time scale, so the wave message hides after
		// waveGenerateMsgTime real seconds.
		timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
		waveMsgLabel.text = string.Empty;
		generatedWaveMsg.text = string.Empty;
		waveClearMsg .SetActive(false);
		waveGenerateMsg .SetActive(true);
		TotalSoildersCreated = wave1.Length;
		Players[0].transform.LookAt(PlayerLooksAt[0].transform.position);
		Players[1].transform.LookAt(PlayerLooksAt[1].transform.position);
		Players[2].transform.LookAt(PlayerLooksAt[2].transform.position);
		Players[3].transform.LookAt(PlayerLooksAt[3].transform.position);

		GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("UpdateSoundSettings",SendMessageOptions.DontRequireReceiver);
	}
	
	void Update()
	{
		if (Time.timeScale == 1)
		{
			if ( (Time.realtimeSinceStartup - timeLastRecordForWaveGenerate) < waveGenerateMsgTime  )  
			{
			}
			else
			{
				waveClearMsg .SetActive(false);
				waveGenerateMsg .SetActive(false);
			}
			
			
			
			
			// For example, with five soldiers in wave1 the counter starts at 1 and reaches 6 after
			// five kills; 6 - 1 >= 5, so the next wave is created.
			if ( (TotalSoildersKilled - 1) >= TotalSoildersCreated)
			{
				CreateNextWave();
			}
			
			killedSoilderLabel.text = string.Empty + (TotalSoildersKilled -1 );
			totalSoildersLabel.text =  "/" + TotalSoildersCreated;
		}
	}

	void CreateNextWave()
	{
		if(Time.timeScale == 1)
		{
		// Level N plays waves 1 to N+1, capped at five. With LevelNo 1, clearing wave 1 spawns
		// wave 2 and sets presentWave to 2; clearing that makes 1 >= 2 fail, so the level ends.
		// LevelNo 4 and 5 both stop after wave 5, since presentWave jumps to 6.
		if (Constants.LevelNo >= presentWave)
		{

			Players[0].transform.LookAt(PlayerLooksAt[0].transform.position);
			Players[1].transform.LookAt(PlayerLooksAt[1].transform.position);
			Players[2].transform.LookAt(PlayerLooksAt[2].transform.position);
			Players[3].transform.LookAt(PlayerLooksAt[3].transform.position);
			if (presentWave == 1)
			{
				for (int i = 0; i<wave2.Length;i++)
				{
					wave2[i].SetActive(true);
				}
				timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
				waveGenerateMsg .SetActive(true);
				TotalSoildersCreated+=wave2.Length;
				presentWave=2;
			}
			else if (presentWave == 2)
			{
				for (int i = 0; i<wave3.Length;i++)
				{
					wave3[i].SetActive(true);
				}
				timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
				waveGenerateMsg .SetActive(true);
				TotalSoildersCreated+=wave3.Length;
				presentWave=3;
			}
			else if (presentWave == 3)
			{
				for (int i = 0; i<wave4.Length;i++)
				{
					wave4[i].SetActive(true);
				}
				timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
				waveGenerateMsg .SetActive(true);
				TotalSoildersCreated+=wave4.Length;
				presentWave=4;
			}
			else if (presentWave == 4)
			{
				for (int i = 0; i<wave5.Length;i++)
				{
					wave5[i].SetActive(true);

				}
				timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
				waveGenerateMsg .SetActive(true);
				TotalSoildersCreated+=wave5.Length;
				presentWave=6;
				
			}
			else if (presentWave == 6)
				waveGenerateMsg .SetActive(false);
			
			
			GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("UpdateSoundSettings",SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			// Half speed stops the full-speed checks in Update, so this level-end branch runs once
			// rather than every frame.
			Time.timeScale = 0.5f;
			OurAds.SendMessage("ShowAdmobBanner",SendMessageOptions.DontRequireReceiver);
			OurAds.SendMessage("ShowHeyZap",SendMessageOptions.DontRequireReceiver);

			// Each stage has five levels: LevelNo 5 + 1 = 6 wraps to 1 and advances the stage.
			// Reaching stage 4 resets the stored stage to 1 and shows mission completed with
			// number3.
			Constants.LevelNo++;
			if (Constants.LevelNo == 6)
			{
				Constants.LevelNo=1;
				PlayerPrefs.SetInt("LevelNo",Constants.LevelNo);
				Constants.StageNo++;
				if (Constants.StageNo == 4)
				{
					PlayerPrefs.SetInt("StageNo",1);
					Constants.StageNo = PlayerPrefs.GetInt("StageNo");
					number3.SetActive(true);
					missionCompletedPanel.SetActive(true);
				}
				else
				{

					PlayerPrefs.SetInt("StageNo",Constants.StageNo);
					if (Constants.StageNo == 2)
					{
						number1.SetActive(true);
					}
					else if (Constants.StageNo == 3)
					{
						number2.SetActive(true);
					}
					missionCompletedPanel.SetActive(true);
				}
			}
			else
			{
				PlayerPrefs.SetInt("LevelNo",Constants.LevelNo);
				levelUpPanel.SetActive(true);
			}
		}
	}
	}
}
