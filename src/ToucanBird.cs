using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the bird's beak and plays its call every few seconds, 20 times.
/// </summary>
public class ToucanBird : MonoBehaviour {
    public Sprite birdNormal, birdopen;
    
    AudioSource audioSource;
    Image myImage;
    /// <summary>
    /// One cached wait matches the call length and is reused on every loop.
    /// </summary>
    private WaitForSeconds birdCallDuration = new WaitForSeconds(0.792f);
    
    void Start() {
        audioSource = GetComponent<AudioSource>();
        myImage = GetComponent<Image>();
        StartCoroutine(BirdSound_coroutine());
    }

    private IEnumerator BirdSound_coroutine() {

        for (int i = 0; i < 20; i++) {
            // A random wait of 6 to 7 seconds between calls.
            yield return new WaitForSeconds(Random.Range(6f, 7f));
            myImage.sprite = birdopen;
            // Play uses whatever clip is set on this object's AudioSource.
            audioSource.Play();
            yield return birdCallDuration;
            myImage.sprite = birdNormal;
        }
    }
    
    
}
