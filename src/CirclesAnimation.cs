/*
 * Plays a scene transition with four UI circles: on enter, c1 grows to 10× and then c2 shrinks to
 * 0.3×, 0.55 s each in a sequence, while c3 and c4 spin for 1 s; on exit both scale down, and the
 * object deactivates when c1's 1 s shrink ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class CirclesAnimation : MonoBehaviour, ITransitionAnimation
{

    public float enterTime = 1.1f;
    public GameObject c1;
    public GameObject c2;
    public GameObject c3;
    public GameObject c4;
    public LeanTweenType tweeentype;

    
    
    public void ExecuteSceneTransitionAnimationEnter()
    {

        LTSeq sequence = LeanTween.sequence(true);

        sequence.append(LeanTween.scale(c1.GetComponent<RectTransform>(), Vector3.one * 10, 0.55f).setEaseInCubic());
        sequence.append(LeanTween.scale(c2.GetComponent<RectTransform>(), Vector3.one * 0.3f, 0.55f).setEaseInCubic());
        
        LeanTween.rotate(c3.GetComponent<RectTransform>(), Vector3.one * 180, 1f);
        LeanTween.rotate(c4.GetComponent<RectTransform>(), Vector3.one * -80, 1f);


    }

    public void ExecuteSceneTransitionAnimationExit()
    {

        LeanTween.scale(c2.GetComponent<RectTransform>(), Vector3.one * 0.2f, 0.2f).setEaseInCubic();
        LeanTween.scale(c1.GetComponent<RectTransform>(), Vector3.one * 0.01f, 1f).setEaseInCubic().setOnComplete(DisableTheAnimation);
        
    }

    public void DisableTheAnimation()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// enterTime defaults to 1.1, the sum of the two sequenced 0.55 s scales, but is not derived
    /// from them, so editing one leaves the other out of step.
    /// </summary>
    public float ReturnLengthOfEnterAnimation()
    {
        return enterTime;
    }
}
