/*
 * Moves a balloon sprite between a low and a high hover band, driven by mouse callbacks and by
 * screen-size changes. Writing myBallonState restarts ChangeInFlight_coroutine, which cancels the
 * two stored LeanTween ids and starts the tweens for the new state; the travelling states end by
 * writing the matching hover state themselves. Both bands scale with screenHeight, read from a
 * canvas in Awake and replaced by ChangeInScreenSize. The polygon collider is off while the
 * balloon travels, and isHigh records which band a click leaves from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallonCelebrationsActions : MonoBehaviour, IObjectSpecificActions
{
    /// <summary>
    /// Ids of the hover tweens, kept so CancelMovement can stop them; the second holds the looping
    /// ping-pong drift.
    /// </summary>
    int ballonFlightProgramID1;
    int ballonFlightProgramID2;
    IEnumerator ballonMovementCoroutine;

    [SerializeField] BallonStates theBallonState = BallonStates.HoveringDown;
    public List<Sprite> ballonSprites;
    SpriteRenderer ballonRenderer;
    SpriteRenderer flameRenderer;
    AudioSource audioSourse;

    public GameObject canvasForResolutionCheck;
    public BallonStates myBallonState
    {
        get { return theBallonState; }

        set
        {
            // While the object is inactive the write is dropped: the stored state stays as it was
            // and no coroutine starts.
            if (gameObject.activeInHierarchy)
            {
                theBallonState = value;

                if (ballonMovementCoroutine != null) { StopCoroutine(ballonMovementCoroutine); }
                ballonMovementCoroutine = ChangeInFlight_coroutine();
                StartCoroutine(ballonMovementCoroutine);
            }
        }
    }

    IEnumerator ChangeInFlight_coroutine()
    {
        CancelMovement();

        switch (theBallonState)
        {
            case BallonStates.HoveringDown:

                // Settles one unit under the low band in 4 s, then after that 4 s delay drifts for
                // 16 s to (-7, band) and back, looping. With a canvas 1080 high, screenHeight is
                // 10.8, the band sits at y ≈ 3.2 and the settle point at ≈ 2.2.
                ballonFlightProgramID1 = LeanTween.move(gameObject, new Vector2(-7.7f, screenHeight * 0.296f - 1), 4f).setEaseInOutQuad().id; 
                ballonFlightProgramID2 = LeanTween.move(gameObject, new Vector2(-7f, screenHeight * 0.296f), 16f).setEaseInOutQuad().setLoopPingPong().setDelay(4f).id;
                break;

            case BallonStates.goingUp:
                

                ballonFlightProgramID1 = LeanTween.move(gameObject, new Vector2(-7.7f, screenHeight * 1.35f), 7f).setEaseInOutQuad().id;
                

                // The flame and sound run for the first 1.8 s of the climb; the two waits total
                // 7.1 s, just past the 7 s tween.
                flameRenderer.enabled = true;
                audioSourse.Play();
                yield return new WaitForSeconds(1.8f);
                flameRenderer.enabled = false;
                yield return new WaitForSeconds(5.3f);

                myBallonState = BallonStates.HoveringUp;
                GetComponent<PolygonCollider2D>().enabled = true;
                break;

            case BallonStates.HoveringUp:
                // Same settle-then-drift pattern as HoveringDown, around y = screenHeight × 1.35
                // (14.58 for a height of 10.8).
                ballonFlightProgramID1 = LeanTween.move(gameObject, new Vector2(-7.7f, screenHeight * 1.35f - 1f), 4f).setEaseInOutQuad().id;
                ballonFlightProgramID2 = LeanTween.move(gameObject, new Vector2(-7f, screenHeight * 1.35f), 16f).setEaseInOutQuad().setLoopPingPong().setDelay(4f).id;
                break;

            case BallonStates.goingDown:

                ballonFlightProgramID1 = LeanTween.move(gameObject, new Vector2(-7.7f, screenHeight * 0.296f), 7f).setEaseInOutQuad().id;

                yield return new WaitForSeconds(7.1f);
                myBallonState = BallonStates.HoveringDown;
                GetComponent<PolygonCollider2D>().enabled = true;
                break;


            case BallonStates.GoOffScreen:
                // Collider off first so the balloon can't be clicked while leaving; the object is
                // deactivated after the 0.4 s delay and 4 s slide.
                GetComponent<PolygonCollider2D>().enabled = false;
                LeanTween.move(gameObject, new Vector3(-11.1f, screenHeight * 0.296f, 20f), 4f).setEaseInQuad().setDelay(0.4f);
                yield return new WaitForSeconds(4.4f);

                gameObject.SetActive(false);

                break;

            case BallonStates.ComeOnScreen:
                
                
                // Starts at the x that GoOffScreen slides to, then after 3 s glides in over 4 s;
                // the 7 s wait ends as the glide does.
                gameObject.transform.position = new Vector2(-11.1f, screenHeight * 0.296f);
                gameObject.SetActive(true);

                LeanTween.move(gameObject, new Vector2(-7.7f, screenHeight * 0.296f - 1), 4f).setEaseOutQuad().setDelay(3f);
                yield return new WaitForSeconds(7f);
                GetComponent<PolygonCollider2D>().enabled = true;
                myBallonState = BallonStates.HoveringDown;
                break;
        }
    }

    float screenHeight;
    public bool isHigh = false;
    /// <summary>
    /// Both bands are re-derived from the new height by sending the balloon to the band isHigh
    /// names.
    /// </summary>
    public void ChangeInScreenSize(float _screenHeight)
    {
        screenHeight = _screenHeight;

        if (isHigh)
        { myBallonState = BallonStates.goingUp; }
        else
        { myBallonState = BallonStates.goingDown; }
    }


    public void OnDisable()
    {
        CancelMovement();
        if (ballonMovementCoroutine != null) { StopCoroutine(ballonMovementCoroutine); }
    }

    public void Awake()
    {
        audioSourse = GetComponent<AudioSource>();

        flameRenderer = transform.GetChild(1).GetComponent<SpriteRenderer>();
        ballonRenderer = GetComponent<SpriteRenderer>();

        // Canvas height divided by 100; the hover bands are fractions of this value.
        screenHeight = canvasForResolutionCheck.GetComponent<RectTransform>().rect.height / 100f;
    }

    public IEnumerator ActionsToPerformOnMouseDown()
    {
        CancelMovement();
        // The flight's own coroutine re-enables the collider on arrival, so a second click can't
        // start another flight midway.
        GetComponent<PolygonCollider2D>().enabled = false;

        // The direction is chosen from isHigh before it flips: low goes up, high goes down.
        if (isHigh)
        { myBallonState = BallonStates.goingDown; }
        else
        {
            myBallonState = BallonStates.goingUp;
        }

        isHigh = !isHigh;
        yield return null;
    }

    public IEnumerator ActionsToPerformOnMouseEnter()
    {
        // While hovering, pointer entry freezes the balloon by cancelling its tweens; travel is
        // left untouched.
        if(myBallonState != BallonStates.goingDown && myBallonState != BallonStates.goingUp)
        { CancelMovement();  }
        
        yield return null;
    }

    public IEnumerator ActionsToPerformOnMouseExit()
    {
        // Two frames pass before the check; a click landing in that time has already disabled the
        // collider and started travel, so hovering is not restarted over the flight.
        yield return null; 
        yield return null; 
        if (GetComponent<PolygonCollider2D>().enabled)
        {
            if (myBallonState != BallonStates.goingDown && myBallonState != BallonStates.goingUp)
            {
                if (isHigh)
                {
                    myBallonState = BallonStates.HoveringUp;
                }
                else
                {
                    myBallonState = BallonStates.HoveringDown;
                }
            }
        }
        
        
        yield return null;
    }

    IEnumerator PerformFlightToMainMenu_coroutine()
    {
        // Writes the backing field, so the setter's coroutine restart is skipped; y goes to 3.5
        // over 10 s with the collider off.
        theBallonState = BallonStates.goingDown;
        GetComponent<PolygonCollider2D>().enabled = false;
        LeanTween.moveY(gameObject, 3.5f, 10f).setEaseInOutCubic();
        yield return new WaitForSeconds(10f);
        GetComponent<PolygonCollider2D>().enabled = true;


    }

    IEnumerator PerformFlightToCelebrationsMenu_coroutine()
    {
        theBallonState = BallonStates.goingUp;
        GetComponent<PolygonCollider2D>().enabled = false;
        // Chained moves from 0.4 s to 5.4 s and 5.4 s to 11.4 s; flame bursts fall at 0.8–2.6 s
        // and 6.3–8.1 s, and the collider returns at 11.1 s.
        LeanTween.move(gameObject, new Vector3(-7.7f, 7.82f, 00), 5f).setEaseInOutCubic().setDelay(0.4f);
        LeanTween.move(gameObject, new Vector3(-7.96f, 13.89f, 0), 6f).setEaseInOutCubic().setDelay(5.4f);

        yield return new WaitForSeconds(0.8f);
        flameRenderer.enabled = true;
        audioSourse.Play();

        yield return new WaitForSeconds(1.8f);
        flameRenderer.enabled = false;
        yield return new WaitForSeconds(3.7f);

        flameRenderer.enabled = true;
        audioSourse.Play();
        yield return new WaitForSeconds(1.8f);
        flameRenderer.enabled = false;
        yield return new WaitForSeconds(3f);

        GetComponent<PolygonCollider2D>().enabled = true;
    }


    public void CancelMovement()
    {
        // Only the two stored hover ids are cancelled; tweens from GoOffScreen, ComeOnScreen and
        // the two flight coroutines keep running.
        LeanTween.cancel(ballonFlightProgramID1);
        LeanTween.cancel(ballonFlightProgramID2);
    }
}
