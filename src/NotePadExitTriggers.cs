/*
 * A hit area that shows the finger cursor on enter and leaves the cursor choice to
 * WhiteboardInteraction on exit. On press, it asks WhiteboardInteraction to close the last open
 * panel, passing true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NotePadExitTriggers : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public WhiteboardInteraction whiteboardInteraction;

    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToFinger();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        whiteboardInteraction.ChangeTheCursor();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        whiteboardInteraction.CloseLastOpenPanel(true);
    }
}
