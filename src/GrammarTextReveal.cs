/*
 * On pointer down, shows a neighboring sibling and hides this object: the previous sibling if this
 * has an Image, otherwise the next one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GrammarTextReveal : MonoBehaviour,IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if (GetComponent<Image>())
            transform.parent.GetChild(transform.GetSiblingIndex() - 1).gameObject.SetActive(true);
        else
            transform.parent.GetChild(transform.GetSiblingIndex() + 1).gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
