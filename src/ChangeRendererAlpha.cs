/*
 * Fades the SpriteRenderer's alpha from startValue to EndValue with a LeanTween value tween each
 * time the object is enabled, after one frame and delayValue seconds, looping either ping-pong or
 * plainly for numberOfLoops; disabling cancels the tweens on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeRendererAlpha : MonoBehaviour
{
    [Tooltip("-1 for infinite")]
    public int numberOfLoops;
    public float startValue;
    public float EndValue = 1;
    public float transitionTime = 0.6f;
    public float delayValue;
    public bool pingpongLoop = true;
    private WaitForSeconds tweenTime;
    SpriteRenderer myRenderer;
    Color tempColor;
    public void OnEnable()
    {
        StartCoroutine(RendererAlphaChange());
    }
    /// <summary>
    /// The alpha loop ends with the object, so the next enable starts the only one.
    /// </summary>
    public void OnDisable()
    {
        LeanTween.cancel(this.gameObject);
    }
    IEnumerator RendererAlphaChange()
    {
        // Sets alpha to startValue before the delay so the sprite holds that level while it waits.
        yield return null;
        myRenderer = GetComponent<SpriteRenderer>();
        Color c = myRenderer.color;
        c.a = startValue;
        myRenderer.color = c;
        yield return new WaitForSeconds(delayValue);
        if (pingpongLoop)
        {
            {
                LeanTween.value(this.gameObject, ChangeAlpha, startValue, EndValue, transitionTime).setLoopPingPong(numberOfLoops);
            }
        }
        else
        {
            LeanTween.value(this.gameObject, ChangeAlpha, startValue, EndValue, transitionTime).setLoopCount(numberOfLoops);
        }
    }

    /// <summary>
    /// Changes only the alpha channel, keeping the renderer's current RGB.
    /// </summary>
    private void ChangeAlpha(float val)
    {
        tempColor = myRenderer.color;
        tempColor.a = val;
        myRenderer.color = tempColor;
    }
}
