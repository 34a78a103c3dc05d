using UnityEngine;
using UnityEngine.UI;

public class UpdateLogInText : MonoBehaviour {

	public Text textBox;

	public string output = "";
	
	public string stack = "";

	bool logging = true;


	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}


	#region ForUnityLogger
	void OnEnable () {
		// While enabled, every Unity log message is appended to textBox.
		Application.logMessageReceived += HandleLog;
	}

	void OnDisable () {
		Application.logMessageReceived -= HandleLog;
	}

	void HandleLog (string logString, string stackTrace, LogType type)
	{

		if (!logging) {
			return;
		}
		output = logString;
		stack = stackTrace;
			

		textBox.text =  textBox.text + output + "\n";
		// SendMessage calls clearFromTop on every component of this object that has it.
		SendMessage ("clearFromTop");
	}

	void clearFromTop(){
		// Keeps only the last 5000 characters: at 5200, the first 200 are dropped.
		if (textBox.text.Length > 5000) {
			int numberToDelete = textBox.text.Length - 5000;
			textBox.text = textBox.text.Remove(0, numberToDelete);
		}
	}

	public void clearAllLog(){
		textBox.text = "";
	}

	public void PauseLog(Text txt){

		// This flips the flag rather than setting it; ResumeLog turns logging on. The label shows
		// the next action, "Pause" while logging.
		logging = !logging;

		if (logging) {
			txt.text = "Pause";
		}else{
			txt.text = "Resume";
		}	
	}

	public void ResumeLog(){

		logging = true;
	}
	 
	public void HideLogger(){
	}

	public void ShowLogger(){
	}

	#endregion

	public void LogSomehtig(string log)
	{
		Debug.Log (log);
	}
}
