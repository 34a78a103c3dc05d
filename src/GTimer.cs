/*
 * Counts down in Update while TimerEnabled, subtracting frame time from CurrentTime and drawing
 * the remaining share into up to two Image fills. When the count reaches zero it stops and raises
 * TimerFinished once. time holds the full duration and ResetTimer refills to it. StartTimer sets
 * the duration and runs the timer, while SetTimer only sets the duration and refills.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GTimer : MonoBehaviour
{

    public event Action TimerFinished;
    public Text timerLabel;

    public Image timerImage;

    public Image timerBar;
    


    [SerializeField]
    private float CurrentTime;

    public bool TimerEnabled = false;
    public float time = 1;


    // Use this for initialization
    void Start()
    {

        ResetTimer();

    }

    // Update is called once per frame
    void Update()
    {
       
        if (TimerEnabled)
        {
            CurrentTime -= Time.deltaTime;

            float minute = (CurrentTime / 60);
            float seconds = (CurrentTime % 60);
            float fraction = (CurrentTime * 100) % 100;

            if (minute < 1)
            {
                minute = 0;
            }

            if (timerImage)
            {
				        // The fill is the remaining share of the full duration. For example, with
				        // time 60 and CurrentTime 15, the fill is 0.25.
				        timerImage.fillAmount = CurrentTime/time;
            }

            if (timerBar)
            {
				        timerBar.fillAmount = CurrentTime/time;
            }

            // The timer is disabled and clamped to 0 before the event is raised, so the event
            // fires once. A handler that calls StartTimer turns the timer back on.
            if (CurrentTime <= 0)
            {
                TimerEnabled = false;


                CurrentTime = 0;
                if (TimerFinished != null)
                {
                    TimerFinished();
                }
				return;
            }
        }
    }

	public void StartTimer( float m_time)
    {
        time = m_time;
        // Start new timer
        ResetTimer();
        TimerEnabled = true;
    }

    public void SetTimer(float m_time)
    {
        time = m_time;
        ResetTimer();
    }


    public void StartTimer()
	    {
	        // Restarts with the last duration that was set.
	        StartTimer(time);
	    }

    public void ResetTimer()
	    {
	        CurrentTime = time;
	        if (timerImage)
	        {
	            timerImage.fillAmount = 1;
	        }

	        if (timerBar)
	        {
	            timerBar.fillAmount = 1;
	        }
	    }


    public float GetRemaingSeconds()
    {
      return CurrentTime;
    }

	    public void SkipTimer()
	    {
	        // Only the count is cleared. If the timer is enabled, the next Update reaches the zero
	        // check and raises TimerFinished.
	        CurrentTime = 0;  
   
	    }

    public void ResetTimerAfterWatchingVideo(float m_time)
    {
        // The remaining time is replaced by m_time only when more than 30 seconds remain, and
        // otherwise stays as it is. The fills are not refilled here.
        if(CurrentTime > 30)
        {
            CurrentTime = m_time;
        }
    }
	      

}
