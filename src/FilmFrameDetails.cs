/*
 * Inspector-set references for a frame: its images, speech-bubble images and a PlayImageSound
 * button.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FilmFrameDetails : MonoBehaviour
{
    public Image[] Images;
    public Image[] SpeachBubbles;
    public PlayImageSound SinglePlayButton;
}
