/*
 * Static flag that GameLevelSelection reads and clears, to show the rate-us dialog once.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {


    public static bool shouldShowrateUsDialog = false;
	
	void Start () {
	
	}
	

}
