using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


// Holds the main logic for the timer
public class TimeCounter : MonoBehaviour
{
    public Text TimerText;
    public float Minutes;
    public float Seconds;
    public GameObject FailedDialog;

    private bool flag = true;

    void Start ()
    {
        
        // CountDown calls Start again, so each tick schedules the next one second later until time
        // runs out.
        StartCoroutine(Wait());
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(Seconds < 10)
        {
            TimerText.text = Minutes + ":0" + Seconds;
        }
        if(Seconds > 9)
        {
            TimerText.text = Minutes + ":" + Seconds;
        }
        // Pickups can push Seconds past 59; 0:55 plus ten gives 0:65, folded into 1:05.
        if(Seconds > 59)
        {
            AddMinute();
        }
	}


  //part of the timer logic, scale down seconds and values
    public void CountDown()
    {
        if(Seconds <= 0)
        {
            MinusMinute();
            // Borrow a minute: 2:00 becomes 1:60, then one second is taken, giving 1:59.
            Seconds = 60;
        }
        if(Minutes >= 0)
        {
            MinusSeconds();
        }
        if(Minutes <= 0 && Seconds <= 0)
        {
            FailedDialog.SetActive(true);
            StopTimer();
        }
        else
        {
            Start();
        }
    }
    public void MinusMinute()
    {
        Minutes--;
    }
    public void AddMinute()
    {
        Minutes++;
        Seconds = Seconds - 60;
    }
    public void MinusSeconds()
    {
        Seconds--;
    }


// as the name suggest this function start the timer after 1 second with a
// counting down function

    public IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        
        CountDown();

    }

    public void StopTimer()
    {
        Seconds = 0;
        Minutes = 0;
    }
    
}
