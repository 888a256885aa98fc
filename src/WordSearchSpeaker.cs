using UnityEngine;

/// <summary>
/// This script is for the speaker of the word search module.
/// </summary>
public class WordSearchSpeaker : MonoBehaviour {
    /// <summary>
    /// The word search manager that this component is referencing.
    /// </summary>
    public WordSearchManager wordSearchManager;
    /// <summary>
    /// Is this speaker already clicked?
    /// </summary>
    public bool isSelected = false;
    /// <summary>
    /// This is the reference to the audio source that will emit word pronunciation.
    /// </summary>
    public AudioSource audioSource;

    /// <summary>
    /// This is to be called by the speaker itself.
    /// It determines the on/off press state of the speaker and tells it
    /// to the manager.
    /// Also it makes the speaker play the current word's pronunciation.
    /// </summary>
    public void SpeakerClicked()
    {
        // The selected state toggles on every click, even when no audio path is returned.
        isSelected = !isSelected;
        string audioPath = wordSearchManager.ReturnAudioPath(); // Path for the sound that will be played.
        
        // If the audio source component is already playing a sound (for example, after if you pressed two words one
        // after another), stop it.
        if (audioSource.isPlaying)
        {
            // PlayOneShot would otherwise overlap the new word with the one still sounding.
            audioSource.Stop();
        }
        
        // Play the sound if there is any.
        if (audioPath != null)
        {
            // The path is relative to a Resources folder; if no clip is found, Load returns null.
            audioSource.PlayOneShot(Resources.Load<AudioClip>(audioPath)); // Load and play.
        }
    }
}
