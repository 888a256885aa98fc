/*
 * Each time the object is enabled, it snaps to startingScale and then tweens to endingScale over
 * scaleTime with the chosen ease, after an optional delay.
 */
using System.Collections;
using UnityEngine;

public class ScaleInto : MonoBehaviour {
    public int numberOfLoops = 1;
    public LeanTweenType easeType;
    public float startingScale;
    public float endingScale;
    public float delayTime;
    public float scaleTime;
    public float loopPauseTime;

    public void OnEnable() {
		transform.localScale = startingScale * Vector3.one;
		StartCoroutine(ScaleObject_coroutine());
    }

    IEnumerator ScaleObject_coroutine() {
        // The tween starts no earlier than the next frame, and a delayTime of zero or less adds no
        // further wait.
        yield return null;
		if (delayTime > 0) {
			yield return new WaitForSeconds(delayTime);
		}
        LeanTween.scale(this.gameObject, endingScale * Vector3.one, scaleTime).setEase(easeType);
    }

}
