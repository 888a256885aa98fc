/*
 * Shows a timed text sequence: SpeakerButtonPressed restarts a coroutine that resets the TMP text
 * to originalText, waits for audioSource to begin playing, then swaps in coloredTextStrings[i] at
 * each triggerTimes[i], optionally scaling up at the first swap. Once the audio stops it scales
 * back and can restore originalText. Start must have run first so the text component is cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ColoredTextMaker : MonoBehaviour
{
    IEnumerator colorTextCoroutine; // Keep track of whether Coroutine is already running or not

    public string originalText;
    public float[] triggerTimes; // write time in seconds
    public string[] coloredTextStrings; // what's actually written
    public AudioSource audioSource;
    TMP_Text coloredText;
    public bool setToOriginalAtEnd;
    public bool scale = true;
    public float scaleFactor = 1.2f;

    public void Start()
    {
        coloredText = GetComponent<TMP_Text>();
    }

    public void SpeakerButtonPressed()
    {
        // if Coroutine is already running, stop it
        if (colorTextCoroutine != null)
        {
            StopCoroutine(colorTextCoroutine);
        }

        // Run the Coroutine
        colorTextCoroutine = colorText_coroutine();
        StartCoroutine(colorTextCoroutine);
    }

    IEnumerator colorText_coroutine()
    {        
        coloredText.text = originalText;

        while(audioSource.isPlaying == false)
        {
            yield return null;
        }

        for(int i = 0; i<triggerTimes.Length;i++)
        {
            if (i == 0)
            {
                yield return new WaitForSeconds(triggerTimes[i]);
                if(scale)
                {
                    LeanTween.scale(this.gameObject, Vector3.one * scaleFactor, 0.3f).setEaseInCirc();
                }
            }
            else
            {
                // Waits only the gap since the previous trigger, so times count from when the
                // audio started: triggers 1.0 and 2.5 give waits of 1.0 then 1.5.
                yield return new WaitForSeconds(triggerTimes[i] - triggerTimes[i - 1]);
            }
            coloredText.text = coloredTextStrings[i];
        }

        while(audioSource.isPlaying)
        {
            yield return null;
        }
        if (scale)
        {
            LeanTween.scale(this.gameObject, Vector3.one, 0.3f).setEaseOutCirc();
        }

        if (setToOriginalAtEnd)
        {
            coloredText.text = originalText;
        }
        // Clears the handle so a later press does not try to stop a finished coroutine.
        colorTextCoroutine = null;
    }
}
