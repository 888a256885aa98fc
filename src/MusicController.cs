/*
 * Pauses the AudioSource if it is playing and starts it otherwise.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public AudioSource audioSource;

    public void MusicButtonPressed()
    {
        if (audioSource.isPlaying)
            audioSource.Pause();
        else
            audioSource.Play();
    }

}
