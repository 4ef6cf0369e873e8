/*
 * Lets a coin respawn by flag: once another script sets CoinPicked, the next Update hides this
 * object's renderer and collider, and a coroutine shows them again after four seconds.
 */
using UnityEngine;
using System.Collections;


public class CoinRespon : MonoBehaviour {

    private BoxCollider boxCol;

    private MeshRenderer MeshRend;

    public bool CoinPicked;

    void Start () {
        CoinPicked = false;
	}
	
	// Update is called once per frame
	void Update () {

        if (CoinPicked)
        {
            print("In Coin Respon");

            // Cleared at once so the hide and the coroutine start only once per pick.
            CoinPicked = false;

            print(gameObject.name);

            MeshRend = GetComponent<MeshRenderer>();
            boxCol = GetComponent<BoxCollider>();

            boxCol.enabled = MeshRend.enabled = false;

            StartCoroutine("EnablingCoinObject");
        }

	}

    IEnumerator EnablingCoinObject()
    {
        yield return new WaitForSeconds(4);
        boxCol.enabled = MeshRend.enabled = true;
    }
}
