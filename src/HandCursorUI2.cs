using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows the hand cursor while the pointer is over this UI element.
/// </summary>
public class HandCursorUI2 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToFinger();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToDefault();
    }
}
