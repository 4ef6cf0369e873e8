/*
 * When this object's trigger meets a collider tagged "coin", it hides that coin, adds 25 to the
 * shared GameManager coin total, updates the total and a "+25" label, and shows the pickup image
 * again. A coroutine then restores the coin four seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Z;

public class CoinPicking : MonoBehaviour {

    public GameObject CoinPickImage;

    private Image CoinImage;

    private BoxCollider boxCol;

    private MeshRenderer MeshRend;

    public Text coinCount;
    public Text CointTextMain;

    private int count;

    void Start () {
        CoinImage = CoinPickImage.GetComponent<Image>();
        CointTextMain.text = Singleton<GameManager>.Instance.Coins.ToString();
    }
    
    // Update is called once per frame
    void Update () {
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "coin")
        {
            MeshRend = col.GetComponent<MeshRenderer>();
            boxCol = col.GetComponent<BoxCollider>();

            boxCol.enabled = MeshRend.enabled = false;

            // The components are passed in because the boxCol and MeshRend fields are overwritten
            // by the next pickup.
            StartCoroutine(EnablingCoinObject(boxCol, MeshRend));

            CoinPickImage.SetActive(false);
            // Turning it off first makes it re-enable even if it was still active.
            CoinPickImage.SetActive(true);

            Singleton<GameManager>.Instance.Coins += 25;
            CointTextMain.text = Singleton<GameManager>.Instance.Coins.ToString();
            coinCount.text = "+25";
            CoinImage.enabled = true;
        }
    }

    IEnumerator EnablingCoinObject(BoxCollider coinCol, MeshRenderer coinRend)
    {
        yield return new WaitForSeconds(4);
        coinCol.enabled = coinRend.enabled = true;
    }
}
