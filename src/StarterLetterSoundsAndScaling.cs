using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// This is the script that has the logic to scale a letter sound in time.
/// It has two methods, one to handle what happens in each audio button click, the other
/// to handle how the letters scale.
/// </summary>
public class StarterLetterSoundsAndScaling : MonoBehaviour, IPointerDownHandler {
    /// <summary>
    /// The parent script.
    /// </summary>
    public StarterAudioController controller;
    
    /// <summary>
    /// The texts that will be scaled.
    /// </summary>
    public GameObject[] ScalableTexts;
    
    /// <summary>
    /// The times when each letter must be scaled, in seconds.
    /// </summary>
    public float[] triggerTimes;
    
    /// <summary>
    /// This is the glow image of the letters.
    /// </summary>
    public GameObject glow;
    
    /// <summary>
    /// This is the audioClip that will be played when this script operates as a button.
    /// </summary>
    public AudioClip audioClip;
    
    /// <summary>
    /// This is the play button sprite.
    /// </summary>
    public Sprite play;
    
    /// <summary>
    /// This is the stop button sprite.
    /// </summary>
    public Sprite stop;
    
    /// <summary>
    /// This is the reference to the image of the button that handles sound playing.
    /// </summary>
    private Image buttonImage;

    public void Start()
    {
        // Child 1 must be the button image; child 0 is the glow scaled on press.
        buttonImage = transform.GetChild(1).GetComponent<Image>();
    }

    /// <summary>
    /// This is triggered when the mouse clicks on the attached collider.
    /// This method calls the controller's audio button pressed method.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Punch easing returns to the starting scale, so the targets only set how far the press
        // bounces.
        LeanTween.scale(transform.GetChild(1).gameObject, Vector3.one*0.8f, 0.3f).setEasePunch();
        LeanTween.scale(transform.GetChild(0).gameObject, Vector3.one*0.9f, 0.3f).setEasePunch();      
        LeanTween.alpha(transform.GetChild(0).gameObject.transform as RectTransform, 1, 0.3f).setEasePunch();
        controller.AudiobuttonPressed(this);

    }

    /// <summary>
    /// This coroutine scales the appropriate texts at the given times,
    /// and it handles the button sprite and the start/stop state.
    /// </summary>
    public IEnumerator LetterDisplay_coroutine() {
        buttonImage.sprite = stop; // sprite handle.
        AudioSource audioSource = controller.audioSource;
        // The coroutine starts just after Play; this waits until the source reports playing.
        while (!audioSource.isPlaying) { // wait until the sound source starts playing.
            yield return null;
        }
        // The glow shows from 0.3 to 1.0 seconds after playback begins.
        yield return new WaitForSeconds(0.3f); // show the glow in a designated time.
        glow.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        glow.SetActive(false);
        
        // triggerTimes and ScalableTexts are paired by index, so ScalableTexts needs at least as
        // many entries.
        for (int i = 0; i < triggerTimes.Length; i++) { // for each letter to be scaled (could be more than one)
            // Times are in seconds of clip playback, and must rise in order or later letters fire
            // together.
            while (audioSource.time < triggerTimes[i]) { // wait for the trigger time
                yield return null;
            }
            // One ping-pong loop grows the letter and returns it to normal.
            LeanTween.scale(ScalableTexts[i], new Vector3(1.28f, 1.1f, 1), 0.4f).setLoopPingPong(1); // then scale the appropriate letters (with ping pong)
        }

        // If the sound stops before every trigger time, the loop above never finishes and these
        // resets are not reached.
        while (audioSource.isPlaying) { // wait until the sound finishes playing.
            yield return null;
        }
        
        // back to normals.
        buttonImage.sprite = play; 
        // Clearing these tells the controller no letter is playing, so the next press starts
        // fresh.
        controller.lastSelectedIndex = -1;
        controller.letterDisplayCoroutine = null;
    }

    /// <summary>
    /// This method is called by the controller to sop everything abruptly.
    /// </summary>
    public void ViolentStop() {
        buttonImage.sprite = play;
        glow.SetActive(false);
        
        for (int i = 0; i < ScalableTexts.Length; i++) {
            LeanTween.cancel(ScalableTexts[i]);
            // Cancelling can leave a letter part-scaled, so its scale is set back to 1.
            ScalableTexts[i].transform.localScale = Vector3.one;    // restore the size.
        }
        glow.SetActive(false);

    }
}
