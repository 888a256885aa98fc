/*
 * Shows an info bubble once the pointer has rested on this object for 0.6 seconds, but only while
 * shouldShowInfo is set. The bubble scales open, stays for three seconds and scales shut. Leaving
 * the object stops a pending delay and hides the bubble at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class AudioPlayerInfoBubble : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    float timeCounter;
    public GameObject infoBubble;

    private IEnumerator InfoCoroutine;

    public bool shouldShowInfo;
    IEnumerator ShowInfo_coroutine ()
    {
        timeCounter = Time.time;
        while (Time.time < timeCounter + 0.6f)
        {
            yield return null;
        }
        infoBubble.SetActive(true);
        LTSeq thisSeq = LeanTween.sequence(true);

        thisSeq.append(LeanTween.scaleX(infoBubble, 1, 0.16f));
        thisSeq.append(3.0f);
        thisSeq.append(LeanTween.scaleX(infoBubble, 0, 0.16f));

        yield return null;
        
        // Clearing the field here lets OnPointerExit skip StopCoroutine after the timed sequence
        // has passed to LeanTween.
        InfoCoroutine = null;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(shouldShowInfo)
        {
            InfoCoroutine = ShowInfo_coroutine();
            StartCoroutine(InfoCoroutine);
        }

    }

    public void OnPointerExit(PointerEventData eventData)
    {

        if(shouldShowInfo)
        {
            if(InfoCoroutine != null)
            {
                StopCoroutine(InfoCoroutine);
            }

            infoBubble.SetActive(false);
            // Setting the X scale back to zero leaves the bubble closed, ready for the next
            // opening animation.
            LeanTween.scaleX(infoBubble,0,0.01f);
        }

    }
}
