/*
 * Each pointer press enables the next image in Circles, in array order; presses after the last
 * image change nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AddCircleWhenLineComplete : MonoBehaviour, IPointerDownHandler
{

    int counter = -1;

    public Image[] Circles;

    public void OnPointerDown(PointerEventData eventData)
    {
        counter += 1;
        if (counter < Circles.Length)
        {
            Circles[counter].enabled = true;
        }
    }
}
