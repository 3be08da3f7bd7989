/*
 * Holds the current stage and level in static fields and loads them from player preferences, first
 * writing 1 for either key that is missing or zero.
 */
using UnityEngine;

public class Constants : MonoBehaviour {
    public static int StageNo = 1;
    public static int LevelNo = 1;

    // Use this for initialization
    public static void SetStageAndLevelNumber() {
        // GetInt returns 0 for a missing key, so 0 is treated as never saved.
        if (PlayerPrefs.GetInt("StageNo") == 0) {
            PlayerPrefs.SetInt("StageNo", 1);
            StageNo = PlayerPrefs.GetInt("StageNo");
        }
        else {
            StageNo = PlayerPrefs.GetInt("StageNo");
        }
        if (PlayerPrefs.GetInt("LevelNo") == 0) {
            PlayerPrefs.SetInt("LevelNo", 1);
            LevelNo = PlayerPrefs.GetInt("LevelNo");
        }
        else {
            LevelNo = PlayerPrefs.GetInt("LevelNo");
        }
    }
}
