using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Marks a text panel on a drawing; the panel follows the pointer while it is pressed.
/// </summary>
public class DraggableDrawingText : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private Vector3 lastPointer;
    private bool isDragged;

    public void OnPointerDown(PointerEventData eventData)
    {
        isDragged = true;
        lastPointer = Input.mousePosition;
    }

    private void Update()
    {
        if (!isDragged) { return; }
        transform.position += Input.mousePosition - lastPointer;
        lastPointer = Input.mousePosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDragged = false;
    }
}
