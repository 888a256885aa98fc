/*
 * A prologue button that reports each press to the starter audio controller and animates its
 * children. PlaySound_coroutine shows the stop sprite and waits for the controller's audio source
 * to start. It shows the glow while the audio plays, then restores the play sprite and clears the
 * controller's prologueDisplayCoroutine. ViolentStop resets the sprite and glow at once, without
 * clearing that reference.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PrologueButtonStarter : MonoBehaviour, IPointerDownHandler {
    public StarterAudioController controller;
    public AudioClip audioClip;
    public Sprite play;
    public Sprite stop;
    private Image myButtonImage;
    public GameObject glow;

    public void OnPointerDown(PointerEventData eventData) {
        controller.ProloguebuttonPressed();
        LeanTween.scale(transform.GetChild(1).gameObject, Vector3.one * 0.8f, 0.3f).setEasePunch();
        LeanTween.scale(transform.GetChild(0).gameObject, Vector3.one * 0.9f, 0.3f).setEasePunch();
        LeanTween.alpha(transform.GetChild(0).gameObject.transform as RectTransform, 1, 0.3f).setEasePunch();
    }

    public void Start() {
        // Start must run before ViolentStop or PlaySound_coroutine, because both use this cached
        // image of child 1.
        myButtonImage = transform.GetChild(1).GetComponent<Image>();
    }

    public void ViolentStop() {
        myButtonImage.sprite = play;
        glow.SetActive(false);
    }

    public IEnumerator PlaySound_coroutine() {
        myButtonImage.sprite = stop;
        AudioSource audioSource = controller.audioSource;
        // Waiting for playback to begin stops the next loop from ending at once, before the audio
        // has started.
        while (!audioSource.isPlaying) {
            yield return null;
        }
        glow.SetActive(true);
        while (audioSource.isPlaying) {
            yield return null;
        }
        glow.SetActive(false);
        myButtonImage.sprite = play;
        controller.prologueDisplayCoroutine = null;
    }
    
}
