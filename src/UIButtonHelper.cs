using UnityEngine;

public class UIButtonHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {	
	}

	//	To Load A Level
	public void Load_Level(int load_level){	
		// Loads by build index and blocks until the scene is loaded.
		Application.LoadLevel (load_level);
	} 

	//	Loading MORE APPS
	public void More_Apps(string More_Apps){	
		Application.OpenURL (More_Apps);
	}

	//	To Rate Us 
	public void Rate_Us(GameObject Rate_us_dialogue , GameObject GameOver_Dilogue){
		PlayerPrefs.SetString ("rateUs", "rated");
		// Save writes the flag at once instead of waiting for a normal quit.
		PlayerPrefs.Save ();
		Application.OpenURL ("URL HERE");
		// Either dialog may be unassigned. Each is toggled only if set.
		if (GameOver_Dilogue) {
			GameOver_Dilogue.SetActive (true);
		}
		if (Rate_us_dialogue) {
			Rate_us_dialogue.SetActive (false);
		}
	}

	// To Exit Yes
	public void Exit_Yes(){	
		Application.Quit ();
	}

	// To Exit No
	public void Exit_No(GameObject Exit_Dilougue){	
		Exit_Dilougue.SetActive (false);
	}

	// To Load Next Level

	public void LoadNext_Level(int load_level){
	}


	// To Restart Current Level
	public void Restart_Level(){
		// Reloads the current scene by its build index.
		Application.LoadLevel(Application.loadedLevel);
	}

	//SetActive true

	public void SetActive_True(GameObject obj){
		obj.SetActive (true);
	}

	//Set active false
	public void SetActive_False(GameObject obj){
		obj.SetActive (false);
	}
}
