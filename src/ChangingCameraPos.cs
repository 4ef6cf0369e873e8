/*
 * Activates only the vehicle whose index is saved under PlayerPrefs "VehicleNo" (default 1) and
 * points the SmoothFollow camera at the target transform with that same index. When the static
 * jumpflag becomes true, the next Update launches the vehicle once, shows the wasted screen and,
 * three seconds later, freezes the vehicle and shows the fail dialog.
 */
using UnityEngine;
using System.Collections;

public class ChangingCameraPos : MonoBehaviour
{


    //Camera Target Variabless
    public GameObject[] Vehicles;
    /// <summary>
    /// Matched to Vehicles by index, so both arrays must be the same length and in the same order.
    /// </summary>
    public Transform[] targetTransforms;

    //Main control variables
    public GameObject _freelookcam;
    public GameObject Vehicle;
    public static bool jumpflag;
    public float CamPosValue, VehBackPosVal, VehRotVal;
    bool onjump = false;

    private void Awake()
    {
        // This index must be within both arrays, so the default of 1 needs at least two entries.
        int VehNo = PlayerPrefs.GetInt("VehicleNo", 1);
        //Code To DIsable All the Vehicles
        for (int i = 0; i < Vehicles.Length; i++)
        {
            Vehicles[i].SetActive(false);
        }

        //Code To Enable The Desired Vehicle
        Vehicles[VehNo].SetActive(true);
        Vehicle = Vehicles[VehNo];

        //Code To Enable The Desired Target Transform
        _freelookcam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = targetTransforms[VehNo];
        ResumeGame();
    }

    // Use this for initialization
    void Start()
    {
        jumpflag = false;
        onjump = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (jumpflag == true)
        {
            OnExplosion();
        }
    }

    void OnExplosion()
    {
        // gameisover stops a repeated jumpflag from launching the vehicle again or starting a
        // second GameOver.
        if (gameisover)
            return;
        
        
        
        StartCoroutine("NormalizeTime");

        // The force scales with mass, so every vehicle gets the same push: mass 1000 gives 5000
        // along its up axis.
        Vehicle.GetComponent<Rigidbody>().AddForce(Vehicle.transform.up * Vehicle.GetComponent<Rigidbody>().mass * 5);
        Vehicle.transform.Rotate(Vector3.left * -50);
        Vehicle.transform.Rotate(Vector3.up * -20);
        

        jumpflag = false;
        mainCanvas.SetActive(false);
        wasted.SetActive(true);
        gameisover = true;
        StartCoroutine(GameOver());
    }

    IEnumerator NormalizeTime()
    {
        yield return new WaitForSeconds(0.5f);

        Time.timeScale = 1f;

    }

    public void PauseGame()
    {
        Vehicle.GetComponent<Rigidbody>().isKinematic = true;
    }

    public void ResumeGame()
    {
        Vehicle.GetComponent<Rigidbody>().isKinematic = false;
    }

    public GameObject leveFailDlg;
    public GameObject mainCanvas;
    public GameObject wasted;
    public bool gameisover;
    IEnumerator GameOver()
    {
        

        yield return new WaitForSeconds(3.0f);

        // Making the rigidbody kinematic stops physics from moving the vehicle while the fail
        // dialog is shown.
        PauseGame();
        leveFailDlg.SetActive(true);

        mainCanvas.SetActive(true);
        wasted.SetActive(false);

    }
    
    
}
