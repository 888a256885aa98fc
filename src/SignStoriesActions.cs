/*
 * Delays a hover animation: entering with the pointer off any UI element starts a coroutine that,
 * after 0.8 seconds, sets MouseOver on the Animator of the parent's first child. Leaving stops
 * that coroutine and clears the bool, so a pass shorter than 0.8 seconds never starts the
 * animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class SignStoriesActions : MonoBehaviour, IObjectSpecificActions
{
    private IEnumerator FoxWavesCoroutine;
    public IEnumerator ActionsToPerformOnMouseDown()
    {
        yield return null;
    }

    public IEnumerator ActionsToPerformOnMouseEnter()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            FoxWavesCoroutine = FoxWaves_coroutine();
            StartCoroutine(FoxWavesCoroutine);
            yield return null;
        }
    }

    public IEnumerator ActionsToPerformOnMouseExit()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (FoxWavesCoroutine != null)
            {
                StopCoroutine(FoxWavesCoroutine);
            }

            transform.parent.GetChild(0).GetComponent<Animator>().SetBool("MouseOver", false);
            yield return null;
        }
    }

    private IEnumerator FoxWaves_coroutine()
    {
        yield return new WaitForSeconds(0.8f);

        transform.parent.GetChild(0).GetComponent<Animator>().SetBool("MouseOver", true);
    }
}
