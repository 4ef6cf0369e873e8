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
    static bool flag;
    bool flagCheck;
    int temp;
    GameObject obj;
    bool flag2;

    void Start()
    {
        flag = false;
        flagCheck = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
        {
            flag = true;
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            flag = false;
        }
        ScoreCount();
    }

    // Can be used as Onpress function on UI button
    public void OnKeyPressed()
    {
        flag = true;
    }

    // Can be used as Onrelease function on Ui button
    public void OnKeyRelease()
    {
        flag = false;
    }

    //onrace press and release
    public void OnRacePressed()
    {
        flag2 = true;
    }

    public void OnRaceReleased()
    {
        flag2 = false;
    }

    // show score object at the centre of the screen
    public void ScoreCount()
    {
        // Both steering and race must be held; one point is added per frame.
        if(flag && flag2) // arrow press two things
        {
            midtextObj.SetActive(true); // if earlier fly away score then active start from zero
            MoveScore.SetActive(false); //disable move score
            // Midtext must hold an integer; int.Parse accepts the leading plus, so "+12" reads
            // back as 12.
            Midtext.text = "+" + (int.Parse(Midtext.text) + 1).ToString(); //mid score
            flagCheck = true; // check flags inside update
        }
        else
        {
            updateMainTimeCheck();
        }
    }

    // function score moving up
    void updateMainTimeCheck()
    {
        // flagCheck makes this run once per build-up, and only after steering is released.
        if (flag==false && flagCheck==true)
        {
            midtextObj.SetActive(false); // disable mid score objecy
            MoveScore.SetActive(true); // enable moving score object 
            obj = Instantiate(MoveScore, MoveScore.transform.position, Quaternion.identity); //clone score object
            obj.SetActive(true); // active cloned move score object
            // false keeps the clone's local layout relative to the canvas.
            obj.transform.SetParent(canvas.transform, false); // set parent to canvas
            obj.transform.GetChild(0).GetComponent<Text>().text = Midtext.text; // get specific score and display 
            flagCheck=false; // set flag check to false so that we can enter check again 
            StartCoroutine(updateScore()); // update score coroutine call
        }
    }

    // updating score in its textbox
    IEnumerator updateScore() // timer for updating implementation
    {
        // After one second the pending bonus is added to both totals and reset; with Midtext "+12"
        // and ScoreText "30" the total shows "42".
        yield return new WaitForSeconds(1);
        temp = int.Parse(Midtext.text);// string to int
        ScoreText.text = (int.Parse(ScoreText.text) + temp).ToString(); // string to int res
        Singleton<Z.GameManager>.Instance.Score+=temp;
        Midtext.text = "0";  
        
    }
    
}
