using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScorCount : MonoBehaviour
{
    public GameObject canvas;
    public GameObject MoveScore;
    public GameObject midtextObj;
    public Text Midtext;
    public Text ScoreText;
    /// <summary>
    /// Static, so every ScorCount shares the steering state.
    /// </summary>
    static bool steering;
    bool bonusPending;
    int bonus;
    GameObject obj;
    bool racing;

    void Start()
    {
        steering = false;
        bonusPending = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
        {
            steering = true;
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            steering = false;
        }
        ScoreCount();
    }

    // Can be used as Onpress function on UI button
    public void OnKeyPressed()
    {
        steering = true;
    }

    // Can be used as Onrelease function on Ui button
    public void OnKeyRelease()
    {
        steering = false;
    }

    //onrace press and release
    public void OnRacePressed()
    {
        racing = true;
    }

    public void OnRaceReleased()
    {
        racing = false;
    }

    // show score object at the centre of the screen
    public void ScoreCount()
    {
        // Both steering and race must be held; one point is added per frame.
        if(steering && racing) // arrow press two things
        {
            midtextObj.SetActive(true); // if earlier fly away score then active start from zero
            MoveScore.SetActive(false); //disable move score
            // Midtext must hold an integer; int.Parse accepts the leading plus, so "+12" reads
            // back as 12.
            Midtext.text = "+" + (int.Parse(Midtext.text) + 1).ToString(); //mid score
            bonusPending = true; // bank it once steering stops
        }
        else
        {
            flyScoreUp();
        }
    }

    // function score moving up
    void flyScoreUp()
    {
        // bonusPending makes this run once per build-up, and only after steering is released.
        if (steering==false && bonusPending==true)
        {
            midtextObj.SetActive(false); // disable mid score objecy
            MoveScore.SetActive(true); // enable moving score object 
            obj = Instantiate(MoveScore, MoveScore.transform.position, Quaternion.identity); //clone score object
            obj.SetActive(true); // active cloned move score object
            // false keeps the clone's local layout relative to the canvas.
            obj.transform.SetParent(canvas.transform, false); // set parent to canvas
            obj.transform.GetChild(0).GetComponent<Text>().text = Midtext.text; // get specific score and display 
            bonusPending=false; // so the next build-up can fly up again
            StartCoroutine(updateScore()); // update score coroutine call
        }
    }

    // updating score in its textbox
    IEnumerator updateScore() // timer for updating implementation
    {
        // After one second the pending bonus is added to both totals and reset; with Midtext "+12"
        // and ScoreText "30" the total shows "42".
        yield return new WaitForSeconds(1);
        bonus = int.Parse(Midtext.text);// string to int
        ScoreText.text = (int.Parse(ScoreText.text) + bonus).ToString(); // string to int res
        Singleton<Z.GameManager>.Instance.Score+=bonus;
        Midtext.text = "0";  
        
    }
    
}
