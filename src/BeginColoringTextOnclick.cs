/*
 * On pointer down, or when BeginColoring is called directly, tells each ColoredTextMaker in the
 * array to start its timed recoloring, restarting any run already in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BeginColoringTextOnclick : MonoBehaviour, IPointerDownHandler
{
    public ColoredTextMaker[] coloredTextMakers;

    public void OnPointerDown(PointerEventData eventData)
    {
        BeginColoring();
    }

    public void BeginColoring()
    {
        for (int i = 0; i < coloredTextMakers.Length; i++)
        {
            coloredTextMakers[i].SpeakerButtonPressed();
        }
    }
}
