/*
 * Writes 0 under the PlayDailyBonus preference when the application quits.
 */
using UnityEngine;

public class ApplicationQuitHandler: MonoBehaviour {

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("PlayDailyBonus",0);
    }
	
}
