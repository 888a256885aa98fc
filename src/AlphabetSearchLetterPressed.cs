/*
 * A letter button. Pressing it asks the WordSearchManager to load the list for this button's index
 * among its siblings, and hovering scales it up by 6 percent until the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AlphabetSearchLetterPressed : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{

    public WordSearchManager Manager;

    public void OnPointerDown(PointerEventData eventData)
    {
        Manager.LoadTheAlphabetList(transform.GetSiblingIndex());

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 1.06f;
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }

}//end of class
