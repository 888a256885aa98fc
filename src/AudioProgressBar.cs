/*
 * Ties a slider to the module's audio source. A coroutine copies playback progress into the
 * slider, and pressing, releasing or clicking the slider seeks the audio. Turning the bar on makes
 * the slider's first child clickable, shows the other two children and hides a blocker object.
 * Turning it off reverses all of this, while pausing only shows the blocker and makes the slider
 * non-interactable. The pointer handlers stop the coroutine held in activateSoundBarCoroutine and
 * store a new one in its place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioProgressBar : MonoBehaviour
{

    public GameMaster gameMaster;
    public AudioSource moduleAudioSource;
    public Slider slider;
    public IEnumerator activateSoundBarCoroutine;
    public GameObject audioSliderBlocker;

    public void EnableSlider()
    {
        slider.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
        slider.transform.GetChild(1).transform.gameObject.SetActive(true);
        slider.transform.GetChild(2).transform.gameObject.SetActive(true);

    }

    public void DisableSlider()
    {
        slider.transform.GetChild(0).GetComponent<Image>().raycastTarget = false;
        slider.transform.GetChild(1).transform.gameObject.SetActive(false);
        slider.transform.GetChild(2).transform.gameObject.SetActive(false);
    }

    public void TurnOnAudioBar()
    {
        EnableSlider();
        audioSliderBlocker.SetActive(false);
        slider.interactable = true;
    }

    public void StartAudioBar()
    {
        TurnOnAudioBar();
        activateSoundBarCoroutine = ActivateSoundBar_coroutine();
        StartCoroutine(activateSoundBarCoroutine);
    }

    public void TurnOffAudioBar ()
    {
        DisableSlider();
        audioSliderBlocker.SetActive(true);
        slider.interactable = false;
    }

    public void StopAudioBar()
    {
        TurnOffAudioBar();
    }

    /// <summary>
    /// Pausing keeps the slider's children visible and only blocks input, unlike TurnOffAudioBar.
    /// </summary>
    public void PauseAudioBar()
    {
        audioSliderBlocker.SetActive(true);
        slider.interactable = false;
        
    }


    /// <summary>
    /// Waits until an audio source is assigned and playing, then sets the slider each frame to
    /// elapsed time over clip length, so 30 seconds into a 120-second clip gives 0.25. The loop
    /// ends as soon as playback stops, a pause included, so it has to be started again afterwards.
    /// </summary>
    public IEnumerator ActivateSoundBar_coroutine()
    {
        while(moduleAudioSource == null)
        {
            yield return null;
        }

        while(moduleAudioSource.isPlaying==false)
        {
            yield return null;
        }

        while (moduleAudioSource.isPlaying == true)
        {
            slider.value = (float)(moduleAudioSource.time / moduleAudioSource.clip.length);
            yield return null;
        }
    }

    public void SliderDragged()
    {
    }

    public void PointerDownOnSlider()
    {
        StopCoroutine(activateSoundBarCoroutine);
    }

    public void PointerUpOnSlider()
    {
        // On release the slider fraction is turned back into seconds, so 0.5 of a 120-second clip
        // seeks to 60, and tracking starts again once the audio is playing.
        float newValue =  slider.value * moduleAudioSource.clip.length;
        moduleAudioSource.time = newValue;
        activateSoundBarCoroutine = ActivateSoundBar_coroutine();
        StartCoroutine(activateSoundBarCoroutine);
    }

    public void SliderBackgroundPointerDown()
    {
       
        StopCoroutine(activateSoundBarCoroutine);
        Vector2 localclickpoint;
        // The click point is turned into the slider's local space and measured from its left edge,
        // wherever the pivot is. Dividing by its width gives a fraction, which is then cut down to
        // three decimals, for example 0.45678 becomes 0.456.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(slider.GetComponent<RectTransform>(), Input.mousePosition, null, out localclickpoint);
        
        float percentageOfClick = (localclickpoint.x - slider.GetComponent<RectTransform>().rect.xMin) / slider.GetComponent<RectTransform>().sizeDelta.x;
        percentageOfClick = (float)(((int)(percentageOfClick * 1000f)) / 1000f);

        slider.value = percentageOfClick;

        float newValue = slider.value * moduleAudioSource.clip.length;
        moduleAudioSource.time = newValue;
        activateSoundBarCoroutine = ActivateSoundBar_coroutine();
        StartCoroutine(activateSoundBarCoroutine);

        // Unlike PointerUpOnSlider, a click on the background also starts playback, and
        // ForceUpdateCanvases redraws the moved handle straight away.
        moduleAudioSource.Play();

        Canvas.ForceUpdateCanvases();
    }

}
