/*
 * Slides two curtain panels across the screen for a scene transition. Entering snaps them to x =
 * ±2000 and tweens them inward over 0.55 s. Exiting tweens them back out over 0.45 s and
 * deactivates the object once plane2 arrives.
 */
using UnityEngine;

public class CurtainsAnimation : MonoBehaviour, ITransitionAnimation {

    public GameObject plane1;
    public GameObject plane2;
    public LeanTweenType tweeentype;
    public LeanTweenType tweeentype2;
    private float enterTime =1f;
    public CurtainsAnimation()
    {
    }
    public void ExecuteSceneTransitionAnimationEnter() {
            plane1.transform.localPosition = new Vector3(-2000, 93, 0);
            plane2.transform.localPosition = new Vector3(2000, 93, 0);

            LeanTween.move(plane1.GetComponent<RectTransform>(), new Vector3(-900f,60,0),0.55f).setEase(tweeentype);
            LeanTween.move(plane2.GetComponent<RectTransform>(), new Vector3(1000,60,0),0.55f).setEase(tweeentype);

            LTSeq sequence = LeanTween.sequence();
      
            // After a 0.2 s pause, plane1 tilts by -4 degrees over 0.25 s; the exit rotates it +4
            // to undo this.
            sequence.append(0.2f);
            sequence.append(LeanTween.rotateAround(plane1.GetComponent<RectTransform>(),Vector3.back,-4,0.25f));
        }
         public void ExecuteSceneTransitionAnimationExit() {
            LeanTween.move(plane1.GetComponent<RectTransform>(), new Vector3(-2000f,60,0),0.45f).setEase(tweeentype2);
            LeanTween.move(plane2.GetComponent<RectTransform>(), new Vector3(2000f,60,0),0.45f).setEase(tweeentype2).setOnComplete(DisableTheAnimation);
           LeanTween.rotateAround(plane1.GetComponent<RectTransform>(),Vector3.back,4,0.25f);
        } 
        public void DisableTheAnimation(){
            gameObject.SetActive(false);
        }
        public float ReturnLengthOfEnterAnimation()
        {
            // A fixed 1 s, longer than the 0.55 s slide and the 0.45 s delayed tilt, so both enter
            // tweens have finished by then.
            return enterTime;
        }
}
