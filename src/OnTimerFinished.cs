/*
 * While enabled, starts the GTimer and, when time runs out, hides the save-me dialog, marks the
 * game Failed and passes false to CustomerController.SaveMeAlertCallback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnTimerFinished : MonoBehaviour {
	public GTimer _gTimer;
	public GameObject _saveMeDialog; 
	void Start () {
		
	}

	void OnEnable()

	{
		_gTimer.StartTimer ();
		_gTimer.TimerFinished += TimerEnded; 
	}

	void OnDisable()
	{
		_gTimer.TimerFinished -= TimerEnded;
	}

	void Update () {

		if (_gTimer.GetRemaingSeconds () <= 0) 
		{ 
            TimerEnded();
		}
	}

	void TimerEnded()
	{
		_saveMeDialog.SetActive (false);
		GameManager.GameStateEnum = GameManager.GameState.Failed;
		CustomerController.Instance.SaveMeAlertCallback (false);
	}
}
