/*
 * Plays a set clip on the assigned audio source when the object is pressed, and gives a short
 * punch animation to its two child graphics.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayImageSound : MonoBehaviour, IPointerDownHandler {

    public AudioSource audioSource;
    public AudioClip audioClip;

    public void OnPointerDown(PointerEventData eventData) {
        // The animation runs only with exactly two children: child 1 pulses toward 0.8 scale, and
        // child 0 toward 0.9 with its alpha pulsed, over 0.3 seconds.
        if (transform.childCount == 2) {
            LeanTween.scale(transform.GetChild(1).gameObject, Vector3.one * 0.8f, 0.3f).setEasePunch();
            LeanTween.scale(transform.GetChild(0).gameObject, Vector3.one * 0.9f, 0.3f).setEasePunch();
            LeanTween.alpha(transform.GetChild(0).gameObject.transform as RectTransform, 1, 0.3f).setEasePunch();
        }
        if (audioSource.isPlaying) {
            audioSource.Stop();
        }
        audioSource.clip = audioClip;
        audioSource.Play();
    }
}
