/*
 * Hides this object's sphere collider and mesh renderer once isFlashed becomes true, then
 * re-enables both eight seconds later and deactivates the first child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResponingScript : MonoBehaviour
{
    SphereCollider SpCol;
    MeshRenderer MeshRend;
    public bool isFlashed;

	void Start ()
    {
        isFlashed = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (isFlashed)
        {
            // Clearing the flag first makes one flash trigger a single hide and coroutine.
            isFlashed = false;
            print(gameObject.name);
            SpCol = GetComponent<SphereCollider>();
            MeshRend = GetComponent<MeshRenderer>();
            SpCol.enabled = MeshRend.enabled = false;
            print("in  ResponingScript");
            // The string must match the coroutine's method name.
            StartCoroutine("EnablingObject");
        }
    }

    IEnumerator EnablingObject()
    {
        yield return new WaitForSeconds(8);
        SpCol.enabled = MeshRend.enabled = true;
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
