/*
 * Builds a set of eye objects under this object, turns each one toward the mouse pointer, and lets
 * the eyelids droop once the pointer has stayed still for a while. OnEnable and GenerateEyes start
 * a loop that samples the pointer every 0.05 seconds. When the pointer moves, the loop re-aims
 * every eye and cancels any pending sleep countdown. When it doesn't move, the loop starts an
 * eight-second countdown that ends in SleepyEyes. The countdownStarted and eyesAreSleepy flags are
 * shared by the loop, the countdown and the lid methods. Each eye object needs a rotating part at
 * child 0 and a lid holder at child 1, whose children 0 and 1 are the top and bottom lids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultipleEyeController : MonoBehaviour
{
    [SerializeField]
    private Transform Rotator;
    public GameObject EyePrefab;
    public List<GameObject> eyes = new List<GameObject>();
    /// <summary>
    /// The wait objects are made once and reused on every pass of the coroutines.
    /// </summary>
    WaitForSeconds qSec = new WaitForSeconds(0.05f);
    WaitForSeconds eightSec = new WaitForSeconds(8.0f);
    IEnumerator FollowMouseCoroutine;
    IEnumerator SleepyEyesCountdownCoroutine;

    private Vector3 mousePos;
    private Vector3 newMousePos;
    private Vector3 objectPos;
    [SerializeField]
    private bool countdownStarted;
    [SerializeField]
    private bool eyesAreSleepy = false;
    private float leftFactorX;
    private float leftFactorY;
    private float leftEyeAngle;
    public Camera myCamera;
    public GameObject topEyeLid;
    public GameObject bottomEyeLid;

    /// <summary>
    /// The eyes follow the pointer while they are shown; GenerateEyes changes how many there are.
    /// </summary>
    public void OnEnable()
    {
        // The follow loop is started each time the component is enabled, and OnDisable stops it.
        FollowMouseCoroutine = FollowMouse_coroutine();
        StartCoroutine(FollowMouseCoroutine);
    }
    public void OnDisable()
    {
        // The null checks cover a disable that happens before either coroutine has been created.
        if (FollowMouseCoroutine != null)
            StopCoroutine(FollowMouseCoroutine);

        if (SleepyEyesCountdownCoroutine != null)
            StopCoroutine(SleepyEyesCountdownCoroutine);
    }

    public void GenerateEyes(int numberOfEyes)
    {
        // The previous eyes are destroyed first, so the list only holds the set being built.
        for (int i = 0; i < eyes.Count; i++)
        {
            Destroy(eyes[i]);
        }
        eyes.Clear();

        for (int i = 0; i < numberOfEyes; i++)
        {
            // The eyes are parented to this transform, so the local positions below are relative
            // to this object.
            eyes.Add(Instantiate(EyePrefab, this.transform));
        }

        // Only counts 1 to 4 get a layout. Any other count keeps the prefab's own local position
        // for every eye. With 2 eyes, they sit 0.18 below and 0.18 above the centre. With 3 or 4
        // eyes, the middle ones shift 0.1 on x. The four-eye case also shrinks each eye to 0.12 of
        // unit scale.
        switch (numberOfEyes)
        {
            case 1:
                eyes[0].transform.localPosition = Vector3.zero;
                break;
            case 2:
                eyes[0].transform.localPosition = new Vector3(0,-0.18f,0);
                eyes[1].transform.localPosition = new Vector3(0,0.18f,0);
                break;
            case 3:
                eyes[0].transform.localPosition = new Vector3(0,-0.3f,0);
                eyes[1].transform.localPosition = new Vector3(0.1f,0,0);
                eyes[2].transform.localPosition = new Vector3(0,0.3f,0);
                break;
            case 4:
                eyes[0].transform.localScale = Vector3.one * 0.12f;
                eyes[1].transform.localScale = Vector3.one * 0.12f;
                eyes[2].transform.localScale = Vector3.one * 0.12f;
                eyes[3].transform.localScale = Vector3.one * 0.12f;

                eyes[0].transform.localPosition = new Vector3(0,-0.4f,0);
                eyes[1].transform.localPosition = new Vector3(0.1f,-0.12f,0);
                eyes[2].transform.localPosition = new Vector3(0.1f,0.12f,0);
                eyes[3].transform.localPosition = new Vector3(0,0.4f,0);
                break;
        }
        FollowMouseCoroutine = FollowMouse_coroutine();
        StartCoroutine(FollowMouseCoroutine);
    }

    IEnumerator FollowMouse_coroutine()
    {
        //first frame
        yield return 4;

        while (true)
        {
            newMousePos = Input.mousePosition;

            // An unchanged pointer position counts as an idle tick and can start the sleep
            // countdown.
            if (newMousePos != mousePos)
            {
                // Any pointer movement cancels a pending sleep countdown. If the eyes are already
                // asleep, the movement also opens them.
                if (countdownStarted)
                {
                    StopCoroutine(SleepyEyesCountdownCoroutine);
                    countdownStarted = false;
                }
                if (eyesAreSleepy)
                {
                    OpenEyeLids();
                }

                
                mousePos = newMousePos;
                // Only the x and y of this world point are used below.
                objectPos = myCamera.ScreenToWorldPoint(mousePos);


                for (int i = 0; i < eyes.Count; i++)
                {
                    Rotator = eyes[i].transform.GetChild(0);
                    // These are world-space offsets from the pointer to each eye's rotating part.
                    leftFactorX = Rotator.position.x - objectPos.x;
                    leftFactorY = Rotator.position.y - objectPos.y;
                    // Atan of the offset ratio lies between -90 and 90 degrees, so this angle lies
                    // between 0 and 180. When the pointer is to the right (leftFactorX < 0), 180
                    // is subtracted to reach the other half-turn. Example: with the pointer level
                    // and to the right, the ratio is 0, the angle is 90, and the final z is -90.
                    // With the pointer level and to the left, the final z is 90.
                    leftEyeAngle = 90f - Mathf.Atan(leftFactorY / leftFactorX) * Mathf.Rad2Deg;

                    if (leftFactorX < 0)
                    {
                        Rotator.localEulerAngles = new Vector3(0f, 0f, -180f + leftEyeAngle);
                    }
                    else
                    {
                        Rotator.localEulerAngles = new Vector3(0f, 0f, leftEyeAngle);
                    }
                    // This grandchild is set to a fixed world rotation of 10 degrees on z, so it
                    // keeps the same tilt however the rotator turns.
                    Rotator.transform.GetChild(0).GetChild(0).eulerAngles = new Vector3(0, 0, 10);
                }
            }
            else if (!countdownStarted)
            {
                // The countdown sets countdownStarted itself as soon as it starts, so the next
                // idle tick sees the flag and doesn't start another.
                SleepyEyesCountdownCoroutine = SleepyEyesCountDown_coroutine();
                StartCoroutine(SleepyEyesCountdownCoroutine);
            }

            yield return qSec;
        }
    }

    IEnumerator SleepyEyesCountDown_coroutine()
    {
        countdownStarted = true;
        yield return eightSec;
        // This line is reached only if no pointer movement stopped the coroutine during the eight
        // seconds.
        SleepyEyes();
    }

    public void CloseEyeLids()
    {
        for (int i = 0; i < eyes.Count; i++)
        {

            // The lids are found by child index on every call, and the two fields end up holding
            // the last eye's lids.
            topEyeLid = eyes[i].transform.GetChild(1).GetChild(0).gameObject;
            bottomEyeLid = eyes[i].transform.GetChild(1).GetChild(1).gameObject;

            // Closing takes 0.1 seconds. SleepyEyes moves to nearby heights over 1.6 seconds.
            // OpenEyeLids and WideOpen differ only in the top lid's height, 1.182 against 1.4.
            LeanTween.moveLocalY(topEyeLid, 0.642f, 0.1f);
            LeanTween.moveLocalY(bottomEyeLid, -0.853f, 0.1f);
        }
    }

    public void OpenEyeLids()
    {
        for (int i = 0; i < eyes.Count; i++)
        {
            topEyeLid = eyes[i].transform.GetChild(1).GetChild(0).gameObject;
            bottomEyeLid = eyes[i].transform.GetChild(1).GetChild(1).gameObject;

            // The flags are reset inside the loop, so with an empty eye list they keep their
            // earlier values.
            eyesAreSleepy = false;
            countdownStarted = false;

            LeanTween.moveLocalY(topEyeLid, 1.182f, 0.1f);
            LeanTween.moveLocalY(bottomEyeLid, -1.36f, 0.1f);
        }
    }

    public void SleepyEyes()
    {
        for (int i = 0; i < eyes.Count; i++)
        {
            topEyeLid = eyes[i].transform.GetChild(1).GetChild(0).gameObject;
            bottomEyeLid = eyes[i].transform.GetChild(1).GetChild(1).gameObject;

            // As with OpenEyeLids, eyesAreSleepy is set only when there is at least one eye.
            eyesAreSleepy = true;
            LeanTween.moveLocalY(topEyeLid, 0.63f, 1.6f);
            LeanTween.moveLocalY(bottomEyeLid, -1.13f, 1.6f);
        }
    }

    public void WideOpen()
    {
        for (int i = 0; i < eyes.Count; i++)
        {
            topEyeLid = eyes[i].transform.GetChild(1).GetChild(0).gameObject;
            bottomEyeLid = eyes[i].transform.GetChild(1).GetChild(1).gameObject;

            LeanTween.moveLocalY(topEyeLid, 1.4f, 0.1f);
            LeanTween.moveLocalY(bottomEyeLid, -1.36f, 0.1f);
        }
    }
}
