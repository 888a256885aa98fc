using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class StarterAudioController : MonoBehaviour {
    ///<summary> A list of scripts handling letter scaling for letter sounds.</summary>
    public StarterLetterSoundsAndScaling[] starterScripts; 
    
    ///<summary> The coroutine that is used to make letters blink</summary>
    public IEnumerator letterDisplayCoroutine;

    ///<summary> The coroutine that is used to make letters blink for starter story introduction</summary>
    public IEnumerator prologueDisplayCoroutine;

    ///<summary> The last scale element index from the StarterLetterSoundsAndScaling list.</summary>
    public int lastSelectedIndex;
    
    ///<summary> The audiosource element that is used to play sounds</summary>
    public AudioSource audioSource;
    
    ///<summary> The script for controlling the prologue script.</summary>
    public PrologueButtonStarter prologueScript;

    /// <summary>
    /// This method handles which audio is playing, what is shown, is it ok to change the audio clip etc.
    /// </summary>
    /// <param name="script"> The script that called this method.</param>
    public void AudiobuttonPressed(StarterLetterSoundsAndScaling script)
    {
        // The prologue and letter sounds share one audio source, so the prologue is stopped before
        // any letter plays.
        if (prologueDisplayCoroutine != null) // if prologue is playing, forcefully stop it.
        {
            StopCoroutine(prologueDisplayCoroutine);
            prologueScript.ViolentStop();
            prologueDisplayCoroutine = null;
        }
        
        if (letterDisplayCoroutine != null) // if any letter sound is playing, stop it.
        {
            StopCoroutine(letterDisplayCoroutine);
            letterDisplayCoroutine = null;
            // lastSelectedIndex must be valid here; it is reset to -1 only in paths that also
            // clear the coroutine.
            starterScripts[lastSelectedIndex].ViolentStop();
            audioSource.Stop();
            
            // Clicking the letter that is playing acts as a stop; a different letter switches to
            // it.
            if (lastSelectedIndex != Array.IndexOf(starterScripts, script)) // if last selected index is not 
                //current script that is being called right now, then change the clip and start the coroutine.
            {
                // IndexOf gives -1 if the script is not in starterScripts, and the next line would
                // then throw.
                lastSelectedIndex = Array.IndexOf(starterScripts, script);
                letterDisplayCoroutine = starterScripts[lastSelectedIndex].LetterDisplay_coroutine();
                audioSource.clip = starterScripts[lastSelectedIndex].audioClip;
                audioSource.Play();
                StartCoroutine(letterDisplayCoroutine);
            }
            else // else set last selected index to -1.
            {
                // -1 marks that no letter is playing.
                lastSelectedIndex = -1;

            }
            

        }
        else // else start the coroutine considering the sound that was wanted to be played.
        {
            lastSelectedIndex = Array.IndexOf(starterScripts, script);
            letterDisplayCoroutine = starterScripts[lastSelectedIndex].LetterDisplay_coroutine();
            audioSource.clip = starterScripts[lastSelectedIndex].audioClip;
            audioSource.Play();
            StartCoroutine(letterDisplayCoroutine);
            
        }
        

    }

    /// <summary>
    /// same operations as in the  method above.
    /// </summary>
    public void ProloguebuttonPressed()
    {
        //Forcefully stop the letter coroutine if it is playing.
        if (letterDisplayCoroutine != null)
        {
            // The letter is stopped even when the prologue was already playing.
            StopCoroutine(letterDisplayCoroutine);
            audioSource.Stop();
            starterScripts[lastSelectedIndex].ViolentStop();
            letterDisplayCoroutine = null;
            lastSelectedIndex = -1;

        }
        
        //Same operations as in AudiobuttonPressed but we don't need to check last selected index.
        
        if (prologueDisplayCoroutine != null)
        {
            // A second press of the prologue button stops it instead of restarting.
            StopCoroutine(prologueDisplayCoroutine);
            prologueScript.ViolentStop();
            prologueDisplayCoroutine = null;
            audioSource.Stop();
        }
        else
        {
            prologueDisplayCoroutine = prologueScript.PlaySound_coroutine();
            audioSource.clip = prologueScript.audioClip;
            audioSource.Play();
            StartCoroutine(prologueDisplayCoroutine);

        }
    }
}
