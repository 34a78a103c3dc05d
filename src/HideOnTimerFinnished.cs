/*
 * When enabled, it starts _gTimer and then either waits for it to finish or ends at once,
 * depending on how much stocking time is left. Ending hides the skip dialog and, during the
 * restock tutorial, records the step and shows the tutorial customer.
 */
using UnityEngine;

public class HideOnTimerFinnished : MonoBehaviour {

    public GTimer _stockingTimer;
    public GTimer _gTimer;

    public GameObject skipTimerDialog;

    public GameObject _RestockTutorialBg;

    void OnEnable()
    {
        _gTimer.StartTimer();

         // _gTimer is started first, so it reports its full duration here. For example, with a
         // stocking timer at 40 and _gTimer at 30, 40 > 35, so it waits. With the stocking timer
         // at 33, it ends now.
         if(_stockingTimer.GetRemaingSeconds() > (_gTimer.GetRemaingSeconds() + 5))
        {
            _gTimer.TimerFinished += TimerEnded;
        }
        else
        {
            TimerEnded();
        }
        
    }
	
	void Start () {
	
	}
	
    	void Update () {
	
	}

    void OnDisable()
    {
        // Removing a handler that was never added has no effect in C#, so this is also fine when
        // TimerEnded ran at once.
        _gTimer.TimerFinished -= TimerEnded;
    }

    void TimerEnded()
    {
        skipTimerDialog.SetActive(false);

        // GetInt returns 0 for a missing key. The tutorial step runs only when the tutorial status
        // is 1 and the restock status is 0, and setting the status to 1 keeps it from running
        // again.
        if ((PlayerPrefs.GetInt("RestockItemTutorialStatus") == 1) && (PlayerPrefs.GetInt("RestockItemStatus") == 0))
        {   
            PlayerPrefs.SetInt("RestockItemStatus", 1);
            _RestockTutorialBg.SetActive(false);
            CustomerController.Instance.ShowCustomerForRestockTutorial();
        }
    }
}
