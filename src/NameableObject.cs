/*
 * Forwards mouse clicks, hovers and exits on this object to the NameItManager on its grandparent.
 * It passes itself on a click and its GameObject name on hover. Unity sends these mouse events
 * only to objects that have a collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NameableObject : MonoBehaviour    
{
    private void OnMouseDown()
    {
        transform.parent.parent.GetComponent<NameItManager>().ObjectClicked(gameObject);
    }

    private void OnMouseOver()
    {
        transform.parent.parent.GetComponent<NameItManager>().ShowMyName(gameObject.name);
    }

    private void OnMouseExit()
    {
        transform.parent.parent.GetComponent<NameItManager>().ClearName();
    }
}
