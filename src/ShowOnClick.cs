/*
 * Each pointer press restarts the assigned clip on the audio source from the beginning, makes this
 * object's own image fully transparent, and turns on the target image.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShowOnClick : MonoBehaviour, IPointerDownHandler
{
    public Image targetImage;     
    private Image myImage;
    public AudioSource audioSource;
    public AudioClip audioClip;
    public void Start()
    {
        myImage = GetComponent<Image>();
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        audioSource.clip = audioClip;
        audioSource.Play();

        myImage.color = Color.clear;
        targetImage.enabled = true;
    }
}
