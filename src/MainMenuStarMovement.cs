/*
 * Flies a star along a Bezier path, built once in Start, at random intervals for as long as this
 * object is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ValrirexAJ.Math;

public class MainMenuStarMovement : MonoBehaviour
{
    public SumBezierCurves sumBezierCurves;
    LTBezierPath starPath;
    public GameObject Star;
    // Start is called before the first frame update
    void Start()
    {
       starPath = sumBezierCurves.GetBezierCurvePath();
       StartCoroutine(ShowItem_coroutine());
    }
    private IEnumerator ShowItem_coroutine()
	{
        while(true){
            yield return null;
            // The int overload of Random.Range excludes its upper bound, so the only value here is
            // 0, the shooting-star case.
            int selection = Random.Range(0, 1);
            // Each int wait is 30 to 59 s; with the wait after the star, the gap between stars is
            // 60 to 118 s.
            yield return new WaitForSeconds(Random.Range(30, 60));
            switch (selection)
            {
                case 0: //Shooting star
                    StartShootingStar();
                    break;
                default:
                    break;
            }
            yield return new WaitForSeconds(Random.Range(30, 60));
        }
	}
    void StartShootingStar(){
            Star.SetActive(true);
            Star.transform.localScale = Vector3.one*2;
            // The flight takes 2.5 s. The shrink to zero starts at 1.5 s and ends at 2.5 s,
            // together with the flight. ResetStar then hides the star, and the next start sets its
            // scale back to 2.
            LeanTween.move(Star,starPath,2.5f).setOnComplete(ResetStar);
            LeanTween.scale(Star,Vector3.zero,1).setDelay(1.5f);
    }
    void ResetStar(){
            Star.SetActive(false);
    }
}
