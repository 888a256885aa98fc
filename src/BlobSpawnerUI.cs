/*
 * Paints a trail of blobs behind the mouse: each frame compares the pointer with last frame's
 * position and, when it moved far enough, spawns a PaintBlob whose BlobsLifeUI gets the movement
 * vector, the container and the selected color. A random 0.1–0.6 s cooldown paces spawning, and
 * the container is emptied when this component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlobSpawnerUI : MonoBehaviour
{

    public GameObject PaintBlob;
    public Transform blobContainer;
    public Transform spawningPoint;

    public ColorInLogic colorInLogic;

    public bool clearToGo = true;
   public List<Vector3> Limits = new List<Vector3>();
   public List<int> leanTweenID = new List<int>();


    float OldPointX;
    float OldPointY;

    Vector3 screenPoint;

     public void OnEnable()
     {
         // If the object was disabled mid-cooldown, the stopped coroutine left clearToGo false;
         // this restores it a second after enabling.
         Invoke("SetClearToGo", 1f);
     }


     private void SetClearToGo()
     {
         clearToGo = true;
     }

    public void OnDisable()
    {

        for (int i = 0; i < blobContainer.childCount; i++)
        {
            Destroy(blobContainer.GetChild(i).gameObject);
        }
    }

    public void SpawnBlob(Vector2 direction)
    {

        // Moves over 300 pixels on either axis are skipped as jumps rather than strokes.
        if (clearToGo && Mathf.Abs(direction.x) < 300 && Mathf.Abs(direction.y) < 300)
        {
            StartCoroutine(DelayNextSpawn());

            GameObject blob = Instantiate(PaintBlob, transform); // this local var is the instance copy from prefabrication REFERENCE. the same taht came from dragify in inspector
                                                                 // this is the blob instance that will be made for every blob

            blob.transform.position = spawningPoint.position + new Vector3(-0.4f, 0.3f, 0);
            // static position in scene spawning point + arbitrary vector to compensate screen mechanics

            StartCoroutine(blob.GetComponent<PaintBlob>().BlobsLifeUI(direction, blobContainer, colorInLogic.RequestingSelectedColor()));
        }
    }


    public IEnumerator DelayNextSpawn()
    {
        clearToGo = false;
        yield return new WaitForSeconds(Random.Range(.1f, .6f));
        clearToGo = true;
    }

    private void Update()
    {
        screenPoint = Input.mousePosition;
        screenPoint.z = 10f;
        AnimateBrush();
    }


    public void AnimateBrush()
    {
        // Example: from (100, 100) to (110, 110) the distance is about 14.1, over 13, so direction
        // (10, 10) is passed on; the old point is updated either way.
        if(Vector2.Distance(screenPoint, new Vector2(OldPointX, OldPointY)) > 13f)
        {
            Vector2 direction = screenPoint - new Vector3(OldPointX, OldPointY);
            SpawnBlob(direction);
        }

        OldPointX = screenPoint.x;
        OldPointY = screenPoint.y;
    }

    public void SetStartingColor()
    {
        GetComponent<Image>().color = colorInLogic.RequestingSelectedColor();
    }
}
