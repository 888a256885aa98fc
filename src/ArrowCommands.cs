/*
 * Sends an arrow to a target, bobs it sideways while the audio source plays, then eases it back to
 * the position saved in Awake. GoToTarget first cancels running tweens and any earlier bounce, so
 * only one bounce runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowCommands : MonoBehaviour
{
    Vector2 ResetPosition;
    public IEnumerator BouncingArrowCoroutine;
    public AudioSource audioSource;

    public void Awake ()
    {
        ResetPosition = (transform as RectTransform).anchoredPosition;
    }

    
    public void GoHome()
    {
        LeanTween.cancel(this.gameObject);
        LeanTween.move(transform as RectTransform, ResetPosition, 1.0f).setEaseInCirc();
    }

    public void GoToTarget(Transform target)
    {
        LeanTween.cancel(this.gameObject);

        if (BouncingArrowCoroutine != null)
        {
            StopCoroutine(BouncingArrowCoroutine);

        }

        BouncingArrowCoroutine = BouncingArrow_coroutine(target);
        StartCoroutine(BouncingArrowCoroutine);
    }

    public IEnumerator BouncingArrow_coroutine(Transform target)
    {
        LeanTween.move(this.gameObject, target.position, 1.0f).setEaseOutCirc();
        // After the one-second move, x ping-pongs without end between the target and 22 units left
        // of it, until GoHome cancels it.
        LeanTween.moveX(this.gameObject,target.position.x-22, 1.2f).setEaseInOutQuint().setLoopPingPong(-1).setDelay(1.0f);

        while (audioSource.isPlaying)
        {
                yield return null;
        }

        BouncingArrowCoroutine = null;
        GoHome();
    }



}
