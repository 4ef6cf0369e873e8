using UnityEngine;
using UnityEngine.UI; 

public class TmePicking : MonoBehaviour
{
    public GameObject TimePickImage;  // timePick object shown in front of screen on touch
    public GameObject Timer; 
    public Text _timeText; // textbox score which is on timepick object
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}


    // methods calls once when collider enter with player 
    // disable and reactive image as we desire
    void OnTriggerEnter(Collider col)
    {
        
        if (col.gameObject.tag == "Timer") // time pick up object
        {
            
            print("ontrigger");
            // Off then on makes the image re-enable even when it is still showing from an earlier
            // pickup.
            TimePickImage.SetActive(false); // disable score objecty so when time stop and player start from center it starts from start not middle 
            TimePickImage.SetActive(true); //active time pick canvas
            // Timer must carry a TimeCounter; seconds past 59 are folded into Minutes by its
            // Update.
            Timer.GetComponent<TimeCounter>().Seconds+=10; // increment time in update
            
            _timeText.text = "+10"; // set total time here once
            Destroy(col.gameObject); // destroy time stone object when touch with player
           
        }

    }
}
