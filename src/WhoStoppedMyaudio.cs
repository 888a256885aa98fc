/*
 * Sets a flag on the first frame where the attached AudioSource is playing; this code never clears
 * it.
 */
using UnityEngine;

public class WhoStoppedMyaudio : MonoBehaviour
{
    AudioSource audioSource;
    public void Start()
    { 
        audioSource = GetComponent<AudioSource>();
    }

    bool trigger1;

    void Update()
    {
        if (audioSource.isPlaying && trigger1 == false)
        {
            trigger1 = true;
        }
    }
}
