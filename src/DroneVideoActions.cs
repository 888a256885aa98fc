using System.Collections;
using UnityEngine;

/// <summary>
/// The drone of the video sign. Like the balloon, each state it is given restarts its flight: it
/// flies to its hovering point at the right of the screen (from the video view it comes from off
/// screen) and then bobs there.
/// </summary>
public class DroneVideoActions : MonoBehaviour
{
    public GameObject canvasForResolutionCheck;
    private DroneStates theDroneState;
    private IEnumerator droneMovementCoroutine;
    private int flightTweenID, hoverTweenID;
    private float screenHeight;

    public DroneStates myDroneState
    {
        get { return theDroneState; }
        set
        {
            if (!gameObject.activeInHierarchy) { return; }
            theDroneState = value;
            if (droneMovementCoroutine != null) { StopCoroutine(droneMovementCoroutine); }
            droneMovementCoroutine = ChangeInFlight_coroutine();
            StartCoroutine(droneMovementCoroutine);
        }
    }

    private Vector3 HoveringPoint => new Vector3(7.45f, screenHeight * 0.7f, 0);

    public void Awake()
    {
        screenHeight = canvasForResolutionCheck.GetComponent<RectTransform>().rect.height / 100f;
    }

    private IEnumerator ChangeInFlight_coroutine()
    {
        CancelMovement();
        float flightTime = theDroneState == DroneStates.flyingFromVideoToMenu ? 7f : 4f;
        if (theDroneState != DroneStates.hovering)
        {
            flightTweenID = LeanTween.move(gameObject, HoveringPoint, flightTime).setEaseInOutQuad().id;
            yield return new WaitForSeconds(flightTime);
            theDroneState = DroneStates.hovering;
        }
        hoverTweenID = LeanTween.move(gameObject, HoveringPoint + Vector3.up * 0.5f, 3f).setEaseInOutSine().setLoopPingPong().id;
    }

    public void ChangeInScreenSize(float _screenHeight)
    {
        screenHeight = _screenHeight;
        myDroneState = DroneStates.flyToHoveringPoint;
    }

    public void OnDisable()
    {
        CancelMovement();
    }

    public void CancelMovement()
    {
        LeanTween.cancel(flightTweenID);
        LeanTween.cancel(hoverTweenID);
    }
}
