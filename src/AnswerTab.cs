/*
 * Each MovePage call slides a page to startPosition or endPosition, switching ends each time, and
 * pageReveiled records which end it is going to.
 */
using UnityEngine;

public class AnswerTab : MonoBehaviour
{
    public RectTransform MovingPage;
    public bool pageReveiled;
    public Transform Arrow1;
    public RectTransform Arrow2;
    public Vector2 startPosition;
    public Vector2 endPosition;
    public float Animationtime;
    public LeanTweenType myEasetype;

    public void MovePage()
    {
        if(pageReveiled)
        {
            pageReveiled = false;
            // Closing runs 0.2 seconds faster than opening and uses no ease, and it sets both
            // arrows back to 0 degrees; opening turns them to 180.
            LeanTween.move(MovingPage, startPosition, Animationtime - 0.2f);
            Arrow1.eulerAngles = Vector3.zero;
            Arrow2.eulerAngles = Vector3.zero;
        }
        else
        {
            pageReveiled = true;
            LeanTween.move(MovingPage, endPosition, Animationtime).setEase(myEasetype);
            Arrow1.eulerAngles = Vector3.forward*180;
            Arrow2.eulerAngles = Vector3.forward * 180;
        }
    }
}
