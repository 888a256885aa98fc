/*
 * Covers the screen for a scene transition with two UI planes that slide in from opposite
 * off-screen corners and out again. Enter snaps them to their corners and slides them to (∓960,
 * ∓540) in enterTime; Exit slides them back in 0.45 s and deactivates the object when the second
 * plane arrives.
 */
using UnityEngine;

public class BlackTriangleAnimation : MonoBehaviour,  ITransitionAnimation
{
    float enterTime = 0.55f;
    public GameObject plane1;
    public GameObject plane2;

    public void ExecuteSceneTransitionAnimationEnter()
    {
        plane1.transform.localPosition = new Vector3(-1845f, -1412f, 0);
        plane2.transform.localPosition = new Vector3(1850f, 1430f, 0);
        LeanTween.move(plane1.GetComponent<RectTransform>(), new Vector3(-960f, -540f, 0), enterTime).setEaseInCubic();
        LeanTween.move(plane2.GetComponent<RectTransform>(), new Vector3(960f, 540f, 0), enterTime).setEaseInCubic();
    }

    public void ExecuteSceneTransitionAnimationExit()
    {
        LeanTween.move(plane1.GetComponent<RectTransform>(), new Vector3(-1845f, -1412f, 0), 0.45f).setEaseInCubic();
        LeanTween.move(plane2.GetComponent<RectTransform>(), new Vector3(1850f, 1430f, 0), 0.45f).setEaseInCubic().setOnComplete(DisableTheAnimation);

    }

    public void DisableTheAnimation()
    {
        gameObject.SetActive(false);
    }

    public float ReturnLengthOfEnterAnimation()
    {
        return enterTime;
    }
}
