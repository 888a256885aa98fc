using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Over the whiteboard panel the cursor is the arrow; leaving it gives back the chosen tool's cursor.
/// </summary>
public class ChangeTheCursorWhenExitingTheWhiteboardPanel : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public WhiteboardInteraction whiteboardInteraction;

    public void OnPointerEnter(PointerEventData eventData)
    {
        CursorControllerStatic.CursorToDefault();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        whiteboardInteraction.ChangeTheCursor();
    }
}
