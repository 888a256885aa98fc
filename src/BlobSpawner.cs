using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlobSpawner : MonoBehaviour
{

    public GameObject PaintBlob;
    public Transform whiteBackground;
    public Transform spawningPoint;

    public ColorInLogic colorInManager;

    public bool clearToGo = true;

    /// <summary>
    /// The delay coroutine starts before the blob is made, so calls that arrive during the random
    /// 0.1 to 0.6 second pause are ignored.
    /// </summary>
    public void SpawnBlob()
    {
        if (clearToGo)
        {
            StartCoroutine(DelayNextSpawn());

            GameObject blob = Instantiate(PaintBlob, transform); // this local var is the instance copy from prefabrication REFERENCE. the same taht came from dragify in inspector
                                                                 // this is the blob instance that will be made for every blob

            blob.transform.position = spawningPoint.position + new Vector3(-0.4f, 0.3f, 0);
            // static position in scene spawning point + arbitrary vector to compensate screen mechanics

            StartCoroutine(blob.GetComponent<PaintBlob>().BlobsLife(spawningPoint.position +
                new Vector3(Random.Range(-1.1f, 1.1f), Random.Range(-1.1f, 1.1f), 0), whiteBackground, colorInManager.RequestingSelectedColor()));
        }
    }


    public IEnumerator DelayNextSpawn()
    {
        clearToGo = false;
        yield return new WaitForSeconds(Random.Range(.1f, .6f));
        clearToGo = true;
    }

}
