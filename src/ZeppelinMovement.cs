using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This is a script to add movement to ships, zeppelins, hot air balloons etc.
/// </summary>
public class ZeppelinMovement : MonoBehaviour {
    /// <summary>
    /// Reference to the coroutine that enables zeppelin to move.
    /// </summary>
    private IEnumerator zeppelinMovementCoroutine;
    
    /// <summary>
    /// Point A.
    /// </summary>
    public float A;
    
    /// <summary>
    /// Point B.
    /// </summary>
    public float B;
    
    /// <summary>
    /// Image shown when zeppelin is going to B point.
    /// </summary>
    public Sprite ToBImage;
    
    /// <summary>
    /// Image shown when zeppelin is going to A point.
    /// </summary>
    public Sprite ToAImage;
    
    /// <summary>
    /// Spriterenderer reference to change the image in time.
    /// </summary>
    private SpriteRenderer SR;
    
    /// <summary>
    /// Reference to glow, which simply shows yellow contour.
    /// </summary>
    public SpriteRenderer glow;
    
    /// <summary>
    /// Identification number of lean tween functions.
    /// </summary>
    private int ID;
    
    /// <summary>
    /// Speed that this zeppelin will move at.
    /// </summary>
    public float speed;
    
    /// <summary>
    /// Used to avoid hiccups.
    /// </summary>
    public float remainingDistance;
    
    /// <summary>
    /// Calculated time to get there.
    /// </summary>
    private float timeToGetThere;
    
    /// <summary>
    /// This variable checks the last direction zeppelin was travelling to.
    /// If this is false, then zeppelin was, and still is, travelling to B.
    /// If this is true, then zeppelin previously was/still is, travelling to A.
    /// </summary>
    private bool lastDirectionWasB;

    /// <summary>
    /// The renderer is cached before OnEnable starts the coroutine, which relies on it.
    /// </summary>
    public void Awake()
    {
        SR = GetComponent<SpriteRenderer>();
    }

    public void OnEnable()
    {
        // A fresh iterator is made each time, since a stopped one cannot be resumed from its
        // start.
        zeppelinMovementCoroutine = ZeppelinNormalMovement_coroutine();
        StartCoroutine(zeppelinMovementCoroutine);
    }

    public void OnDisable()
    {
        // Stopping the coroutine alone would let the running tween continue, so the tween is
        // cancelled by its id too.
        StopCoroutine(zeppelinMovementCoroutine);
        LeanTween.cancel(ID);
    }

    /// <summary>
    /// This is a long movement coroutine. First, the last direction of the zeppelin
    /// is checked. If it was going to A, the movement to A is finished and the time is waited for
    /// the zeppelin to be at A. And then, there is an infinite loop that moves the zeppelin between
    /// first B point and secondly A point in order.
    /// </summary>
    public IEnumerator ZeppelinNormalMovement_coroutine() {
        // After a pause while heading to A, the run to A is finished first so the loop does not
        // jump straight to B.
        if (lastDirectionWasB) // If first time to call coroutine, skip this.
        {
            remainingDistance = A - gameObject.transform.position.x; // Calculate first remainingg distance.
            // Time comes from the remaining distance, so a restart mid-way keeps the same speed;
            // for example 6 units left at speed 2 gives 3 seconds. Speed 0 gives infinity.
            timeToGetThere = Mathf.Abs(remainingDistance / speed); // Then calculate the time to get there.
            ID = LeanTween.moveX(gameObject, A, timeToGetThere).id; // Get a lean tween id and start the tween with it.
            // Mid-way restarts do not change the sprite here, so it stays as the A-bound image it
            // already showed.
            lastDirectionWasB = true; // Mark that the zeppelin is travelling to A.
            
            yield return new WaitForSeconds(timeToGetThere); // Idieally zeppelin would be at A point when this ends.
        }

        while (true)
        {
            SR.sprite = ToBImage; // Change the zeppelin image.
            remainingDistance = B - gameObject.transform.position.x; // Calculate first remainingg distance.
            timeToGetThere = Mathf.Abs(remainingDistance / speed); // Then calculate the time to get there.
            ID = LeanTween.moveX(gameObject, B, timeToGetThere).id; // Get a lean tween id and start the tween with it.
            // False now means heading to B, so a pause on this leg restarts with the B run.
            lastDirectionWasB = false; // Mark that the zeppelin is travelling to B.
            
            // The extra 0.1 seconds lets the tween finish before the next leg reads the position.
            yield return new WaitForSeconds(timeToGetThere + 0.1f); // Idieally zeppelin would be at B point when this ends.

            SR.sprite = ToAImage; // Change the zeppelin image.
            remainingDistance = A - gameObject.transform.position.x; // Calculate first remainingg distance.
            timeToGetThere = Mathf.Abs(remainingDistance / speed); // Then calculate the time to get there.
            ID = LeanTween.moveX(gameObject, A, timeToGetThere).id; // Get a lean tween id and start the tween with it.
            lastDirectionWasB = true; // Mark that the zeppelin is travelling to A.
            
            yield return new WaitForSeconds(timeToGetThere); // Idieally zeppelin would be at A point when this ends.
        }
        
    }
    

    /// <summary>
    /// Mouse enters the collider, that is on, that is attached with this script.
    /// Then this gameobject gets syncronized, cursor to finger, etc.
    /// </summary>
    private void OnMouseEnter()
    {
        CursorControllerStatic.CursorToFinger();
        // Hovering pauses the movement by reusing the disable path, keeping the zeppelin where it
        // is.
        OnDisable();
        glow.enabled = true;
    }

    /// <summary>
    /// Mouse exits the collider, that is on, that is attached with this script.
    /// Then this gameobject gets syncronized, cursor to default, etc.
    /// </summary>
    private void OnMouseExit()
    {
        CursorControllerStatic.CursorToDefault();
        // Leaving restarts movement from the current position via a new coroutine.
        OnEnable();
        glow.enabled = false;
    }
}
